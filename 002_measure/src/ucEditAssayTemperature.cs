/*
 * Edits a temperature step stored as attributes on an assay tree node. init must run before either
 * button is used, because it stores the node that both OK and Cancel work on. init loads the
 * node's block_name, temp_target, temp_zone and seal_time attributes into the controls. OK writes
 * them back, hides the control and reselects the node in its tree, while Cancel only hides and
 * reselects. The seal-time row is visible only while "sealer" is selected.
 */
namespace measure
{
    using System;
    using System.Windows.Forms;

    using measure.Localisation;

    public partial class ucEditAssayTemperature : UserControl
    {
        private TreeNode tn;

        public ucEditAssayTemperature()
        {
            this.InitializeComponent();
            // The OK/Cancel control raises parameterless events, so they are forwarded with null
            // sender and args, which neither handler reads.
            this.ucOkCancel1.okClicked += () => { this.ok_button_Click(null, null); };
            this.ucOkCancel1.cancelClicked += () => { this.cancel_button_Click(null, null); };
        }

        public void init(TreeNode p_tn)
        {
            this.tn = p_tn;
            node node = (node)this.tn.Tag;
            this.block_name.Items.Clear();
            this.block_name.Items.AddRange(new object[]
            {
                "block1", "block2", "block3", "peltier", "measure", "sealer"
            });

            // A stored value among the six items selects it and raises SelectedIndexChanged, which
            // sets seal-time visibility. A value outside the list leaves no selection, and OK then
            // refuses to save.
            this.block_name.SelectedItem = node.get_attribute("block_name");
            this.temp_target.Text = node.get_attribute("temp_target");
            this.temp_zone.Text = node.get_attribute("temp_zone");
            this.seal_time.Text = node.get_attribute("seal_time");
        }

        private void ok_button_Click(object sender, EventArgs e)
        {
            // Only the block and target are mandatory; temp_zone and seal_time may be saved empty.
            if (this.block_name.SelectedItem == null || this.temp_target.Text.Length < 1)
            {
                MessageBox.Show(this.Parent, LanguageResource.GetString("error_mandatory_fields_missing"));
            }
            else
            {
                node node = (node)this.tn.Tag;
                object selectedItem = this.block_name.SelectedItem;
                if (selectedItem != null)
                {
                    node.set_attribute("block_name", selectedItem.ToString());
                    node.set_attribute("temp_target", this.temp_target.Text);
                    node.set_attribute("temp_zone", this.temp_zone.Text);
                    node.set_attribute("seal_time", this.seal_time.Text);
                    this.Hide();
                    // Focus goes to the tree before SelectedNode is set, so the edited node ends
                    // up selected there.
                    this.tn.TreeView.Select();
                    this.tn.TreeView.SelectedNode = this.tn;
                    // This runs after the set_attribute calls, so the node label is rebuilt from
                    // the new values.
                    this.tn.Text = node.get_type_string();
                }
            }
        }

        private void cancel_button_Click(object sender, EventArgs e)
        {
            this.Hide();
            this.tn.TreeView.Select();
            this.tn.TreeView.SelectedNode = this.tn;
        }

        private void ucEditAssayTemperature_Load(object sender, EventArgs e)
        {
            this.lblBlockName.Text = LanguageResource.GetString("block_name");
            this.lblTemperatureTarget.Text = LanguageResource.GetString("temperature_target");
            this.lblTemperatureZone.Text = LanguageResource.GetString("temperature_zone");
            this.lbl_seal_time.Text = LanguageResource.GetString("temperature_seal_time");
        }

        private void temp_target_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits, backspace and '.' pass through, so "37.5" can be typed but "-4" cannot.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b' || e.KeyChar == '.')
            {
                return;
            }

            e.Handled = true;
        }

        private void temp_zone_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b' || e.KeyChar == '.')
            {
                return;
            }

            e.Handled = true;
        }

        public void update_seal_time_visible()
        {
            // With a DropDownList style, Text equals the selected item, so this compares against
            // the current block.
            if (this.block_name.Text == "sealer")
            {
                this.seal_time.Visible = true;
                this.lbl_seal_time.Visible = true;
                return;
            }

            this.seal_time.Visible = false;
            this.lbl_seal_time.Visible = false;
        }

        private void block_name_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.update_seal_time_visible();
        }
    }
}
