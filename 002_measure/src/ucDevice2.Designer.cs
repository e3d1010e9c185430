namespace measure
{
    partial class ucDevice2
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            statusButton = new System.Windows.Forms.Button();
            logListBox = new System.Windows.Forms.ListBox();
            autoscrollCheckBox = new System.Windows.Forms.CheckBox();
            saveLogButton = new System.Windows.Forms.Button();
            logSizeButton = new System.Windows.Forms.Button();
            lblDeviceStatusTitle = new System.Windows.Forms.Label();
            warningLabel = new System.Windows.Forms.Label();
            warningPanel = new System.Windows.Forms.Panel();
            startAssayLabel = new System.Windows.Forms.Label();
            startAssayPanel = new System.Windows.Forms.Panel();
            assayStatusPanel = new user_controls.ucAssayStatusPanel();
            assayResultPanel1 = new user_controls.AssayResultPanel();
            msiPanel1 = new ucMSIPanel();
            warningPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusButton
            // 
            statusButton.AutoSize = true;
            statusButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            statusButton.BackColor = System.Drawing.Color.Orange;
            statusButton.FlatAppearance.BorderSize = 2;
            statusButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            statusButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            statusButton.ForeColor = System.Drawing.Color.SaddleBrown;
            statusButton.Location = new System.Drawing.Point(31, 45);
            statusButton.Name = "statusButton";
            statusButton.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            statusButton.Size = new System.Drawing.Size(146, 29);
            statusButton.TabIndex = 76;
            statusButton.TabStop = false;
            statusButton.Text = "SWITCHED OFF";
            statusButton.UseVisualStyleBackColor = false;
            statusButton.Click += statusButton_Click;
            statusButton.Enter += statusButton_FocusEnter;
            // 
            // logListBox
            // 
            logListBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            logListBox.BackColor = System.Drawing.Color.FromArgb(0, 64, 64);
            logListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            logListBox.Font = new System.Drawing.Font("Consolas", 8F);
            logListBox.ForeColor = System.Drawing.Color.White;
            logListBox.FormattingEnabled = true;
            logListBox.HorizontalScrollbar = true;
            logListBox.Location = new System.Drawing.Point(7, 223);
            logListBox.Name = "logListBox";
            logListBox.Size = new System.Drawing.Size(384, 353);
            logListBox.TabIndex = 81;
            // 
            // autoscrollCheckBox
            // 
            autoscrollCheckBox.AutoSize = true;
            autoscrollCheckBox.BackColor = System.Drawing.Color.Transparent;
            autoscrollCheckBox.Checked = true;
            autoscrollCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            autoscrollCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            autoscrollCheckBox.ForeColor = System.Drawing.Color.White;
            autoscrollCheckBox.Location = new System.Drawing.Point(196, 587);
            autoscrollCheckBox.Name = "autoscrollCheckBox";
            autoscrollCheckBox.Size = new System.Drawing.Size(79, 19);
            autoscrollCheckBox.TabIndex = 84;
            autoscrollCheckBox.Text = "Autoscroll";
            autoscrollCheckBox.UseVisualStyleBackColor = false;
            // 
            // saveLogButton
            // 
            saveLogButton.BackColor = System.Drawing.Color.Teal;
            saveLogButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            saveLogButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            saveLogButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            saveLogButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
            saveLogButton.ForeColor = System.Drawing.Color.White;
            saveLogButton.Location = new System.Drawing.Point(10, 582);
            saveLogButton.Name = "saveLogButton";
            saveLogButton.Size = new System.Drawing.Size(82, 25);
            saveLogButton.TabIndex = 82;
            saveLogButton.Text = "Save log";
            saveLogButton.UseVisualStyleBackColor = false;
            saveLogButton.Click += SaveLogClick;
            // 
            // logSizeButton
            // 
            logSizeButton.BackColor = System.Drawing.Color.Teal;
            logSizeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            logSizeButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            logSizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            logSizeButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
            logSizeButton.ForeColor = System.Drawing.Color.White;
            logSizeButton.Location = new System.Drawing.Point(103, 582);
            logSizeButton.Name = "logSizeButton";
            logSizeButton.Size = new System.Drawing.Size(82, 25);
            logSizeButton.TabIndex = 83;
            logSizeButton.Text = ">>";
            logSizeButton.UseVisualStyleBackColor = false;
            logSizeButton.Click += logSizeButton_Click;
            // 
            // lblDeviceStatusTitle
            // 
            lblDeviceStatusTitle.BackColor = System.Drawing.Color.Transparent;
            lblDeviceStatusTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            lblDeviceStatusTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            lblDeviceStatusTitle.Location = new System.Drawing.Point(28, 25);
            lblDeviceStatusTitle.Name = "lblDeviceStatusTitle";
            lblDeviceStatusTitle.Size = new System.Drawing.Size(307, 19);
            lblDeviceStatusTitle.TabIndex = 30;
            lblDeviceStatusTitle.Text = "Instrument status:";
            // 
            // warningLabel
            // 
            warningLabel.BackColor = System.Drawing.Color.FromArgb(0, 64, 64);
            warningLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            warningLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            warningLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            warningLabel.ForeColor = System.Drawing.Color.FromArgb(140, 192, 192);
            warningLabel.Location = new System.Drawing.Point(5, 5);
            warningLabel.Name = "warningLabel";
            warningLabel.Padding = new System.Windows.Forms.Padding(2);
            warningLabel.Size = new System.Drawing.Size(346, 45);
            warningLabel.TabIndex = 88;
            warningLabel.Text = "Warning: Instrument parameters need attention. Please contact service.";
            warningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // warningPanel
            // 
            warningPanel.BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            warningPanel.Controls.Add(warningLabel);
            warningPanel.ForeColor = System.Drawing.Color.FromArgb(140, 192, 192);
            warningPanel.Location = new System.Drawing.Point(20, 225);
            warningPanel.Margin = new System.Windows.Forms.Padding(5);
            warningPanel.Name = "warningPanel";
            warningPanel.Padding = new System.Windows.Forms.Padding(5);
            warningPanel.Size = new System.Drawing.Size(356, 55);
            warningPanel.TabIndex = 89;
            warningPanel.Visible = false;
            // 
            // startAssayLabel
            // 
            startAssayLabel.AutoSize = true;
            startAssayLabel.BackColor = System.Drawing.Color.Transparent;
            startAssayLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            startAssayLabel.ForeColor = System.Drawing.Color.Black;
            startAssayLabel.Location = new System.Drawing.Point(468, 159);
            startAssayLabel.Name = "startAssayLabel";
            startAssayLabel.Size = new System.Drawing.Size(135, 32);
            startAssayLabel.TabIndex = 90;
            startAssayLabel.Text = "START ASSAY WITH\r\nGenomEra CDX";
            // 
            // startAssayPanel
            // 
            startAssayPanel.BackColor = System.Drawing.Color.Transparent;
            startAssayPanel.BackgroundImage = Properties.Resources.start_button_v3;
            startAssayPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            startAssayPanel.ForeColor = System.Drawing.Color.Black;
            startAssayPanel.Location = new System.Drawing.Point(465, 195);
            startAssayPanel.Name = "startAssayPanel";
            startAssayPanel.Size = new System.Drawing.Size(309, 246);
            startAssayPanel.TabIndex = 91;
            startAssayPanel.Click += startAssayPanel_Click;
            startAssayPanel.MouseDown += startAssayPanel_MouseDown;
            startAssayPanel.MouseEnter += startAssayPanel_MouseEnter;
            startAssayPanel.MouseLeave += startAssayPanel_MouseLeave;
            // 
            // assayStatusPanel
            // 
            assayStatusPanel.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            assayStatusPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            assayStatusPanel.Location = new System.Drawing.Point(13, 95);
            assayStatusPanel.Name = "assayStatusPanel";
            assayStatusPanel.Size = new System.Drawing.Size(371, 119);
            assayStatusPanel.TabIndex = 86;
            // 
            // assayResultPanel1
            // 
            assayResultPanel1.BackColor = System.Drawing.Color.Transparent;
            assayResultPanel1.Location = new System.Drawing.Point(398, 0);
            assayResultPanel1.Name = "assayResultPanel1";
            assayResultPanel1.Size = new System.Drawing.Size(610, 614);
            assayResultPanel1.TabIndex = 87;
            // 
            // msiPanel1
            // 
            msiPanel1.BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            msiPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            msiPanel1.Location = new System.Drawing.Point(398, 0);
            msiPanel1.Name = "msiPanel1";
            msiPanel1.Size = new System.Drawing.Size(610, 614);
            msiPanel1.TabIndex = 85;
            msiPanel1.Visible = false;
            // 
            // ucDevice2
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            BackgroundImage = Properties.Resources.zalvivo_bg_L0;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            Controls.Add(startAssayLabel);
            Controls.Add(startAssayPanel);
            Controls.Add(warningPanel);
            Controls.Add(autoscrollCheckBox);
            Controls.Add(saveLogButton);
            Controls.Add(logSizeButton);
            Controls.Add(assayStatusPanel);
            Controls.Add(logListBox);
            Controls.Add(statusButton);
            Controls.Add(lblDeviceStatusTitle);
            Controls.Add(assayResultPanel1);
            Controls.Add(msiPanel1);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            Name = "ucDevice2";
            Size = new System.Drawing.Size(1008, 614);
            warningPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button statusButton;
        private System.Windows.Forms.ListBox logListBox;
        private System.Windows.Forms.CheckBox autoscrollCheckBox;
        private System.Windows.Forms.Button saveLogButton;
        private System.Windows.Forms.Button logSizeButton;
        private System.Windows.Forms.Label lblDeviceStatusTitle;
        public ucMSIPanel msiPanel1;
        private user_controls.ucAssayStatusPanel assayStatusPanel;
        private System.Windows.Forms.Label warningLabel;
        private user_controls.AssayResultPanel assayResultPanel1;
        private System.Windows.Forms.Panel warningPanel;
        private System.Windows.Forms.Label startAssayLabel;
        private System.Windows.Forms.Panel startAssayPanel;

    }
}
