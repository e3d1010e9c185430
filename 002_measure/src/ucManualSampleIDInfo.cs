using System;
using System.Drawing;
using System.Windows.Forms;

namespace measure
{
    /// <summary>
    /// Manual sample info screen of the older device class: per chip position the lot number and the
    /// sample name, filled from the barcodes and read back into the chip params.
    /// </summary>
    public class ucManualSampleIDInfo : UserControl
    {
        private const int chipCount = 4;
        private readonly TextBox[] lotBoxes = new TextBox[chipCount];
        private readonly TextBox[] sampleNameBoxes = new TextBox[chipCount];
        private readonly user_controls.ucOkCancel ucOkCancel1 = new user_controls.ucOkCancel();

        public ucManualSampleIDInfo()
        {
            for (int i = 0; i < chipCount; i++)
            {
                Controls.Add(new Label() { Text = (i + 1).ToString() + ".", Location = new Point(10, 15 + i * 40), Size = new Size(30, 25) });
                lotBoxes[i] = new TextBox() { Location = new Point(45, 12 + i * 40), Size = new Size(90, 25), MaxLength = 5 };
                sampleNameBoxes[i] = new TextBox() { Location = new Point(145, 12 + i * 40), Size = new Size(300, 25), MaxLength = 50 };
                Controls.Add(lotBoxes[i]);
                Controls.Add(sampleNameBoxes[i]);
            }
            ucOkCancel1.Location = new Point(250, 180);
            Controls.Add(ucOkCancel1);
            Size = new Size(560, 230);
        }

        private void InvokeAction(Action a)
        {
            if (InvokeRequired)
                Invoke(a);
            else
                a();
        }

        public void show_cancel_button(bool show)
        {
            InvokeAction(() =>
            {
                ucOkCancel1.buttonCancel.Visible = show;
                Show();
                BringToFront();
            });
        }

        /// <summary>
        /// True when an existing chip has no lot number typed.
        /// </summary>
        public bool empty_lot_ids(chip_params[] chip_tab)
        {
            bool empty = false;
            InvokeAction(() =>
            {
                for (int i = 0; i < chipCount && i < chip_tab.Length; i++)
                    empty |= chip_tab[i].exists && lotBoxes[i].Text.Trim() == "";
            });
            return empty;
        }

        /// <summary>
        /// Only the first n_chips positions can be edited.
        /// </summary>
        public void set_chip_count(int n_chips, chip_barcodes chip_bcs)
        {
            InvokeAction(() =>
            {
                for (int i = 0; i < chipCount; i++)
                    lotBoxes[i].Enabled = sampleNameBoxes[i].Enabled = i < n_chips && chip_bcs.bc_tab[i].exists;
            });
        }

        public void clear_sample_names()
        {
            InvokeAction(() => Array.ForEach(sampleNameBoxes, b => b.Text = ""));
        }

        /// <summary>
        /// A lot read from a barcode is shown and locked; a missing one is left to be typed.
        /// </summary>
        public void set_chip_info(int n_chips, chip_barcodes chip_bcs)
        {
            InvokeAction(() =>
            {
                for (int i = 0; i < n_chips && i < chipCount; i++)
                {
                    lotBoxes[i].Text = chip_bcs.bc_tab[i].lot_number;
                    lotBoxes[i].ReadOnly = chip_bcs.bc_tab[i].defined;
                }
            });
        }

        /// <summary>
        /// This screen has no QC marks to set.
        /// </summary>
        public void set_qc()
        {
        }

        public void get_chip_info(int n_chips, chip_params[] chip_tab, chip_barcodes chip_bcs)
        {
            InvokeAction(() =>
            {
                for (int i = 0; i < n_chips && i < chipCount; i++)
                {
                    chip_bcs.bc_tab[i].lot_number = chip_tab[i].lot_id = lotBoxes[i].Text.Trim();
                    chip_tab[i].sample_name = sampleNameBoxes[i].Text;
                    chip_tab[i].manual_sample_info = true;
                }
            });
        }
    }
}
