namespace measure
{
    partial class ucEditAssayTemperature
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
            this.lblBlockName = new System.Windows.Forms.Label();
            this.block_name = new System.Windows.Forms.ComboBox();
            this.lblTemperatureTarget = new System.Windows.Forms.Label();
            this.temp_target = new System.Windows.Forms.TextBox();
            this.lblTemperatureZone = new System.Windows.Forms.Label();
            this.temp_zone = new System.Windows.Forms.TextBox();
            this.seal_time = new System.Windows.Forms.TextBox();
            this.lbl_seal_time = new System.Windows.Forms.Label();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.SuspendLayout();
            //
            // lblBlockName
            //
            this.lblBlockName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBlockName.Location = new System.Drawing.Point(30, 37);
            this.lblBlockName.Name = "lblBlockName";
            this.lblBlockName.Size = new System.Drawing.Size(132, 15);
            this.lblBlockName.TabIndex = 0;
            this.lblBlockName.Text = "Block name";
            //
            // block_name
            //
            this.block_name.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.block_name.FormattingEnabled = true;
            this.block_name.Location = new System.Drawing.Point(168, 33);
            this.block_name.Name = "block_name";
            this.block_name.Size = new System.Drawing.Size(121, 24);
            this.block_name.TabIndex = 0;
            this.block_name.SelectedIndexChanged += new System.EventHandler(this.block_name_SelectedIndexChanged);
            //
            // lblTemperatureTarget
            //
            this.lblTemperatureTarget.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTemperatureTarget.Location = new System.Drawing.Point(30, 73);
            this.lblTemperatureTarget.Name = "lblTemperatureTarget";
            this.lblTemperatureTarget.Size = new System.Drawing.Size(132, 14);
            this.lblTemperatureTarget.TabIndex = 2;
            this.lblTemperatureTarget.Text = "Temperature target";
            //
            // temp_target
            //
            this.temp_target.Location = new System.Drawing.Point(168, 70);
            this.temp_target.MaxLength = 10;
            this.temp_target.Name = "temp_target";
            this.temp_target.Size = new System.Drawing.Size(77, 23);
            this.temp_target.TabIndex = 1;
            this.temp_target.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.temp_target_KeyPress);
            //
            // lblTemperatureZone
            //
            this.lblTemperatureZone.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTemperatureZone.Location = new System.Drawing.Point(32, 111);
            this.lblTemperatureZone.Name = "lblTemperatureZone";
            this.lblTemperatureZone.Size = new System.Drawing.Size(130, 15);
            this.lblTemperatureZone.TabIndex = 4;
            this.lblTemperatureZone.Text = "Temperature zone";
            this.lblTemperatureZone.Visible = false;
            //
            // temp_zone
            //
            this.temp_zone.Location = new System.Drawing.Point(168, 108);
            this.temp_zone.MaxLength = 10;
            this.temp_zone.Name = "temp_zone";
            this.temp_zone.Size = new System.Drawing.Size(77, 23);
            this.temp_zone.TabIndex = 2;
            this.temp_zone.Visible = false;
            this.temp_zone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.temp_zone_KeyPress);
            //
            // seal_time
            //
            this.seal_time.Location = new System.Drawing.Point(168, 143);
            this.seal_time.MaxLength = 10;
            this.seal_time.Name = "seal_time";
            this.seal_time.Size = new System.Drawing.Size(77, 23);
            this.seal_time.TabIndex = 3;
            //
            // lbl_seal_time
            //
            this.lbl_seal_time.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_seal_time.Location = new System.Drawing.Point(32, 146);
            this.lbl_seal_time.Name = "lbl_seal_time";
            this.lbl_seal_time.Size = new System.Drawing.Size(130, 15);
            this.lbl_seal_time.TabIndex = 9;
            this.lbl_seal_time.Text = "Seal time (for sealer)";
            //
            // ucOkCancel1
            //
            this.ucOkCancel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ucOkCancel1.AutoSize = true;
            this.ucOkCancel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucOkCancel1.BackColor = System.Drawing.Color.Transparent;
            this.ucOkCancel1.Location = new System.Drawing.Point(235, 179);
            this.ucOkCancel1.Margin = new System.Windows.Forms.Padding(4);
            this.ucOkCancel1.Name = "ucOkCancel1";
            this.ucOkCancel1.Size = new System.Drawing.Size(285, 37);
            this.ucOkCancel1.TabIndex = 51;
            //
            // ucEditAssayTemperature
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.seal_time);
            this.Controls.Add(this.lbl_seal_time);
            this.Controls.Add(this.temp_zone);
            this.Controls.Add(this.lblTemperatureZone);
            this.Controls.Add(this.temp_target);
            this.Controls.Add(this.lblTemperatureTarget);
            this.Controls.Add(this.block_name);
            this.Controls.Add(this.lblBlockName);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Name = "ucEditAssayTemperature";
            this.Size = new System.Drawing.Size(535, 228);
            this.Load += new System.EventHandler(this.ucEditAssayTemperature_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblBlockName;
        private System.Windows.Forms.ComboBox block_name;
        private System.Windows.Forms.Label lblTemperatureTarget;
        private System.Windows.Forms.TextBox temp_target;
        private System.Windows.Forms.Label lblTemperatureZone;
        private System.Windows.Forms.TextBox temp_zone;
        private System.Windows.Forms.TextBox seal_time;
        private System.Windows.Forms.Label lbl_seal_time;
        private measure.user_controls.ucOkCancel ucOkCancel1;
    }
}
