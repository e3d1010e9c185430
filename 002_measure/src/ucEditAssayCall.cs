namespace measure
{
    using System;
    using System.Windows.Forms;

    using measure.Localisation;

    /// <summary>
    /// Edits the attributes of a call step of an assay run:
    /// 
    /// 1. protocol (the name of a protocol of the same assay)
    /// 2. cycle_count (how many times the protocol runs)
    /// </summary>
    public partial class ucEditAssayCall : UserControl
    {
        private TreeNode tn;

        public ucEditAssayCall()
        {
            this.InitializeComponent();
            this.ucOkCancel1.okClicked += () => { this.ok_button_Click(null, null); };
            this.ucOkCancel1.cancelClicked += () => { this.cancel_button_Click(null, null); };
        }

        /// <summary>
        /// Must run before the panel is shown; OK and Cancel both dereference the stored node. The
        /// list offers the protocols defined under the tree's root (the assay node).
        /// </summary>
        public void init(TreeNode p_tn)
        {
            this.tn = p_tn;
            node node = (node)this.tn.Tag;
            TreeNode root = this.tn;
            while (root.Parent != null)
                root = root.Parent;

            this.protocol.Items.Clear();
            foreach (node n in ((node)root.Tag).node_list)
            {
                if (n.type == node.node_type.protocol)
                    this.protocol.Items.Add(n.get_attribute("protocol_name"));
            }
            this.protocol.Text = node.get_attribute("protocol");
            this.cycle_count.Text = node.get_attribute("cycle_count");
        }

        private void ok_button_Click(object sender, EventArgs e)
        {
            if (this.protocol.Text.Length < 1 || this.cycle_count.Text.Length < 1)
            {
                MessageBox.Show(this.Parent, LanguageResource.GetString("error_mandatory_fields_missing"));
                return;
            }

            node node = (node)this.tn.Tag;
            node.set_attribute("protocol", this.protocol.Text);
            node.set_attribute("cycle_count", this.cycle_count.Text);
            this.Hide();
            this.tn.TreeView.Select();
            this.tn.TreeView.SelectedNode = this.tn;
            this.tn.Text = node.get_type_string();
        }

        private void cancel_button_Click(object sender, EventArgs e)
        {
            this.Hide();
            this.tn.TreeView.Select();
            this.tn.TreeView.SelectedNode = this.tn;
        }

        private void ucEditAssayCall_Load(object sender, EventArgs e)
        {
            this.lblProtocol.Text = LanguageResource.GetString("protocol_name");
            this.lblCycleCount.Text = LanguageResource.GetString("cycle_count");
        }

        private void cycle_count_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b')
            {
                return;
            }

            e.Handled = true;
        }
    }
}
