using System;
using System.Drawing;
using System.Windows.Forms;
using measure.Localisation;

namespace measure.forms
{
    /// <summary>
    /// Start-up screen, run on its own thread while Program.StartAll builds the main window. It
    /// closes itself when Program.AllLoaded is raised.
    /// </summary>
    public class Splash : Form
    {
        private Label lbName;
        private Label lbLoading;
        private static volatile bool allLoaded = false;
        private static Splash current;

        /// <summary>
        /// StartAll raises AllLoaded without a null check, so the handler is attached as soon as
        /// the splash thread first touches this class, before the window (slow to make) exists. It
        /// stays attached, because StartAll raises the event a second time when start-up fails.
        /// </summary>
        static Splash()
        {
            Program.AllLoaded += Program_AllLoaded;
        }

        public Splash()
        {
            InitializeComponent();
            lbName.Text = LanguageResource.GetString("application_name") + " " + Application.ProductVersion;
            lbLoading.Text = LanguageResource.GetString("loading");
            current = this;
        }

        /// <summary>
        /// Raised on the start-up thread; the close is passed to the splash thread. Before the
        /// window exists, OnShown closes it instead; after it has closed there is nothing to do.
        /// </summary>
        private static void Program_AllLoaded()
        {
            allLoaded = true;
            Splash splash = current;
            try
            {
                if (splash != null && splash.IsHandleCreated)
                    splash.BeginInvoke(new Action(splash.Close));
            }
            catch (InvalidOperationException)
            {
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (allLoaded)
                Close();
        }

        private void InitializeComponent()
        {
            lbName = new Label();
            lbLoading = new Label();
            SuspendLayout();
            // 
            // lbName
            // 
            lbName.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbName.ForeColor = Color.White;
            lbName.Location = new Point(0, 50);
            lbName.Name = "lbName";
            lbName.Size = new Size(420, 40);
            lbName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbLoading
            // 
            lbLoading.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbLoading.ForeColor = Color.White;
            lbLoading.Location = new Point(0, 110);
            lbLoading.Name = "lbLoading";
            lbLoading.Size = new Size(420, 25);
            lbLoading.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Splash
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(0, 64, 64);
            ClientSize = new Size(420, 200);
            Controls.Add(lbName);
            Controls.Add(lbLoading);
            FormBorderStyle = FormBorderStyle.None;
            Name = "Splash";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
