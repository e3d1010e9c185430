using System.Drawing;
using System.Windows.Forms;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// "Closing" notice the main form puts over itself while its shutdown thread stops the
    /// instruments; it has no logic of its own.
    /// </summary>
    public class uc_exit : UserControl
    {
        private Label label1;

        public uc_exit()
        {
            InitializeComponent();
            label1.Text = LanguageResource.GetString("exiting");
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Dock = DockStyle.Fill;
            label1.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Name = "label1";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // uc_exit
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(140, 192, 192);
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(label1);
            Name = "uc_exit";
            Size = new Size(360, 100);
            ResumeLayout(false);
        }
    }
}
