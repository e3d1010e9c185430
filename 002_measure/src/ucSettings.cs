/*
 * Implements a settings menu whose three buttons open the user management, language settings and
 * general configuration panels. Those panels are created once in the constructor, start hidden and
 * are placed in the main form's right panel rather than inside this control. Each panel's
 * VisibleChanged event hides this control's button panel while that panel shows and brings the
 * buttons back when it hides. HideAll hides the panels as well as the menu, and Back returns to
 * the main menu.
 */
using System;
using log4net;
using System.Windows.Forms;     // for UserControl
using Belnetor.GenomEraCDX;

namespace measure
{   
    /// <summary>
    /// ucSettings class
    /// </summary>
    public class ucSettings : UserControl
    {
        #region class members
        /// <summary>
        /// Main form that hosts the sub-panels and restores the main menu; it must be assigned
        /// before InitSubMenus, because AddSettingsControl uses it.
        /// </summary>
        private main_form main_form1;
        private top_level_object tlo1;

       private ucUserManagement user_management_control;
        private ucLanguageSettings language_settings_control;
        private ucGeneralConfiguration general_configuration_control;

        #endregion
        #region designer values

        private System.ComponentModel.IContainer components;
        private Button btnGeneralConfiguration;
        private Button btnUserManagement;
        private Button btnLanguageSettings;
        private Panel buttonPanel;
        private Button btnBack;
        private Label label1;
        #endregion

        #region construction and destruction

        public ucSettings(main_form p_main_form, top_level_object p_god)
        {
            tlo1 = p_god;
            main_form1 = p_main_form;
            InitializeComponent();
            // Must follow InitializeComponent, because it sets captions on the buttons that
            // InitializeComponent creates.
            InitSubMenus();

            // Language settings are enabled only for Belnetor users, checked each time the control
            // becomes visible so a user change since construction is picked up; before the handle
            // exists the check is skipped.
            VisibleChanged += (a, b) =>
            {
                if (IsHandleCreated && Visible)
                {
                    btnLanguageSettings.Enabled = UserCredentials.IsBelnetor();
                }
            };
        }

        #endregion
        #region help functions
        /// <summary>
        /// The sub-panels live in the main form's right panel, not in this control, so hiding only
        /// this control would leave an open sub-panel on screen.
        /// </summary>
        public void HideAll()
        {
            user_management_control.HideAll();
            language_settings_control.Hide();
            general_configuration_control.Hide();
            Hide();
        }
        #endregion

        #region private


        /// <summary>
        /// Sets localized captions and creates the three sub-panels, each registered through
        /// AddSettingsControl.
        /// </summary>
        private void InitSubMenus()
        {
            btnGeneralConfiguration.Text = measure.Localisation.LanguageResource.GetString("general_configuration").ToUpper();
            btnLanguageSettings.Text = measure.Localisation.LanguageResource.GetString("language_settings").ToUpper();
            btnUserManagement.Text = measure.Localisation.LanguageResource.GetString("user_management").ToUpper();
            btnBack.Text = measure.Localisation.LanguageResource.GetString("back");
            user_management_control = new ucUserManagement();
            AddSettingsControl(user_management_control);
            language_settings_control = new ucLanguageSettings();
            AddSettingsControl(language_settings_control);
            general_configuration_control = new ucGeneralConfiguration();
            AddSettingsControl(general_configuration_control);
        }

        private void AddSettingsControl(Control c)
        {
            // The panel is hidden before the handler is attached, so this first Hide does not
            // toggle the button panel.
            c.Hide();
            c.VisibleChanged += Control_VisibleChanged;
            main_form1.AddSubControlToRightPanel(c);
        }

        private void Control_VisibleChanged(object sender, EventArgs e)
        {
            // When a sub-panel becomes visible the menu buttons hide; when it hides again they
            // return. The event that fires last decides the button panel's state.
            if (((Control)sender).Visible)
                buttonPanel.Hide();
            else
                buttonPanel.Show();
        }

        #endregion
        #region GUI events

        /// <summary>
        /// show the user tab
        /// </summary>
        private void btnUserManagement_Click(object sender, EventArgs e)

        { // LOG: button clicked
            tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("audit_user_management_entered"));
            // The user list is refilled each time before showing, so changes made since the last
            // visit appear.
            user_management_control.fill_user_listbox();
            user_management_control.BringToFront();
            user_management_control.Show();
        }

        /// <summary>
        /// show languages settings
        /// </summary>
        private void btnLanguageSettings_Click(object sender, EventArgs e)
        {
            tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("audit_language_settings_entered"));
            language_settings_control.BringToFront();
            language_settings_control.Show();
        }

        private void btnGeneralConfiguration_Click(object sender, EventArgs e)
        {
            tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("audit_general_configuration_entered"));
            general_configuration_control.BringToFront();
            // Init runs on every visit, before Show, so the panel shows the current configuration.
            general_configuration_control.Init();
            general_configuration_control.Show();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Hides the menu and restores the main menu buttons; any open sub-panel is not hidden
            // here.
            this.Hide();
            main_form1.show_main_menu_buttons();
        }

        #endregion

        #region Windows Form Designer generated code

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

        private void InitializeComponent()
        {
            btnGeneralConfiguration = new System.Windows.Forms.Button();
            btnUserManagement = new System.Windows.Forms.Button();
            btnLanguageSettings = new System.Windows.Forms.Button();
            buttonPanel = new System.Windows.Forms.Panel();
            btnBack = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            buttonPanel.SuspendLayout();
            SuspendLayout();
            // 
            // btnGeneralConfiguration
            // 
            btnGeneralConfiguration.BackgroundImage = Properties.Resources.btnGeneralConfiguration1;
            btnGeneralConfiguration.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnGeneralConfiguration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnGeneralConfiguration.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnGeneralConfiguration.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            btnGeneralConfiguration.Location = new System.Drawing.Point(23, 56);
            btnGeneralConfiguration.Name = "btnGeneralConfiguration";
            btnGeneralConfiguration.Size = new System.Drawing.Size(145, 150);
            btnGeneralConfiguration.TabIndex = 7;
            btnGeneralConfiguration.TabStop = false;
            btnGeneralConfiguration.Text = "General Configuration";
            btnGeneralConfiguration.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            btnGeneralConfiguration.UseVisualStyleBackColor = true;
            btnGeneralConfiguration.Click += new System.EventHandler(btnGeneralConfiguration_Click);
            // 
            // btnUserManagement
            // 
            btnUserManagement.BackgroundImage = Properties.Resources.btnGeneralConfiguration1;
            btnUserManagement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnUserManagement.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnUserManagement.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnUserManagement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            btnUserManagement.Location = new System.Drawing.Point(23, 212);
            btnUserManagement.Name = "btnUserManagement";
            btnUserManagement.Size = new System.Drawing.Size(145, 150);
            btnUserManagement.TabIndex = 6;
            btnUserManagement.TabStop = false;
            btnUserManagement.Text = "User Management";
            btnUserManagement.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            btnUserManagement.UseVisualStyleBackColor = true;
            btnUserManagement.Click += new System.EventHandler(btnUserManagement_Click);
            // 
            // btnLanguageSettings
            // 
            btnLanguageSettings.BackgroundImage = Properties.Resources.btnGeneralConfiguration1;
            btnLanguageSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnLanguageSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnLanguageSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            btnLanguageSettings.Location = new System.Drawing.Point(23, 368);
            btnLanguageSettings.Name = "btnLanguageSettings";
            btnLanguageSettings.Size = new System.Drawing.Size(145, 150);
            btnLanguageSettings.TabIndex = 5;
            btnLanguageSettings.TabStop = false;
            btnLanguageSettings.Text = "Language Settings";
            btnLanguageSettings.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            btnLanguageSettings.UseVisualStyleBackColor = true;
            btnLanguageSettings.Click += new System.EventHandler(btnLanguageSettings_Click);
            // 
            // buttonPanel
            // 
            buttonPanel.Controls.Add(label1);
            buttonPanel.Controls.Add(btnBack);
            buttonPanel.Controls.Add(btnGeneralConfiguration);
            buttonPanel.Controls.Add(btnLanguageSettings);
            buttonPanel.Controls.Add(btnUserManagement);
            buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonPanel.Location = new System.Drawing.Point(0, 0);
            buttonPanel.Name = "buttonPanel";
            buttonPanel.Size = new System.Drawing.Size(610, 594);
            buttonPanel.TabIndex = 9;
            // 
            // btnBack
            // 
            btnBack.BackColor = System.Drawing.Color.Teal;
            btnBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            btnBack.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnBack.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnBack.ForeColor = System.Drawing.Color.White;
            btnBack.Location = new System.Drawing.Point(477, 534);
            btnBack.Name = "btnBack";
            btnBack.Size = new System.Drawing.Size(92, 28);
            btnBack.TabIndex = 73;
            btnBack.TabStop = false;
            btnBack.Text = "Back";
            btnBack.UseVisualStyleBackColor = false;
            btnBack.Click += new System.EventHandler(btnBack_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            label1.Location = new System.Drawing.Point(23, 19);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(73, 16);
            label1.TabIndex = 74;
            label1.Text = "SETTINGS";
            label1.Visible = false;
            // 
            // ucSettings
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(buttonPanel);
            DoubleBuffered = true;
            Name = "ucSettings";
            Size = new System.Drawing.Size(610, 594);
            buttonPanel.ResumeLayout(false);
            buttonPanel.PerformLayout();
            ResumeLayout(false);
        }
        #endregion


    }
}
