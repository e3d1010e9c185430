/*
 * Edits the target block and heating time of a goto step held in a tree node's tag. init copies
 * the node's attributes into the controls, OK writes them back and relabels the node, and Cancel
 * discards the edits. Both OK and Cancel hide the panel and return focus to the tree with the same
 * node selected.
 */
namespace measure
{
    using System;
    using System.Windows.Forms;

    using measure.Localisation;

    /// <summary>
    /// Edits the attributes of a goto step of a protocol:
    /// 
    /// 1. target (the block the sled moves to)
    /// 2. heat_time (seconds spent in the block)
    /// </summary>
    public partial class ucEditAssayGoto : UserControl
    {
        private TreeNode tn;

        public ucEditAssayGoto()
        {
            this.InitializeComponent();
            this.ucOkCancel1.okClicked += () => { this.ok_button_Click(null, null); };
            this.ucOkCancel1.cancelClicked += () => { this.cancel_button_Click(null, null); };
        }

        public void init(TreeNode p_tn)
        {
            this.tn = p_tn;
            node node = (node)this.tn.Tag;
            this.target.Items.Clear();
            // The blocks the instrument's assay compiler accepts as goto targets.
            this.target.Items.AddRange(new object[]
            {
                "block1", "block2", "block3", "peltier", "measure", "sealer"
            });
            // A stored target that is not in the list leaves nothing selected, so OK then asks for
            // a choice.
            this.target.SelectedItem = node.get_attribute("target");
            this.heat_time.Text = node.get_attribute("heat_time");
        }

        private void ok_button_Click(object sender, EventArgs e)
        {
            // heat_time is checked only for being non-empty; the key filter limits what can be
            // typed.
            if (this.target.SelectedItem == null || this.heat_time.Text.Length < 1)
            {
                MessageBox.Show(this.Parent, LanguageResource.GetString("error_mandatory_fields_missing"));
                return;
            }

            node node = (node)this.tn.Tag;
            node.set_attribute("target", this.target.SelectedItem.ToString());
            node.set_attribute("heat_time", this.heat_time.Text);
            this.Hide();
            this.tn.TreeView.Select();
            this.tn.TreeView.SelectedNode = this.tn;
            // The label is rebuilt last, from the attributes just written.
            this.tn.Text = node.get_type_string();
        }

        /// <summary>
        /// Nothing is written back, so the node keeps its old attributes.
        /// </summary>
        private void cancel_button_Click(object sender, EventArgs e)
        {
            this.Hide();
            this.tn.TreeView.Select();
            this.tn.TreeView.SelectedNode = this.tn;
        }

        private void ucEditAssayGoto_Load(object sender, EventArgs e)
        {
            this.lblTarget.Text = LanguageResource.GetString("block_name");
            this.lblHeatTime.Text = LanguageResource.GetString("heat_time");
        }

        /// <summary>
        /// Lets through digits, backspace and the decimal point; any other key is marked handled
        /// and never reaches the box.
        /// </summary>
        private void heat_time_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b' || e.KeyChar == '.')
            {
                return;
            }

            e.Handled = true;
        }
    }
}
