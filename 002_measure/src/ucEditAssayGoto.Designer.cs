namespace measure
{
    partial class ucEditAssayGoto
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
            this.lblTarget = new System.Windows.Forms.Label();
            this.target = new System.Windows.Forms.ComboBox();
            this.lblHeatTime = new System.Windows.Forms.Label();
            this.heat_time = new System.Windows.Forms.TextBox();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.SuspendLayout();
            //
            // lblTarget
            //
            this.lblTarget.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTarget.Location = new System.Drawing.Point(30, 37);
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.Size = new System.Drawing.Size(132, 15);
            this.lblTarget.TabIndex = 0;
            this.lblTarget.Text = "Target";
            //
            // target
            //
            this.target.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.target.FormattingEnabled = true;
            this.target.Location = new System.Drawing.Point(168, 33);
            this.target.Name = "target";
            this.target.Size = new System.Drawing.Size(121, 24);
            this.target.TabIndex = 0;
            //
            // lblHeatTime
            //
            this.lblHeatTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeatTime.Location = new System.Drawing.Point(30, 73);
            this.lblHeatTime.Name = "lblHeatTime";
            this.lblHeatTime.Size = new System.Drawing.Size(132, 14);
            this.lblHeatTime.TabIndex = 2;
            this.lblHeatTime.Text = "Heating time (s)";
            //
            // heat_time
            //
            this.heat_time.Location = new System.Drawing.Point(168, 70);
            this.heat_time.MaxLength = 10;
            this.heat_time.Name = "heat_time";
            this.heat_time.Size = new System.Drawing.Size(77, 23);
            this.heat_time.TabIndex = 1;
            this.heat_time.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.heat_time_KeyPress);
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
            // ucEditAssayGoto
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.heat_time);
            this.Controls.Add(this.lblHeatTime);
            this.Controls.Add(this.target);
            this.Controls.Add(this.lblTarget);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Name = "ucEditAssayGoto";
            this.Size = new System.Drawing.Size(535, 228);
            this.Load += new System.EventHandler(this.ucEditAssayGoto_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTarget;
        private System.Windows.Forms.ComboBox target;
        private System.Windows.Forms.Label lblHeatTime;
        private System.Windows.Forms.TextBox heat_time;
        private measure.user_controls.ucOkCancel ucOkCancel1;
    }
}
