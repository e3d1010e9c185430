/*
 * Lets the user rename connected instruments, turn automatic printing on or off, and set the LIS
 * export folder, field separator and auto-export flag. Init loads the devices from the database
 * and takes the configuration row, and Load fills the LIS fields from application settings. Save
 * validates the folder, renames edited instruments, writes auto_print to the configuration row and
 * the LIS values to settings, then calls tlo.conf.update and tlo.update_conf. Cancel restores the
 * LIS fields and hides the control. Init must run before Save, because Save writes into the row
 * that Init takes.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace measure
{
    public partial class ucGeneralConfiguration : UserControl
    {
        /// <summary>
        /// Configuration row taken from tlo.conf in Init; Save writes auto_print and the update
        /// stamp into it before tlo.conf.update is called.
        /// </summary>
        private db.configurationRow row;
        private top_level_object tlo = Program.TLOInstance;

        public ucGeneralConfiguration()
        {
            InitializeComponent();

            // The OK/Cancel control raises parameterless events, so they are forwarded to the
            // click handlers with null arguments, which neither handler reads.
            ucOkCancel1.okClicked += () => btnOk_Click(null, null);
            ucOkCancel1.cancelClicked += () => btnCancel_Click(null, null);
            
            // Only the two visible headers are localised; the hidden third column keeps its
            // designer text.
            dataGridView1.Columns[0].HeaderText =  Localisation.LanguageResource.GetString("instrument_name");
            dataGridView1.Columns[1].HeaderText =  Localisation.LanguageResource.GetString("instrument_serial");


        }


        /// <summary>
        /// Holds every device in the database, not only the connected ones, and the rename check
        /// compares new names against all of them.
        /// </summary>
        private db.deviceDataTable device_table;

        public void Init()
        {
            // Set before GetData so the fill reads from the configured database.
            deviceTableAdapter.Connection.ConnectionString = DatabaseConfig.db_connection_string;

            // load the data

            device_table = deviceTableAdapter.GetData();

            // Clearing first lets Init run again without duplicating rows.
            dataGridView1.Rows.Clear();

            // Only instruments that are currently connected get a row. The hidden third column
            // keeps the name as loaded, so later code can tell which names were edited. Mono's
            // grid raises CellValueChanged while Rows.Add fills a row, before the third column is
            // set, so the name check is not listening while the rows are added.
            dataGridView1.CellValueChanged -= dataGridView1_CellValueChanged;
            foreach (var device in device_table) { 
                
                if (tlo.device_tab1.FindConnectedInstrument(device.serial_number) != null)
                dataGridView1.Rows.Add(new object[]{device.name, device.serial_number, device.name});
            }
            dataGridView1.CellValueChanged += dataGridView1_CellValueChanged;
            
            // If the row is null, the checkbox keeps whatever state it already had.
            row = tlo.conf.row;            

            if (row != null)
            {
                defaultPrinterCheckBox.Checked = row.auto_print;
            }

        }

        private void ucGeneralConfiguration_Load(object sender, EventArgs e)
        {
            lbGeneralConfigurationTitle.Text = Localisation.LanguageResource.GetString("general_configuration_title");
            defaultPrinterCheckBox.Text = Localisation.LanguageResource.GetString("automatic_print");
            label1.Text = Localisation.LanguageResource.GetString("naming_of_instruments");
            ucOkCancel1.buttonOk.Text = Localisation.LanguageResource.GetString("save");

            lisFolderLabel.Text = Localisation.LanguageResource.GetString("lis_folder");
            lisExportBrowseButton.Text = Localisation.LanguageResource.GetString("browse");
            lisFieldSeparatorLabel.Text = Localisation.LanguageResource.GetString("lis_separator");
            lisAutoCheckBox.Text = Localisation.LanguageResource.GetString("lis_export_checkbox");

            // Cancel restores these same three fields from settings, so the control shows the
            // saved values rather than edits the user abandoned.
            lisExportFolderTextBox.Text = Properties.Settings.Default.LisExportFolder;
            lisFieldSeparatorTextBox.Text = Properties.Settings.Default.LisSeparatorChar.ToString();
            lisAutoCheckBox.Checked = Properties.Settings.Default.LisAutoEnabled;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            tlo.audit1.Info("User clicked 'Cancel'-button in 'ucGeneralConfiguration'.");
            lisExportFolderTextBox.Text = Properties.Settings.Default.LisExportFolder;
            lisFieldSeparatorTextBox.Text = Properties.Settings.Default.LisSeparatorChar.ToString();
            lisAutoCheckBox.Checked = Properties.Settings.Default.LisAutoEnabled;
            this.Hide();
        }

        /// <summary>
        /// Static Equals compares the boxed cell values and treats two nulls as equal, so only rows
        /// whose name differs from the loaded name are processed. Each instrument is looked up
        /// again by serial because it may have disconnected since Init; in that case nothing is
        /// queued and the message names the original name.
        /// </summary>
        private void UpdateInstrumentNames()
        {
            dataGridView1.Rows.Cast<DataGridViewRow>().ToList()
                .Where(r => !Equals(r.Cells[0].Value, r.Cells[2].Value)).ToList()
                .ForEach(r =>
                {
                    string newName = r.Cells[0].Value?.ToString() ?? "";
                    string serial = r.Cells[1].Value?.ToString() ?? "";
                    string originalName = r.Cells[2].Value?.ToString() ?? "";

                    Device2 d = tlo.device_tab1.FindConnectedInstrument(serial);

                    if (d != null)
                    {
                        tlo.device_tab1.QueueInstrumentNameChange(d.n_device, newName);
                        tlo.main_form1.set_device_name_invoke(d.n_device, newName);
                        tlo.audit1.Info(Localisation.LanguageResource.GetString("audit_instrument_renamed1") + " " + originalName + " " + Localisation.LanguageResource.GetString("audit_instrument_renamed2") + " " + newName);
                    }
                    else
                    {
                        tlo.main_form1.show_main_win_message(Localisation.LanguageResource.GetString("conf_name_failed") + " " + originalName);
                    }
                });

        }

        private bool ValidateLisPath()
        {
            var lisPath = lisExportFolderTextBox.Text;
            // Directory.Exists also returns false for an empty or malformed path, so Save needs an
            // existing directory even when automatic export is off.
            if (!Directory.Exists(lisPath))
            {
                MessageBox.Show(Localisation.LanguageResource.GetString("lis_export_folder_illegal_message"),
                        Localisation.LanguageResource.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                tlo.audit1.Info("User clicked 'Save'-button in 'ucGeneralConfiguration'.");

                // This check runs first so that a bad folder stops Save before any rename or
                // setting is written, and the control stays open.
                if (!ValidateLisPath())
                {
                    return;
                }

                UpdateInstrumentNames();
                
                row.auto_print = defaultPrinterCheckBox.Checked;

                row.updated_by = UserCredentials.userName.ToString();
                row.updated_date = DateTime.Now;

                Properties.Settings.Default.LisExportFolder = lisExportFolderTextBox.Text;
                // The TextChanged handler keeps the box at exactly one character, so index 0 holds
                // the separator.
                Properties.Settings.Default.LisSeparatorChar = lisFieldSeparatorTextBox.Text[0];
                Properties.Settings.Default.LisAutoEnabled = lisAutoCheckBox.Checked;
                Properties.Settings.Default.Save();
            }
            catch (Exception exc)
            {
                string title = Localisation.LanguageResource.GetString("exception");
                string message = "Exception: " + exc.ToString();
                tlo.main_form1.show_main_win_message(title);
                tlo.log.Error(message);
                // Returning here skips the configuration calls and Hide, so the control stays open
                // after the error is shown and logged.
                return;
            }

            tlo.conf.update();
            tlo.update_conf();

            this.Hide();
        }

        private void txtPassedQCAge_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace (char 8) get through; any other key is marked handled and
            // never reaches the text box.
            if (e.KeyChar < '0' || e.KeyChar > '9')    
            {
                if (e.KeyChar != (char)8)        
                {
                    e.Handled = true;
                }
            }
        }

        private void txtPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')     
            {
                if (e.KeyChar != (char)8)       
                {
                    e.Handled = true;
                }
            }
        }


        public static bool isEmail(string inputEmail)
        {
            var regex = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                    @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                    @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");

            if (regex.IsMatch(inputEmail))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void lisExportBrowseButton_Click(object sender, EventArgs e)
        {
            tlo.audit1.Info("User clicked 'Browse'-button for LIS in 'ucGeneralConfiguration'.");

            // Cancelling the dialog leaves the folder text unchanged.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                lisExportFolderTextBox.Text = folderBrowserDialog1.SelectedPath;
                tlo.audit1.Info("User chose the automatic LIS-path to be: " + lisExportFolderTextBox.Text);
            }
        }

        private void lisFieldSeparatorTextBox_TextChanged(object sender, EventArgs e)
        {

            // Setting Text inside this handler raises it again. For example, with '|' and the
            // caret after it, typing ';' gives '|;', length 2, so Text becomes ';'. That re-enters
            // with length 1 and only selects and logs. An empty box is refilled with the saved
            // separator in the same way.
            var textLength = lisFieldSeparatorTextBox.Text.Length;

            if (textLength > 1)
            {
                lisFieldSeparatorTextBox.Text = lisFieldSeparatorTextBox.Text[textLength - 1].ToString();// Get the latest value.
            }

            if (textLength == 0)
            {
                lisFieldSeparatorTextBox.Text = Properties.Settings.Default.LisSeparatorChar.ToString(); // Reset to previous value.
            }

            // Selecting all makes the next keystroke replace the single character instead of
            // appending to it.
            lisFieldSeparatorTextBox.SelectAll();
                        
            tlo.audit1.Info("User changed the LIS separator to '" + lisFieldSeparatorTextBox.Text + "' in 'ucGeneralConfiguration'.");
        }

        private void lisFieldSeparatorTextBox_Enter(object sender, EventArgs e)
        {
            lisFieldSeparatorTextBox.SelectAll();
        }

        private void lisFieldSeparatorTextBox_Click(object sender, EventArgs e)
        {
            lisFieldSeparatorTextBox.SelectAll();
        }

        private void lisAutoCheckBox_Click(object sender, EventArgs e)
        {
            tlo.audit1.Info("User clicked 'Automatic LIS'-checkbox in 'ucGeneralConfiguration'. Checked: " + lisAutoCheckBox.Checked.ToString());

            // Click is raised after the box has toggled, so Checked already holds the new state.
            // Only turning export on needs the disclaimer, and declining it unchecks the box
            // again.
            if (lisAutoCheckBox.Checked)
            {
                if (MessageBox.Show(Localisation.LanguageResource.GetString("lis_disclaimer"), Localisation.LanguageResource.GetString("disclaimer"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    lisAutoCheckBox.Checked = false;
                    tlo.audit1.Info("User rejected the LIS disclamer.");
                }
                else { 
                    tlo.audit1.Info("User accepted the LIS disclamer."); 
                }
            }           
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report index -1 and carry no name to check.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) {
                return;
            }

            var newName = dataGridView1[0, e.RowIndex].Value?.ToString() ?? "";
            var originalName = dataGridView1[2, e.RowIndex].Value?.ToString() ?? "";

            // A name clashes when any database device already has it, unless it is the row's own
            // loaded name. For example, with rows 'A' and 'B', renaming A to 'B' finds 'B' in
            // device_table, and 'B' differs from 'A', so the cell reverts to 'A'. That write
            // raises this handler again, but 'A' now equals the original, so nothing happens.
            if (e.ColumnIndex == 0 && device_table.Count(r => r.name == newName) > 0 )
            {
                if (newName != originalName)
                {
                    tlo.main_form1.show_main_win_message(Localisation.LanguageResource.GetString("conf_name_exists").Replace("$", newName));
                    dataGridView1[0, e.RowIndex].Value = dataGridView1[2, e.RowIndex].Value;
                }
            }
        }
    }
}
