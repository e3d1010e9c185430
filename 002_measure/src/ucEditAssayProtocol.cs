/*
 * Edits the single protocol_name attribute on the node held in a tree node's Tag. init must run
 * first to set tn. OK rejects an empty name, stores it and refreshes the tree caption, and both
 * buttons hide the control and reselect the node.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// Edits the attributes of an assay protocol:
    /// 
    /// 1. protocol_name
    /// </summary>

    public partial class ucEditAssayProtocol : UserControl
    {
        private TreeNode tn;

        public ucEditAssayProtocol()
        {
            InitializeComponent();
            ucOkCancel1.cancelClicked += () => cancel_button_Click(null, null);
            ucOkCancel1.okClicked += () => ok_button_Click(null, null);
        }

        public void init(TreeNode p_tn)
        {
            tn = p_tn;

            node xn = (node) tn.Tag;

            protocol_name.Text = xn.get_attribute("protocol_name");
           

        }

        private void ok_button_Click(object sender, EventArgs e)
        {

            // Only an empty name is rejected; the designer's MaxLength caps it at 40 characters.
            if (protocol_name.Text.Length < 1)
            {
                MessageBox.Show(this.Parent, LanguageResource.GetString("error_mandatory_fields_missing"));
                return;
            }

            node xn = (node) tn.Tag;

            xn.set_attribute("protocol_name", protocol_name.Text);
            Hide();
            tn.TreeView.Select();
            tn.TreeView.SelectedNode = tn;
            // The caption is rebuilt from the node after the new name is stored.
            tn.Text = xn.get_type_string();

        }

        private void cancel_button_Click(object sender, EventArgs e)
        {
            // Cancel leaves the node's attribute unchanged.
            Hide();
            tn.TreeView.Select();
            tn.TreeView.SelectedNode = tn;
        }

        private void ucEditAssayProtocol_Load(object sender, EventArgs e)
        {
            lblProtocolName.Text = LanguageResource.GetString("protocol_name");
        }

      
    }
}
