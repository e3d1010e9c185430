using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// Running assay screen of the older device class: run number and status, remaining time, one
    /// line per chip with its sample name and result, and the interrupt button. Every member may be
    /// called from the device thread.
    /// </summary>
    public class ucRunningAssay3 : UserControl, IucRunningAssay
    {
        private const int chipCount = 4;
        private readonly Label runNumberLabel = new Label();
        private readonly Label runStatusLabel = new Label();
        private readonly Label remainingTimeLabel = new Label();
        private readonly Label resultLabel = new Label();
        private readonly Label lisLabel = new Label();
        private readonly TextBox[] sampleNameBoxes = new TextBox[chipCount];
        private readonly Label[] chipLabels = new Label[chipCount];
        private readonly Button interruptButton = new Button();

        public ucRunningAssay3()
        {
            Label[] labels = { runNumberLabel, runStatusLabel, remainingTimeLabel, resultLabel, lisLabel };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Location = new Point(10, 10 + i * 30);
                labels[i].Size = new Size(580, 25);
                Controls.Add(labels[i]);
            }
            for (int i = 0; i < chipCount; i++)
            {
                chipLabels[i] = new Label() { Location = new Point(10, 170 + i * 35), Size = new Size(300, 25) };
                sampleNameBoxes[i] = new TextBox() { Location = new Point(320, 170 + i * 35), Size = new Size(270, 25), MaxLength = 50 };
                Controls.Add(chipLabels[i]);
                Controls.Add(sampleNameBoxes[i]);
            }
            interruptButton.Location = new Point(10, 320);
            interruptButton.Size = new Size(180, 33);
            Controls.Add(interruptButton);
            Size = new Size(610, 370);
        }

        private void InvokeAction(Action a)
        {
            if (InvokeRequired)
                Invoke(a);
            else
                a();
        }

        public void clear_remaining_time()
        {
            InvokeAction(() => remainingTimeLabel.Text = "");
        }

        public void clear_remaining_time_end()
        {
            InvokeAction(() => remainingTimeLabel.Text = LanguageResource.GetString("status_idle"));
        }

        public void clear_results()
        {
            InvokeAction(() =>
            {
                resultLabel.Text = "";
                Array.ForEach(chipLabels, l => l.Text = "");
            });
        }

        public void disable_lacked_barcodes(int n_chips, chip_params[] chip_tab)
        {
            InvokeAction(() =>
            {
                for (int i = 0; i < n_chips && i < chipCount; i++)
                    sampleNameBoxes[i].Enabled = !chip_tab[i].missing_barcode;
            });
        }

        public void disable_sample_names(int n_chips)
        {
            InvokeAction(() => { for (int i = 0; i < n_chips && i < chipCount; i++) sampleNameBoxes[i].Enabled = false; });
        }

        public void enable_sample_names(int n_chips)
        {
            InvokeAction(() => { for (int i = 0; i < n_chips && i < chipCount; i++) sampleNameBoxes[i].Enabled = true; });
        }

        public void get_sample_names(int n_chips, chip_params[] chip_tab)
        {
            InvokeAction(() => { for (int i = 0; i < n_chips && i < chipCount; i++) chip_tab[i].sample_name = sampleNameBoxes[i].Text; });
        }

        public void HandleLisAfterSuccessfulRun()
        {
            InvokeAction(() => lisLabel.Text = "");
        }

        public void hide_unused_chips(int n_chips, chip_params[] chip_tab)
        {
            InvokeAction(() =>
            {
                for (int i = 0; i < n_chips && i < chipCount; i++)
                    sampleNameBoxes[i].Visible = chipLabels[i].Visible = chip_tab[i].exists;
            });
        }

        public void select_close_button()
        {
            InvokeAction(() => interruptButton.Select());
        }

        public void set_position_invoke(bool initial, assay_params asp)
        {
            InvokeAction(() =>
            {
                Visible = !initial;
                if (!initial)
                    BringToFront();
            });
        }

        public void set_remaining_time(double estimate_s, double remaining_s)
        {
            InvokeAction(() => remainingTimeLabel.Text = ((int)remaining_s / 60).ToString() + " min " + ((int)remaining_s % 60).ToString() + " s / " + ((int)estimate_s / 60).ToString() + " min");
        }

        public void set_result(string result, bool failed_result)
        {
            InvokeAction(() =>
            {
                resultLabel.Text = result;
                resultLabel.ForeColor = failed_result ? Color.Red : Color.Black;
            });
        }

        public void set_run_number(string run_number)
        {
            InvokeAction(() => runNumberLabel.Text = run_number);
        }

        public void set_run_status(string status)
        {
            InvokeAction(() => runStatusLabel.Text = status);
        }

        public void set_sample_names(int n_chips, chip_params[] chip_tab, assay_params asp1, bool run_ended)
        {
            InvokeAction(() =>
            {
                for (int i = 0; i < n_chips && i < chipCount; i++)
                {
                    sampleNameBoxes[i].Text = chip_tab[i].sample_name;
                    sampleNameBoxes[i].Enabled = !run_ended;
                }
            });
        }

        public void ShowLisInfoText(string text, bool withRetryButton)
        {
            InvokeAction(() => lisLabel.Text = text);
        }

        public void show_analytes(int n_chips, chip_params[] chip_tab)
        {
            InvokeAction(() =>
            {
                for (int i = 0; i < n_chips && i < chipCount; i++)
                    chipLabels[i].Text = (i + 1).ToString() + ". " + chip_tab[i].analyte_type1;
            });
        }

        public void show_results(assay_params asp, List<conclusions.pos_item> positivity_list)
        {
            InvokeAction(() =>
            {
                for (int i = 0; i < positivity_list.Count && i < chipCount; i++)
                    chipLabels[i].Text = (i + 1).ToString() + ". " + asp.chip_tab[i].analyte_type1 + ": " + positivity_list[i].conclusion.ToString();
            });
        }

        public void update_interrupt_button(DeviceAssayStatus run_status)
        {
            InvokeAction(() =>
            {
                interruptButton.Text = LanguageResource.GetString(run_status == DeviceAssayStatus.running ? "cancel" : "close");
                interruptButton.Enabled = run_status != DeviceAssayStatus.stopping;
            });
        }
    }
}
