/*
 * Shows a run's number, its remaining time and up to four sample-name boxes. Updates go through
 * InvokeAction, so device-thread callers block until the UI thread has applied them.
 * set_sample_names fills the boxes and unlocks them while the run lasts, get_sample_names copies
 * what was typed back into the chip params, and disable_sample_names locks them.
 * set_position_invoke hides the screen in its initial position and raises it otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// Running assay screen of the older device class: run number, remaining time and one sample
    /// name per chip. Every member may be called from the device thread.
    /// </summary>
    public class ucRunningAssay3 : UserControl
    {
        /// <summary>
        /// Caps every per-chip loop, so an n_chips above four still touches only four boxes.
        /// </summary>
        private const int chipCount = 4;
        private readonly Label runNumberLabel = new Label();
        private readonly Label remainingTimeLabel = new Label();
        private readonly TextBox[] sampleNameBoxes = new TextBox[chipCount];

        public ucRunningAssay3()
        {
            Label[] labels = { runNumberLabel, remainingTimeLabel };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Location = new Point(10, 10 + i * 30);
                labels[i].Size = new Size(580, 25);
                Controls.Add(labels[i]);
            }
            for (int i = 0; i < chipCount; i++)
            {
                sampleNameBoxes[i] = new TextBox() { Location = new Point(320, 170 + i * 35), Size = new Size(270, 25), MaxLength = 50 };
                Controls.Add(sampleNameBoxes[i]);
            }
            Size = new Size(610, 370);
        }

        /// <summary>
        /// WinForms controls may only be touched on the thread that created them. Invoke runs the
        /// action there and waits for it to finish, so get_sample_names returns with chip_tab
        /// already filled.
        /// </summary>
        private void InvokeAction(Action a)
        {
            if (InvokeRequired)
                Invoke(a);
            else
                a();
        }

        public void clear_remaining_time_end()
        {
            // The idle text replaces the remaining-time line once nothing is counting down.
            InvokeAction(() => remainingTimeLabel.Text = LanguageResource.GetString("status_idle"));
        }

        public void disable_sample_names(int n_chips)
        {
            // An n_chips of zero or less disables no box; the boxes stay locked until
            // set_sample_names re-enables them.
            InvokeAction(() => { for (int i = 0; i < n_chips && i < chipCount; i++) sampleNameBoxes[i].Enabled = false; });
        }

        public void get_sample_names(int n_chips, chip_params[] chip_tab)
        {
            // The text is copied untrimmed. chip_tab needs at least min(n_chips, 4) entries or the
            // loop throws.
            InvokeAction(() => { for (int i = 0; i < n_chips && i < chipCount; i++) chip_tab[i].sample_name = sampleNameBoxes[i].Text; });
        }

        public void set_position_invoke(bool initial, assay_params asp)
        {
            InvokeAction(() =>
            {
                // With initial true the screen is hidden; otherwise it is shown and put above its
                // siblings.
                Visible = !initial;
                if (!initial)
                    BringToFront();
            });
        }

        public void set_remaining_time(double estimate_s, double remaining_s)
        {
            // The casts truncate. For example, remaining_s 125.7 and estimate_s 600.0 give "2 min
            // 5 s / 10 min", and the estimate shows whole minutes only.
            InvokeAction(() => remainingTimeLabel.Text = ((int)remaining_s / 60).ToString() + " min " + ((int)remaining_s % 60).ToString() + " s / " + ((int)estimate_s / 60).ToString() + " min");
        }

        public void set_run_number(string run_number)
        {
            InvokeAction(() => runNumberLabel.Text = run_number);
        }

        public void set_sample_names(int n_chips, chip_params[] chip_tab, assay_params asp1, bool run_ended)
        {
            InvokeAction(() =>
            {
                for (int i = 0; i < n_chips && i < chipCount; i++)
                {
                    // Positions from n_chips upward keep their earlier text and enabled state.
                    sampleNameBoxes[i].Text = chip_tab[i].sample_name;
                    sampleNameBoxes[i].Enabled = !run_ended;
                }
            });
        }

        /// <summary>
        /// This screen has no interrupt button; break_run stops the run.
        /// </summary>
        public void update_interrupt_button(DeviceAssayStatus run_status)
        {
        }
    }
}
