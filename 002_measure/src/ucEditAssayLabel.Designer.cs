namespace measure
{
    partial class ucEditAssayLabel
    {
        private System.ComponentModel.IContainer components;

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
            this.lblCountingMode = new System.Windows.Forms.Label();
            this.counting_mode = new System.Windows.Forms.ComboBox();
            this.lblEmissionFilter = new System.Windows.Forms.Label();
            this.emission_filter = new System.Windows.Forms.ComboBox();
            this.lblExitationFilter = new System.Windows.Forms.Label();
            this.exitation_filter = new System.Windows.Forms.ComboBox();
            this.lblFlashNumber = new System.Windows.Forms.Label();
            this.flash_number = new System.Windows.Forms.TextBox();
            this.low_window = new System.Windows.Forms.TextBox();
            this.lbl_low_window = new System.Windows.Forms.Label();
            this.high_window = new System.Windows.Forms.TextBox();
            this.lbl_high_window = new System.Windows.Forms.Label();
            this.lbl_label_number = new System.Windows.Forms.Label();
            this.lb_name = new System.Windows.Forms.Label();
            this.lb_retries = new System.Windows.Forms.Label();
            this.cb_retries = new System.Windows.Forms.ComboBox();
            this.cb_label_name = new System.Windows.Forms.ComboBox();
            this.label_number = new System.Windows.Forms.ComboBox();
            this.label_standard = new System.Windows.Forms.Label();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.SuspendLayout();
            // 
            // lblCountingMode
            // 
            this.lblCountingMode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCountingMode.Location = new System.Drawing.Point(30, 62);
            this.lblCountingMode.Name = "lblCountingMode";
            this.lblCountingMode.Size = new System.Drawing.Size(139, 14);
            this.lblCountingMode.TabIndex = 1;
            this.lblCountingMode.Text = "Counting mode";
            // 
            // counting_mode
            // 
            this.counting_mode.Enabled = false;
            this.counting_mode.FormattingEnabled = true;
            this.counting_mode.Items.AddRange(new object[] {
            "fluoro",
            "tr_fluoro"});
            this.counting_mode.Location = new System.Drawing.Point(169, 59);
            this.counting_mode.Name = "counting_mode";
            this.counting_mode.Size = new System.Drawing.Size(156, 24);
            this.counting_mode.TabIndex = 1;
            // 
            // lblEmissionFilter
            // 
            this.lblEmissionFilter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmissionFilter.Location = new System.Drawing.Point(30, 88);
            this.lblEmissionFilter.Name = "lblEmissionFilter";
            this.lblEmissionFilter.Size = new System.Drawing.Size(139, 14);
            this.lblEmissionFilter.TabIndex = 3;
            this.lblEmissionFilter.Text = "Emission filter";
            // 
            // emission_filter
            // 
            this.emission_filter.Enabled = false;
            this.emission_filter.FormattingEnabled = true;
            this.emission_filter.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.emission_filter.Location = new System.Drawing.Point(169, 85);
            this.emission_filter.Name = "emission_filter";
            this.emission_filter.Size = new System.Drawing.Size(156, 24);
            this.emission_filter.TabIndex = 2;
            // 
            // lblExitationFilter
            // 
            this.lblExitationFilter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExitationFilter.Location = new System.Drawing.Point(30, 114);
            this.lblExitationFilter.Name = "lblExitationFilter";
            this.lblExitationFilter.Size = new System.Drawing.Size(139, 14);
            this.lblExitationFilter.TabIndex = 5;
            this.lblExitationFilter.Text = "Exitation filter";
            // 
            // exitation_filter
            // 
            this.exitation_filter.Enabled = false;
            this.exitation_filter.FormattingEnabled = true;
            this.exitation_filter.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.exitation_filter.Location = new System.Drawing.Point(169, 111);
            this.exitation_filter.Name = "exitation_filter";
            this.exitation_filter.Size = new System.Drawing.Size(156, 24);
            this.exitation_filter.TabIndex = 3;
            // 
            // lblFlashNumber
            // 
            this.lblFlashNumber.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFlashNumber.Location = new System.Drawing.Point(297, 165);
            this.lblFlashNumber.Name = "lblFlashNumber";
            this.lblFlashNumber.Size = new System.Drawing.Size(139, 14);
            this.lblFlashNumber.TabIndex = 7;
            this.lblFlashNumber.Text = "Flash number";
            this.lblFlashNumber.Visible = false;
            // 
            // flash_number
            // 
            this.flash_number.Location = new System.Drawing.Point(436, 165);
            this.flash_number.MaxLength = 4;
            this.flash_number.Name = "flash_number";
            this.flash_number.Size = new System.Drawing.Size(75, 23);
            this.flash_number.TabIndex = 4;
            this.flash_number.Visible = false;
            this.flash_number.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.flash_number_KeyPress);
            // 
            // low_window
            // 
            this.low_window.Enabled = false;
            this.low_window.Location = new System.Drawing.Point(169, 137);
            this.low_window.MaxLength = 4;
            this.low_window.Name = "low_window";
            this.low_window.Size = new System.Drawing.Size(75, 23);
            this.low_window.TabIndex = 5;
            this.low_window.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.low_window_KeyPress);
            // 
            // lbl_low_window
            // 
            this.lbl_low_window.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_low_window.Location = new System.Drawing.Point(30, 140);
            this.lbl_low_window.Name = "lbl_low_window";
            this.lbl_low_window.Size = new System.Drawing.Size(139, 14);
            this.lbl_low_window.TabIndex = 11;
            this.lbl_low_window.Text = "Low window";
            // 
            // high_window
            // 
            this.high_window.Enabled = false;
            this.high_window.Location = new System.Drawing.Point(169, 161);
            this.high_window.MaxLength = 4;
            this.high_window.Name = "high_window";
            this.high_window.Size = new System.Drawing.Size(75, 23);
            this.high_window.TabIndex = 6;
            this.high_window.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.high_window_KeyPress);
            // 
            // lbl_high_window
            // 
            this.lbl_high_window.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_high_window.Location = new System.Drawing.Point(30, 164);
            this.lbl_high_window.Name = "lbl_high_window";
            this.lbl_high_window.Size = new System.Drawing.Size(139, 14);
            this.lbl_high_window.TabIndex = 13;
            this.lbl_high_window.Text = "High window";
            // 
            // lbl_label_number
            // 
            this.lbl_label_number.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_label_number.Location = new System.Drawing.Point(30, 12);
            this.lbl_label_number.Name = "lbl_label_number";
            this.lbl_label_number.Size = new System.Drawing.Size(111, 14);
            this.lbl_label_number.TabIndex = 15;
            this.lbl_label_number.Text = "Label number";
            // 
            // lb_name
            // 
            this.lb_name.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_name.Location = new System.Drawing.Point(30, 36);
            this.lb_name.Name = "lb_name";
            this.lb_name.Size = new System.Drawing.Size(139, 14);
            this.lb_name.TabIndex = 17;
            this.lb_name.Text = "Label name";
            // 
            // lb_retries
            // 
            this.lb_retries.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_retries.Location = new System.Drawing.Point(30, 191);
            this.lb_retries.Name = "lb_retries";
            this.lb_retries.Size = new System.Drawing.Size(139, 14);
            this.lb_retries.TabIndex = 18;
            this.lb_retries.Text = "Retries";
            // 
            // cb_retries
            // 
            this.cb_retries.FormattingEnabled = true;
            this.cb_retries.Items.AddRange(new object[] {
            "0",
            "1"});
            this.cb_retries.Location = new System.Drawing.Point(169, 188);
            this.cb_retries.Name = "cb_retries";
            this.cb_retries.Size = new System.Drawing.Size(156, 24);
            this.cb_retries.TabIndex = 19;
            // 
            // cb_label_name
            // 
            this.cb_label_name.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_label_name.FormattingEnabled = true;
            this.cb_label_name.Items.AddRange(new object[] {
            "Tb",
            "Eu",
            "Fam"});
            this.cb_label_name.Location = new System.Drawing.Point(169, 33);
            this.cb_label_name.Name = "cb_label_name";
            this.cb_label_name.Size = new System.Drawing.Size(156, 24);
            this.cb_label_name.TabIndex = 20;
            this.cb_label_name.SelectedIndexChanged += new System.EventHandler(this.cb_label_name_SelectedIndexChanged);
            // 
            // label_number
            // 
            this.label_number.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.label_number.FormattingEnabled = true;
            this.label_number.Items.AddRange(new object[] {
            "1",
            "2",
            "3"});
            this.label_number.Location = new System.Drawing.Point(169, 7);
            this.label_number.Name = "label_number";
            this.label_number.Size = new System.Drawing.Size(47, 24);
            this.label_number.TabIndex = 21;
            this.label_number.SelectedIndexChanged += new System.EventHandler(this.label_number_SelectedIndexChanged);
            // 
            // label_standard
            // 
            this.label_standard.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_standard.Location = new System.Drawing.Point(239, 12);
            this.label_standard.Name = "label_standard";
            this.label_standard.Size = new System.Drawing.Size(272, 14);
            this.label_standard.TabIndex = 22;
            this.label_standard.Text = "THIS LABEL IS USED AS THE INTERNAL STANDARD";
            // 
            // ucOkCancel1
            // 
            this.ucOkCancel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ucOkCancel1.AutoSize = true;
            this.ucOkCancel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucOkCancel1.BackColor = System.Drawing.Color.Transparent;
            this.ucOkCancel1.Location = new System.Drawing.Point(242, 219);
            this.ucOkCancel1.Margin = new System.Windows.Forms.Padding(4);
            this.ucOkCancel1.Name = "ucOkCancel1";
            this.ucOkCancel1.Size = new System.Drawing.Size(285, 37);
            this.ucOkCancel1.TabIndex = 23;
            // 
            // ucEditAssayLabel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.label_standard);
            this.Controls.Add(this.label_number);
            this.Controls.Add(this.cb_label_name);
            this.Controls.Add(this.cb_retries);
            this.Controls.Add(this.lb_retries);
            this.Controls.Add(this.lb_name);
            this.Controls.Add(this.lbl_label_number);
            this.Controls.Add(this.high_window);
            this.Controls.Add(this.lbl_high_window);
            this.Controls.Add(this.low_window);
            this.Controls.Add(this.lbl_low_window);
            this.Controls.Add(this.flash_number);
            this.Controls.Add(this.lblFlashNumber);
            this.Controls.Add(this.exitation_filter);
            this.Controls.Add(this.lblExitationFilter);
            this.Controls.Add(this.emission_filter);
            this.Controls.Add(this.lblEmissionFilter);
            this.Controls.Add(this.counting_mode);
            this.Controls.Add(this.lblCountingMode);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Name = "ucEditAssayLabel";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(535, 264);
            this.Load += new System.EventHandler(this.ucEditAssayLabel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblCountingMode;
        private System.Windows.Forms.ComboBox counting_mode;
        private System.Windows.Forms.Label lblEmissionFilter;
        private System.Windows.Forms.ComboBox emission_filter;
        private System.Windows.Forms.Label lblExitationFilter;
        private System.Windows.Forms.ComboBox exitation_filter;
        private System.Windows.Forms.Label lblFlashNumber;
        private System.Windows.Forms.TextBox flash_number;
        private System.Windows.Forms.TextBox low_window;
        private System.Windows.Forms.Label lbl_low_window;
        private System.Windows.Forms.TextBox high_window;
        private System.Windows.Forms.Label lbl_high_window;
        private System.Windows.Forms.Label lbl_label_number;
        private System.Windows.Forms.Label lb_name;
        private System.Windows.Forms.Label lb_retries;
        private System.Windows.Forms.ComboBox cb_retries;
        private System.Windows.Forms.ComboBox cb_label_name;
        private System.Windows.Forms.ComboBox label_number;
        private System.Windows.Forms.Label label_standard;
        private measure.user_controls.ucOkCancel ucOkCancel1;
    }
}
