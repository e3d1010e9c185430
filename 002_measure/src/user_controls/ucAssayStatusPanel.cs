/*
 * StartAssay keeps the device, writes the run number and assay code, shows the elapsed time at
 * once and starts a one-second timer. Each tick recomputes the elapsed time from dev.run_started.
 * FinishAssay only stops the timer, so the last time shown stays on screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using measure.Localisation;

namespace measure.user_controls
{
    /// <summary>
    /// Shows the running assay of a device: its run number, start time and the time elapsed,
    /// updated once a second until FinishAssay.
    /// </summary>
    public class ucAssayStatusPanel : UserControl
    {
        private readonly Label runLabel = new Label();
        private readonly Label timeLabel = new Label();
        /// <summary>
        /// This is the WinForms timer, so ticks arrive on the UI thread and may set the label
        /// directly.
        /// </summary>
        private readonly Timer timer = new Timer();
        private Device2 dev;

        public ucAssayStatusPanel()
        {
            runLabel.Location = new Point(10, 10);
            runLabel.Size = new Size(350, 45);
            runLabel.Font = new Font("Arial", 11.25F, FontStyle.Bold);
            timeLabel.Location = new Point(10, 60);
            timeLabel.Size = new Size(350, 45);
            timeLabel.Font = new Font("Arial", 11.25F);
            Controls.Add(runLabel);
            Controls.Add(timeLabel);
            Size = new Size(371, 119);

            timer.Interval = 1000;
            timer.Tick += (s, e) => ShowElapsed();
        }

        public void StartAssay(Device2 dev)
        {
            this.dev = dev;
            runLabel.Text = LanguageResource.GetString("graph_run_number") + " " + dev.run_number + "\r\n" +
                LanguageResource.GetString("assay_code") + " " + dev.runningAssayId;
            // dev must be set before this call, and calling it before Start shows the time
            // immediately rather than a second later.
            ShowElapsed();
            timer.Start();
        }

        public void FinishAssay()
        {
            timer.Stop();
        }

        private void ShowElapsed()
        {
            TimeSpan elapsed = DateTime.Now - dev.run_started;
            // For example, a run started at 10:00:00 and read at 10:12:07 shows "10:00:00", then
            // "12 min 7 s". Minutes come from TotalMinutes, so they are not capped at 59.
            timeLabel.Text = dev.run_started.ToString("HH:mm:ss") + "\r\n" + ((int)elapsed.TotalMinutes).ToString() + " min " + elapsed.Seconds.ToString() + " s";
        }
    }
}
