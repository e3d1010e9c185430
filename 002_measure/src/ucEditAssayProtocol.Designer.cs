namespace measure
{
    partial class ucEditAssayProtocol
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
            this.protocol_name = new System.Windows.Forms.TextBox();
            this.lblProtocolName = new System.Windows.Forms.Label();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.SuspendLayout();
            // 
            // protocol_name
            // 
            this.protocol_name.Location = new System.Drawing.Point(168, 64);
            this.protocol_name.MaxLength = 40;
            this.protocol_name.Name = "protocol_name";
            this.protocol_name.Size = new System.Drawing.Size(156, 22);
            this.protocol_name.TabIndex = 40;
            // 
            // lblProtocolName
            // 
            this.lblProtocolName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProtocolName.Location = new System.Drawing.Point(30, 64);
            this.lblProtocolName.Name = "lblProtocolName";
            this.lblProtocolName.Size = new System.Drawing.Size(132, 18);
            this.lblProtocolName.TabIndex = 39;
            this.lblProtocolName.Text = "Protocol name";
            // 
            // ucOkCancel1
            // 
            this.ucOkCancel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ucOkCancel1.AutoSize = true;
            this.ucOkCancel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucOkCancel1.BackColor = System.Drawing.Color.Transparent;
            this.ucOkCancel1.Location = new System.Drawing.Point(156, 166);
            this.ucOkCancel1.Margin = new System.Windows.Forms.Padding(4);
            this.ucOkCancel1.Name = "ucOkCancel1";
            this.ucOkCancel1.Size = new System.Drawing.Size(285, 37);
            this.ucOkCancel1.TabIndex = 51;
            // 
            // ucEditAssayProtocol
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.protocol_name);
            this.Controls.Add(this.lblProtocolName);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Name = "ucEditAssayProtocol";
            this.Size = new System.Drawing.Size(465, 228);
            this.Load += new System.EventHandler(this.ucEditAssayProtocol_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox protocol_name;
        private System.Windows.Forms.Label lblProtocolName;
        private measure.user_controls.ucOkCancel ucOkCancel1;
    }
}
