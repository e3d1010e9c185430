using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using measure.Database;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// Manual sample info of a run: one ucMSIChipPanel per chip position. It either asks for the
    /// lot numbers the barcodes lacked (TypeMissingLotCodes) or takes sample names and QC marks of
    /// the running assay's chips (TypeSampleInfo), which SaveSampleInfoButtonClicked stores on the
    /// run's chip data.
    /// </summary>
    public class ucMSIPanel : UserControl
    {
        private const int chipCount = 4;
        private readonly ucMSIChipPanel[] chipPanels = new ucMSIChipPanel[chipCount];
        private readonly Label titleLabel = new Label();
        private readonly user_controls.ucOkCancel ucOkCancel1 = new user_controls.ucOkCancel();
        private Device2 dev;
        private Action<bool> lotCodesTyped;
        private string sampleInfoRunNumber;

        public ucMSIPanel()
        {
            SuspendLayout();
            titleLabel.Location = new Point(15, 8);
            titleLabel.Size = new Size(580, 25);
            titleLabel.Font = new Font("Arial", 11.25F, FontStyle.Bold);
            Controls.Add(titleLabel);
            for (int i = 0; i < chipCount; i++)
            {
                chipPanels[i] = new ucMSIChipPanel();
                chipPanels[i].Location = new Point(15, 38 + i * 122);
                chipPanels[i].chipIndexLabel.Text = (i + 1).ToString() + ".";
                chipPanels[i].SetEditMode(ucMSIChipPanel.EditMode.Hidden);
                Controls.Add(chipPanels[i]);
            }
            ucOkCancel1.Location = new Point(310, 570);
            ucOkCancel1.okClicked += () => OkCancelClicked(true);
            ucOkCancel1.cancelClicked += () => OkCancelClicked(false);
            Controls.Add(ucOkCancel1);
            Size = new Size(610, 614);
            ResumeLayout(false);
        }

        public void SetDevice(Device2 dev)
        {
            this.dev = dev;
        }

        /// <summary>
        /// Shows the barcodes' lots; positions whose lot is empty take a typed lot number, which is
        /// written to their barcode once the lot is found in the database. isOk gets true for OK
        /// and false for Cancel.
        /// </summary>
        public void TypeMissingLotCodes(chip_barcode[] chipBarcodes, Action<bool> isOk)
        {
            InvokeAction(() =>
            {
                lotCodesTyped = isOk;
                titleLabel.Text = LanguageResource.GetString("please_enter_missing_lot_numbers");
                ucOkCancel1.buttonOk.Text = LanguageResource.GetString("ok");
                ucOkCancel1.buttonCancel.Visible = true;
                for (int i = 0; i < chipCount; i++)
                    chipPanels[i].SetChipBarcode(chipBarcodes[i]);
                Show();
                BringToFront();
            });
        }

        /// <summary>
        /// Takes the sample names and QC marks of the run's chips into their chip_params; they are
        /// stored by SaveSampleInfoButtonClicked.
        /// </summary>
        public void TypeSampleInfo(chip_params[] chipTab)
        {
            InvokeAction(() =>
            {
                lotCodesTyped = null;
                sampleInfoRunNumber = dev.run_number;
                titleLabel.Text = LanguageResource.GetString("graph_run_number") + " " + dev.run_number;
                ucOkCancel1.buttonOk.Text = LanguageResource.GetString("save");
                ucOkCancel1.buttonCancel.Visible = false;
                for (int i = 0; i < chipCount; i++)
                    chipPanels[i].SetChipParams(chipTab[i]);
            });
        }

        /// <summary>
        /// Stores the sample info typed for the device's current run on its chip data rows. Panels
        /// filled for another run store nothing.
        /// </summary>
        public void SaveSampleInfoButtonClicked()
        {
            if (dev == null || sampleInfoRunNumber == null || sampleInfoRunNumber != dev.run_number)
                return;
            var context = new DatabaseContext(DatabaseConfig.db_connection_string);
            var assayRun = context.Assay_runs.FirstOrDefault(a => a.Run_number == sampleInfoRunNumber);
            if (assayRun == null)
                return;
            foreach (ucMSIChipPanel panel in chipPanels)
            {
                chip_params cp = panel.ChipParams;
                if (cp == null)
                    continue;
                Chip_data d = assayRun.Chip_datas.FirstOrDefault(c => c.Chip_position == cp.chip_position);
                if (d != null)
                    cp.ExportSampleInfo(d);
            }
            context.SubmitChanges();
            dev.RunLog("Sample info saved.");
        }

        private void OkCancelClicked(bool ok)
        {
            if (lotCodesTyped != null)
                lotCodesTyped(ok);
            else if (ok)
                SaveSampleInfoButtonClicked();
        }

        private void InvokeAction(Action a)
        {
            if (InvokeRequired)
                Invoke(a);
            else
                a();
        }
    }
}
