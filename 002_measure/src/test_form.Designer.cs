namespace measure
{
    partial class test_form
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(test_form));
            this.ucArchives1 = new measure.ucArchives();
            this.SuspendLayout();
            // 
            // ucArchives1
            // 
            this.ucArchives1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.ucArchives1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ucArchives1.BackgroundImage")));
            this.ucArchives1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ucArchives1.Location = new System.Drawing.Point(0, 0);
            this.ucArchives1.Name = "ucArchives1";
            this.ucArchives1.Size = new System.Drawing.Size(652, 634);
            this.ucArchives1.TabIndex = 0;
            // 
            // test_form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(646, 627);
            this.ControlBox = false;
            this.Controls.Add(this.ucArchives1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "test_form";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Archives";
            this.ResumeLayout(false);

        }

        #endregion

        public ucArchives ucArchives2;
        private ucArchives ucArchives1;
    }
}
