namespace measure
{
    partial class ucLanguageSettings
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lblLanguageSettingsTitle = new System.Windows.Forms.Label();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.selectLanguageLabel = new System.Windows.Forms.Label();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.SuspendLayout();
            // 
            // lblLanguageSettingsTitle
            // 
            this.lblLanguageSettingsTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblLanguageSettingsTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLanguageSettingsTitle.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.lblLanguageSettingsTitle.Location = new System.Drawing.Point(30, 25);
            this.lblLanguageSettingsTitle.Name = "lblLanguageSettingsTitle";
            this.lblLanguageSettingsTitle.Size = new System.Drawing.Size(421, 20);
            this.lblLanguageSettingsTitle.TabIndex = 11;
            this.lblLanguageSettingsTitle.Text = "Language settings";
            // 
            // languageComboBox
            // 
            this.languageComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.languageComboBox.FormattingEnabled = true;
            this.languageComboBox.Location = new System.Drawing.Point(33, 100);
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.Size = new System.Drawing.Size(242, 21);
            this.languageComboBox.TabIndex = 51;
            // 
            // selectLanguageLabel
            // 
            this.selectLanguageLabel.AutoSize = true;
            this.selectLanguageLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.selectLanguageLabel.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.selectLanguageLabel.Location = new System.Drawing.Point(30, 72);
            this.selectLanguageLabel.Name = "selectLanguageLabel";
            this.selectLanguageLabel.Size = new System.Drawing.Size(84, 13);
            this.selectLanguageLabel.TabIndex = 52;
            this.selectLanguageLabel.Text = "Select language";
            // 
            // ucOkCancel1
            // 
            this.ucOkCancel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ucOkCancel1.AutoSize = true;
            this.ucOkCancel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucOkCancel1.BackColor = System.Drawing.Color.Transparent;
            this.ucOkCancel1.Location = new System.Drawing.Point(269, 323);
            this.ucOkCancel1.Margin = new System.Windows.Forms.Padding(4);
            this.ucOkCancel1.Name = "ucOkCancel1";
            this.ucOkCancel1.Size = new System.Drawing.Size(214, 31);
            this.ucOkCancel1.TabIndex = 74;
            // 
            // ucLanguageSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.selectLanguageLabel);
            this.Controls.Add(this.languageComboBox);
            this.Controls.Add(this.lblLanguageSettingsTitle);
            this.Name = "ucLanguageSettings";
            this.Size = new System.Drawing.Size(500, 370);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblLanguageSettingsTitle;
        private System.Windows.Forms.ComboBox languageComboBox;
        private System.Windows.Forms.Label selectLanguageLabel;
        public measure.user_controls.ucOkCancel ucOkCancel1;
    }
}
