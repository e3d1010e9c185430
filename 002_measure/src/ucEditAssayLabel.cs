/*
 * Edits an assay label whose attributes live on the node object in a tree node's Tag. init copies
 * each attribute into the controls, OK checks the mandatory fields and writes them back, and both
 * buttons hide the editor and reselect the node in its tree. Every handler uses the tn field set
 * by init, so init must run before OK or Cancel is clicked. Picking a label name fills counting
 * mode, filters and windows with fixed presets, and label number "2" shows the internal-standard
 * notice.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// Edits the attributes of an assay label:
    /// 
    /// 1. Label_number
    /// 2. Label_name
    /// 3. Counting_mode
    /// 4. Emission_filter
    /// 5. Exitation_filter
    /// 6. Flash_number
    /// 7. low_window
    /// 8. high_window
    /// 9. Retries
    /// </summary>

    public partial class ucEditAssayLabel : UserControl
    {
        /// <summary>
        /// Node being edited; its Tag is cast to node on both load and save, so it must hold a node
        /// instance.
        /// </summary>
        private TreeNode tn;

        public ucEditAssayLabel()
        {
            InitializeComponent();
            // The OK/Cancel control raises parameterless events; these lambdas forward them to the
            // click handlers with null sender and args, which the handlers never read.
            ucOkCancel1.okClicked += () => ok_button_Click(null, null);
            ucOkCancel1.cancelClicked += () => cancel_button_Click(null, null);
        }

        public void init(TreeNode p_tn)
        {
            tn = p_tn;

            node xn = (node) tn.Tag;

            // label_number and cb_label_name are DropDownList combos and are loaded through Text,
            // while the remaining combos are loaded through SelectedItem, which is matched against
            // their list items.
            label_number.Text = xn.get_attribute("label_number");
            cb_label_name.Text = xn.get_attribute("label_name");
            counting_mode.SelectedItem = xn.get_attribute("counting_mode");
            emission_filter.SelectedItem = xn.get_attribute("emission_filter");
            exitation_filter.SelectedItem = xn.get_attribute("exitation_filter");
            flash_number.Text = xn.get_attribute("flash_number");
            low_window.Text = xn.get_attribute("low_window");
            high_window.Text = xn.get_attribute("high_window");
            cb_retries.SelectedItem = xn.get_attribute("retries");

            // The explicit update_label_text call sets the notice's visibility from the number
            // just loaded.
            label_standard.Text = LanguageResource.GetString("internal_standard");
            update_label_text();

            // Re-applies the label-name presets after the stored values were loaded. For Tb, Eu or
            // Fam this replaces the stored counting mode, filters and windows with the presets, so
            // only flash number and retries keep their stored values.
            cb_label_name_SelectedIndexChanged(null, null);
            
        }

        private void ok_button_Click(object sender, EventArgs e)
        {

            // Label name and flash number are not checked, so either can be saved empty.
            if (label_number.Text.Length < 1 ||
                counting_mode.SelectedItem == null ||
                emission_filter.SelectedItem == null ||
                exitation_filter.SelectedItem == null ||
                high_window.Text.Length < 1 ||
                low_window.Text.Length < 1 ||
                cb_retries.SelectedItem == null)
            {
                MessageBox.Show(this.Parent, LanguageResource.GetString("error_mandatory_fields_missing"));
                return;
            }

            // All nine attributes are written back; SelectedItem is non-null here because of the
            // check above.
            node xn = (node) tn.Tag;

            xn.set_attribute("label_number", label_number.Text);
            xn.set_attribute("label_name", cb_label_name.Text);
            xn.set_attribute("counting_mode", counting_mode.SelectedItem.ToString());
            xn.set_attribute("emission_filter", emission_filter.SelectedItem.ToString());
            xn.set_attribute("exitation_filter", exitation_filter.SelectedItem.ToString());
            xn.set_attribute("flash_number", flash_number.Text);
            xn.set_attribute("high_window", high_window.Text);
            xn.set_attribute("low_window", low_window.Text);
            xn.set_attribute("retries", cb_retries.SelectedItem.ToString());

            // The editor is hidden, focus returns to the tree with the edited node selected, and
            // the node caption is rebuilt from get_type_string after saving.
            Hide();
            tn.TreeView.Select();
            tn.TreeView.SelectedNode = tn;
            tn.Text = xn.get_type_string();   
        }

        private void cancel_button_Click(object sender, EventArgs e)
        {
            // Cancel leaves the node untouched and only hides the editor and reselects the node.
            Hide();
            tn.TreeView.Select();
            tn.TreeView.SelectedNode = tn;
        }

        /// <summary>
        /// Only the captions are localised here; label_standard gets its text in init.
        /// </summary>
        private void ucEditAssayLabel_Load(object sender, EventArgs e)
        {
            lblCountingMode.Text = LanguageResource.GetString("counting_mode");
            lblEmissionFilter.Text = LanguageResource.GetString("emission_filter");
            lblExitationFilter.Text = LanguageResource.GetString("exitation_filter");
            lblFlashNumber.Text = LanguageResource.GetString("flash_number");
            lbl_high_window.Text = LanguageResource.GetString("high_window");
            lbl_low_window.Text = LanguageResource.GetString("low_window");
            lb_retries.Text = LanguageResource.GetString("retries");
            lb_name.Text = LanguageResource.GetString("label_name");

           
        }

        private void label_number_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != 8))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts digits and backspace (char 8) only; setting Handled drops every other key.
        /// </summary>
        private void flash_number_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != 8))
            {
                e.Handled = true;
            }
        }

        private void low_window_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Also accepts '.', so a window can be decimal within the four-character MaxLength,
            // for example "12.5".
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != 8) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }

        }

        private void high_window_KeyPress(object sender, KeyPressEventArgs e)
        {

            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != 8) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Presets are keyed on the untranslated item text. For example, "Eu" gives tr_fluoro,
        /// emission 2, excitation 1 and a 400 to 900 window. The filter combos are DropDown style,
        /// so setting Text to "2" shows that item.
        /// </summary>
        private void cb_label_name_SelectedIndexChanged(object sender, EventArgs e)
        {

           

            //get label names from non translated string text
            string name = (string) cb_label_name.SelectedItem;

            if (name == "Tb")
            {
                counting_mode.SelectedItem = "tr_fluoro";
                emission_filter.Text = "1";
                exitation_filter.Text = "1";
                low_window.Text = "400";
                high_window.Text = "900";
            }
            else if (name == "Eu")
            {
                counting_mode.SelectedItem = "tr_fluoro";
                emission_filter.Text = "2";
                exitation_filter.Text = "1";
                low_window.Text = "400";
                high_window.Text = "900";
            }
            else if (name == "Fam")
            {
                counting_mode.SelectedItem = "fluoro";
                emission_filter.Text = "3";
                exitation_filter.Text = "2";
                low_window.Text = "400";
                high_window.Text = "900";
            }
            else
            {
                // Any other selection, including none, blanks these fields, so OK reports missing
                // mandatory fields until the windows are filled again.
                counting_mode.SelectedItem = "";
                emission_filter.Text = "";
                exitation_filter.Text = "";
                low_window.Text = "";
                high_window.Text = "";
            }
        }


        /// <summary>
        /// The internal-standard notice is visible only when label number is "2".
        /// </summary>
        private void update_label_text()
        {
            if (label_number.Text == "2")
            {
                label_standard.Visible = true;
            }
            else
            {
                label_standard.Visible = false;
            }
        }

        /// <summary>
        /// Re-evaluates the notice each time the number selection changes.
        /// </summary>
        private void label_number_SelectedIndexChanged(object sender, EventArgs e)
        {
            update_label_text();
        }


    }
}
