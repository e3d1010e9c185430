/*
 * Implements a service panel with buttons that open the report folder, send logs to technical
 * support, copy the database file to a backup, open a log viewer and empty the measurement tables.
 * The shared top-level object passed to the constructor supplies the main form, used for messages
 * and navigation, and the audit and error logs that every handler writes to. Visibility of the log
 * viewer and clear-database buttons is set only when update_buttons is called, so callers should
 * call it whenever the current user may have changed. A moving-parts warning flag makes that
 * message show once until clear_warnings re-arms it, and the Back button restores the main menu
 * before hiding the panel.
 */
using System;
using System.Windows.Forms;     // for UserControl
using System.IO;
using log4net;
using System.Data.SqlServerCe;
using Belnetor.GenomEraCDX;


namespace measure
{   
    /// <summary>
    /// ucService
    /// </summary>
    public class ucService : System.Windows.Forms.UserControl
    {
        #region class members

        /// <summary>
        /// Top-level object given to the constructor; every handler reaches the main form, the
        /// audit log and the error log through it, so it must be non-null before any button is
        /// clicked.
        /// </summary>
        private top_level_object tlo1;

        // flag to prevent the warning from showing multiple times when the track is passed
        // the flag is reset when the user chooses to do something
        private bool show_moving_parts_warning = true;

        // message to show in combo boxes if no device is available
        private string no_device_selected = measure.Localisation.LanguageResource.GetString("please_select");
        #endregion

            private System.ComponentModel.IContainer components;
            private System.Windows.Forms.Label titleLabel;
            private System.Windows.Forms.Button buttonShowReportFiles;
            private System.Windows.Forms.Button buttonSaveTSReport;
            private System.Windows.Forms.Button buttonBackupDatabase;
            private System.Windows.Forms.Button buttonClose ;
            private System.Windows.Forms.Button buttonLogViewer;
            private System.Windows.Forms.Button buttonClearDatabase;




        private uc_measurement_parameters uc_mp = new uc_measurement_parameters();
        #region construction and destruction

        /// <summary>
        /// The object is stored before InitializeComponent, and the designer's default captions are
        /// then replaced with localized strings; all buttons except Back are upper-cased.
        /// </summary>
        public ucService(top_level_object p_god)
        {
            tlo1 = p_god;
            InitializeComponent();
            titleLabel.Text = measure.Localisation.LanguageResource.GetString("log");
            buttonLogViewer.Text = measure.Localisation.LanguageResource.GetString("logviewer").ToUpper();
            buttonSaveTSReport.Text = measure.Localisation.LanguageResource.GetString("technical_support_report").ToUpper();
            buttonBackupDatabase.Text = measure.Localisation.LanguageResource.GetString("backup_database").ToUpper();
            buttonShowReportFiles.Text = measure.Localisation.LanguageResource.GetString("show_report_files").ToUpper();
            buttonClearDatabase.Text = measure.Localisation.LanguageResource.GetString("clear_database").ToUpper();
            buttonClose.Text = measure.Localisation.LanguageResource.GetString("back");

       }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #endregion

        #region action methods
        /// <summary>
        /// Puts keyboard focus on the Back button.
        /// </summary>
        public void focus()
        {
            buttonClose.Focus();
        }

        /// <summary>
        /// set button visibility
        /// </summary>
        public void update_buttons()
        {
            // Both values are read from the current credentials at call time only; a later login
            // change is not reflected until this method runs again.
            buttonLogViewer.Visible = UserCredentials.customer_admin();
            buttonClearDatabase.Visible = UserCredentials.IsBelnetor();
        }

        public void clear_warnings()
        {
            show_moving_parts_warning = true;
        }

        /// <summary>
        /// Shows the warning only while the flag is set, then clears it, so repeated calls stay
        /// silent until clear_warnings sets the flag again.
        /// </summary>
        private void show_moving_parts_warning_msg()
        {
                   if (show_moving_parts_warning)
            {
                tlo1.main_form1.show_main_win_message(
                    measure.Localisation.LanguageResource.GetString("warning_moving_parts"));
                show_moving_parts_warning = false;
            }
 
        }

        #endregion
        #region GUI events

        /// <summary>
        /// show the windos explorer with the report directory
        /// </summary>
        private void buttonShowReportFiles_Click(object sender, EventArgs e)
        {Program.OpenWithDesktop(directories.report_path);
         }

        /// <summary>
        /// show the LogViewer
        /// </summary>
        private void buttonLogViewer_Click(object sender, EventArgs e)
        {
            //do not add this to every event handler for clicking
            if (UserCredentials.customer_admin())
            {
                // Writes the audit entry before opening the viewer; the credential is checked
                // again here because the button's visibility reflects only the last update_buttons
                // call.
                tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("logviewer_started"));
                LogViewForm logViewer = new LogViewForm();
                logViewer.Show();
            }
        }

        /// <summary>
        /// send the log file to technical support
        /// </summary>
        private void buttonSaveTSReport_Click(object sender, EventArgs e)
        {
            try
            {
                bool show_yes_no = true;
                // Only a Yes answer builds the report and sends the logs; any other answer does
                // nothing.
                if (tlo1.main_form1.show_main_win_message(
                    measure.Localisation.LanguageResource.GetString("are_you_sure_to_send"), show_yes_no)
                    == DialogResult.Yes)
                {
                    measure.report ReportObj = new measure.report();
                    string strReply = ReportObj.SendLogsToTechnicalSupport(tlo1);
                    // An empty reply means there is nothing to tell the user, so no message is
                    // shown.
                    if (strReply != "")
                    {
                        tlo1.main_form1.show_main_win_message(strReply);
                    }
                }
            }
            catch (Exception e1)
            {
                // The user sees only a generic localized error, while the full exception text,
                // including the stack trace, goes to the error log.
                string error1 = measure.Localisation.LanguageResource.GetString("exception");
                tlo1.main_form1.show_main_win_message(error1);
                string error2 = "Exception in log window: " + e1.ToString();
                tlo1.log.Error(error2);
            }
        }

        /// <summary>
        /// make a backup of the database.
        /// </summary>
        private void buttonBackupDatabase_Click(object sender, EventArgs e)
        {
            bool show_yes_no = true;
            // Only an explicit No aborts; any other dialog result continues to the file dialog.
            if (tlo1.main_form1.show_main_win_message(measure.Localisation.LanguageResource.GetString("are_you_sure_to_backup"), show_yes_no) == DialogResult.No)
            {
                return;
            }

            string myStartupPath = System.Windows.Forms.Application.StartupPath;

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.DefaultExt = "sdf";
            DateTime now = System.DateTime.Now;
            // The suggested file name carries an eight-digit year-month-day stamp, so a second
            // backup on the same day suggests the same name.
            string now_string = now.ToString("yyyyMMdd");
            saveFileDialog1.FileName = "BackupDB" + now_string + ".sdf";

            saveFileDialog1.InitialDirectory = directories.backup_path;
            // Replacement is prevented by the explicit File.Exists check below, which shows a
            // message instead of prompting.
            saveFileDialog1.OverwritePrompt = false; //don't overwrite files
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            { // save results
                string backupfile = saveFileDialog1.FileName;
                // The source is the db.sdf file in the application's startup folder.
                string sourcefile = myStartupPath + "/db.sdf";

                try
                {
                    // The last-backup date is recorded and the configuration saved only after the
                    // copy succeeds, so a failed copy leaves the stored date unchanged.
                    if (!File.Exists(backupfile))
                    {
                        File.Copy(sourcefile, backupfile);
                        Program.TLOInstance.conf.row.last_backup_date = DateTime.Now;
                        Program.TLOInstance.conf.update();
                        tlo1.main_form1.show_main_win_message(measure.Localisation.LanguageResource.GetString("backup_done"));
                        tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("backup_done"));
                    }
                    else
                    {
                        tlo1.main_form1.show_main_win_message(measure.Localisation.LanguageResource.GetString("backup_file_already_exists"));
                    }

                }
                catch
                {
                    // A failure in the copy or in the configuration update gives the same
                    // localized message and is not written to the log.
                    tlo1.main_form1.show_main_win_message(measure.Localisation.LanguageResource.GetString("backup_failed"));
                }
            }
        }

        /// <summary>
        /// clear database, second button press actually performs the operation
        /// </summary>
        private void buttonClearDatabase_Click(object sender, EventArgs e)
        {
            // The No button is the default, so pressing Enter without choosing does not start the
            // deletion.
            DialogResult answer = MessageBox.Show(tlo1.main_form1,
                    measure.Localisation.LanguageResource.GetString("sure_to_clear_database"),
                    "",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (answer == DialogResult.Yes)
            {
                SqlCeConnection connection = null;
                SqlCeDataReader reader = null;
                try
                {
                    // A new connection is built from the configured connection string and opened
                    // only if it is closed.
                    connection = new SqlCeConnection(DatabaseConfig.db_connection_string);
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }

                    //Delete tables
                    SqlCeCommand command = new SqlCeCommand("", connection);
                    // Each DELETE runs on its own with no enclosing transaction, so if one throws,
                    // the tables emptied before it stay empty and the catch block reports the
                    // error.
                    command.CommandText = "DELETE FROM assay_run_data; ";
                    // Affected-row counts are summed over all seven tables; for example, 12, 12,
                    // 3, 4, 3, 1 and 2 deleted rows give 37.
                    int rows_deleted = command.ExecuteNonQuery();

                    command.CommandText = "DELETE FROM assay_run_result; ";
                    rows_deleted += command.ExecuteNonQuery();

                    command.CommandText = "DELETE FROM chip_data; ";
                    rows_deleted += command.ExecuteNonQuery();

                    command.CommandText = "DELETE FROM assay_run; ";
                    rows_deleted += command.ExecuteNonQuery();

                    command.CommandText = "DELETE FROM chip; ";
                    rows_deleted += command.ExecuteNonQuery();

                    command.CommandText = "DELETE FROM device; ";
                    rows_deleted += command.ExecuteNonQuery();

                    command.CommandText = "DELETE FROM lot; ";
                    rows_deleted += command.ExecuteNonQuery();

                    // The total is shown as a number followed by the localized text, such as "37 "
                    // plus records_deleted.
                    tlo1.main_form1.show_main_win_message(rows_deleted.ToString() + " " + measure.Localisation.LanguageResource.GetString("records_deleted"));
                    tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("audit_clear_database"));
                }
                catch (Exception e1)
                {
                    string error1 = measure.Localisation.LanguageResource.GetString("exception");
                    string error2 = e1.ToString();
                    tlo1.main_form1.show_main_win_message(error1);
                    tlo1.log.Error(error2);
                }
                finally
                {
                    // The finally block closes the connection whether the deletes succeed or
                    // throw.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// hide the service window
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // The main menu buttons are restored before this panel hides, so the main form is
            // never left without visible navigation.
            tlo1.main_form1.show_main_menu_buttons();
            this.Hide();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.buttonSaveTSReport = new System.Windows.Forms.Button();
            this.buttonBackupDatabase = new System.Windows.Forms.Button();
            this.buttonShowReportFiles = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonLogViewer = new System.Windows.Forms.Button();
            this.buttonClearDatabase = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleLabel.Location = new System.Drawing.Point(18, 24);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(34, 16);
            this.titleLabel.TabIndex = 43;
            this.titleLabel.Text = "Log";
            // 
            // buttonSaveTSReport
            // 
            this.buttonSaveTSReport.BackColor = System.Drawing.Color.Teal;
            this.buttonSaveTSReport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonSaveTSReport.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonSaveTSReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSaveTSReport.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Bold);
            this.buttonSaveTSReport.ForeColor = System.Drawing.Color.White;
            this.buttonSaveTSReport.Location = new System.Drawing.Point(36, 139);
            this.buttonSaveTSReport.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSaveTSReport.Name = "buttonSaveTSReport";
            this.buttonSaveTSReport.Size = new System.Drawing.Size(142, 70);
            this.buttonSaveTSReport.TabIndex = 68;
            this.buttonSaveTSReport.Text = "TECHICAL SUPPORT REPORT";
            this.buttonSaveTSReport.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonSaveTSReport.UseVisualStyleBackColor = false;
            this.buttonSaveTSReport.Click += new System.EventHandler(this.buttonSaveTSReport_Click);
            // 
            // buttonBackupDatabase
            // 
            this.buttonBackupDatabase.BackColor = System.Drawing.Color.Teal;
            this.buttonBackupDatabase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonBackupDatabase.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonBackupDatabase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBackupDatabase.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Bold);
            this.buttonBackupDatabase.ForeColor = System.Drawing.Color.White;
            this.buttonBackupDatabase.Location = new System.Drawing.Point(36, 217);
            this.buttonBackupDatabase.Margin = new System.Windows.Forms.Padding(0);
            this.buttonBackupDatabase.Name = "buttonBackupDatabase";
            this.buttonBackupDatabase.Size = new System.Drawing.Size(142, 70);
            this.buttonBackupDatabase.TabIndex = 69;
            this.buttonBackupDatabase.Text = "BACKUP DATABASE";
            this.buttonBackupDatabase.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonBackupDatabase.UseVisualStyleBackColor = false;
            this.buttonBackupDatabase.Click += new System.EventHandler(this.buttonBackupDatabase_Click);
            // 
            // buttonShowReportFiles
            // 
            this.buttonShowReportFiles.BackColor = System.Drawing.Color.Teal;
            this.buttonShowReportFiles.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonShowReportFiles.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonShowReportFiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonShowReportFiles.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Bold);
            this.buttonShowReportFiles.ForeColor = System.Drawing.Color.White;
            this.buttonShowReportFiles.Location = new System.Drawing.Point(36, 61);
            this.buttonShowReportFiles.Margin = new System.Windows.Forms.Padding(0);
            this.buttonShowReportFiles.Name = "buttonShowReportFiles";
            this.buttonShowReportFiles.Size = new System.Drawing.Size(142, 70);
            this.buttonShowReportFiles.TabIndex = 66;
            this.buttonShowReportFiles.Text = "SHOW REPORT FILES";
            this.buttonShowReportFiles.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonShowReportFiles.UseVisualStyleBackColor = false;
            this.buttonShowReportFiles.Click += new System.EventHandler(this.buttonShowReportFiles_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.AutoSize = true;
            this.buttonClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonClose.BackColor = System.Drawing.Color.Teal;
            this.buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonClose.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClose.ForeColor = System.Drawing.Color.White;
            this.buttonClose.Location = new System.Drawing.Point(479, 537);
            this.buttonClose.MinimumSize = new System.Drawing.Size(92, 28);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(92, 28);
            this.buttonClose.TabIndex = 71;
            this.buttonClose.Text = "Back";
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonLogViewer
            // 
            this.buttonLogViewer.BackColor = System.Drawing.Color.Teal;
            this.buttonLogViewer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonLogViewer.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonLogViewer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLogViewer.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Bold);
            this.buttonLogViewer.ForeColor = System.Drawing.Color.White;
            this.buttonLogViewer.Location = new System.Drawing.Point(36, 295);
            this.buttonLogViewer.Margin = new System.Windows.Forms.Padding(0);
            this.buttonLogViewer.Name = "buttonLogViewer";
            this.buttonLogViewer.Size = new System.Drawing.Size(142, 70);
            this.buttonLogViewer.TabIndex = 67;
            this.buttonLogViewer.Text = "LOG VIEWER";
            this.buttonLogViewer.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonLogViewer.UseVisualStyleBackColor = false;
            this.buttonLogViewer.Click += new System.EventHandler(this.buttonLogViewer_Click);
            // 
            // buttonClearDatabase
            // 
            this.buttonClearDatabase.BackColor = System.Drawing.Color.Teal;
            this.buttonClearDatabase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonClearDatabase.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonClearDatabase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClearDatabase.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Bold);
            this.buttonClearDatabase.ForeColor = System.Drawing.Color.White;
            this.buttonClearDatabase.Location = new System.Drawing.Point(36, 373);
            this.buttonClearDatabase.Margin = new System.Windows.Forms.Padding(0);
            this.buttonClearDatabase.Name = "buttonClearDatabase";
            this.buttonClearDatabase.Size = new System.Drawing.Size(142, 70);
            this.buttonClearDatabase.TabIndex = 70;
            this.buttonClearDatabase.Text = "CLEAR DATABASE";
            this.buttonClearDatabase.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonClearDatabase.UseVisualStyleBackColor = false;
            this.buttonClearDatabase.Click += new System.EventHandler(this.buttonClearDatabase_Click);
            // 
            // ucService
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.buttonClearDatabase);
            this.Controls.Add(this.buttonBackupDatabase);
            this.Controls.Add(this.buttonLogViewer);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSaveTSReport);
            this.Controls.Add(this.buttonShowReportFiles);
            this.Controls.Add(this.titleLabel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ucService";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(610, 594);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
