/*
 * Shows a fixed "Wait - processing..." message centred in a large label on a teal background, with
 * no behaviour beyond its designer layout.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace measure
{
    public class uc_wait : UserControl
    {
        private IContainer components;

        private Label label1;

        public uc_wait()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Font = new Font("Arial", 21.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.FromArgb(0, 64, 64);
            label1.Location = new Point(240, 148);
            label1.Name = "label1";
            label1.Size = new Size(396, 197);
            label1.TabIndex = 0;
            label1.Text = "Wait - processing...";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // uc_wait
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(140, 192, 192);
            BackgroundImageLayout = ImageLayout.Stretch;
            Controls.Add(label1);
            Name = "uc_wait";
            Size = new Size(891, 530);
            ResumeLayout(false);
        }
    }
}
