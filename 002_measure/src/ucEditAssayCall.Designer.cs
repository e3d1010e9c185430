namespace measure
{
    partial class ucEditAssayCall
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
            this.lblProtocol = new System.Windows.Forms.Label();
            this.protocol = new System.Windows.Forms.ComboBox();
            this.lblCycleCount = new System.Windows.Forms.Label();
            this.cycle_count = new System.Windows.Forms.TextBox();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.SuspendLayout();
            //
            // lblProtocol
            //
            this.lblProtocol.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProtocol.Location = new System.Drawing.Point(30, 37);
            this.lblProtocol.Name = "lblProtocol";
            this.lblProtocol.Size = new System.Drawing.Size(132, 15);
            this.lblProtocol.TabIndex = 0;
            this.lblProtocol.Text = "Protocol";
            //
            // target
            //
            this.protocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.protocol.FormattingEnabled = true;
            this.protocol.Location = new System.Drawing.Point(168, 33);
            this.protocol.Name = "protocol";
            this.protocol.MaxLength = 40;
            this.protocol.Size = new System.Drawing.Size(156, 24);
            this.protocol.TabIndex = 0;
            //
            // lblCycleCount
            //
            this.lblCycleCount.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCycleCount.Location = new System.Drawing.Point(30, 73);
            this.lblCycleCount.Name = "lblCycleCount";
            this.lblCycleCount.Size = new System.Drawing.Size(132, 14);
            this.lblCycleCount.TabIndex = 2;
            this.lblCycleCount.Text = "Cycle count";
            //
            // cycle_count
            //
            this.cycle_count.Location = new System.Drawing.Point(168, 70);
            this.cycle_count.MaxLength = 3;
            this.cycle_count.Name = "cycle_count";
            this.cycle_count.Size = new System.Drawing.Size(77, 23);
            this.cycle_count.TabIndex = 1;
            this.cycle_count.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cycle_count_KeyPress);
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
            // ucEditAssayCall
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.cycle_count);
            this.Controls.Add(this.lblCycleCount);
            this.Controls.Add(this.protocol);
            this.Controls.Add(this.lblProtocol);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Name = "ucEditAssayCall";
            this.Size = new System.Drawing.Size(535, 228);
            this.Load += new System.EventHandler(this.ucEditAssayCall_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblProtocol;
        private System.Windows.Forms.ComboBox protocol;
        private System.Windows.Forms.Label lblCycleCount;
        private System.Windows.Forms.TextBox cycle_count;
        private measure.user_controls.ucOkCancel ucOkCancel1;
    }
}
