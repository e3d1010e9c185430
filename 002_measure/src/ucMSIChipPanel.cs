/*
 * A Windows Forms panel for one chip slot that shows the chip's index, lot, sample name and
 * analytes, and lets the user mark a single analyte as a positive or negative QC. SetChipBarcode
 * feeds the lot stage, where typing a five-digit lot looks up analytes in the database and writes
 * the lot into the shared chip_barcode. SetChipParams feeds the sample stage, where the sample
 * name and per-analyte QC choices go into the shared chip_params. Ticking an analyte box swaps the
 * boxes for a QC dropdown, and the choice is stored as that analyte's user sample type and echoed
 * as a text suffix. Code-driven control changes are wrapped in eventsDisabled so the handlers
 * react only to user input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using measure.conclusions;

namespace measure
{
    public class ucMSIChipPanel : UserControl
    {
        public static readonly string undefinedAnalyte = "";
        /// <summary>
        /// The checkboxes of qcPanel, sorted by name. Position i stands for analyte label i + 1 in
        /// chip_params, and a box with empty Text means no analyte.
        /// </summary>
        private readonly List<CheckBox> checkBoxList = new List<CheckBox>();
        private readonly List<e_user_sample_type> sampleTypes = new List<e_user_sample_type>();

        /// <summary>
        /// Rows are indexed by the dropdown's SelectedIndex. Column 0 is the user sample type
        /// written to chip_params, and column 1 is the text shown in the dropdown and as the
        /// checkbox suffix. Row 0 resets an analyte to unknown.
        /// </summary>
        private static readonly object[][] qcStringList =
        {
            new object[] {e_user_sample_type.unknown_qualitative, ""},
            new object[] {e_user_sample_type.positive_ctrl, "QC+"},
            new object[] {e_user_sample_type.negative_ctrl, "QC-"}
        };

        /// <summary>
        /// The box whose QC status the dropdown is editing. CheckboxClicked sets it, so
        /// SelectedIndexChanged expects a box to have been clicked first.
        /// </summary>
        private CheckBox currentCheckBox;
        private chip_params chipParams;
        private chip_barcode chipBarcode;
        /// <summary>
        /// The dropdown index last applied, used to skip a repeated choice. ResetDropDown puts it
        /// back to 0 each time the dropdown opens.
        /// </summary>
        private int lastSelectedIndex = -1;

        private IContainer components;
        private Label qcAnalyteNameLabel;
        private ComboBox qcSelectBox;
        private TextBox lotNumberTextBox;
        private Label analytesNameLabel;
        private Label daysSinceQCLabel;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private Label selectInCaseLabel;
        private PictureBox picChip1;
        private Panel qcPanel;
        public Label chipIndexLabel;
        public TextBox sampleNameTextBox;

        public chip_params ChipParams
        {
            get { return chipParams; }
        }

        public ucMSIChipPanel()
        {
            InitializeComponent();
            sampleNameTextBox.TextChanged += SampleNameChanged;
            lotNumberTextBox.TextChanged += LotNumberChanged;
            // Sorting by Name lines checkBox1 to checkBox4 up with label indices 1 to 4, whatever
            // order the designer added them to qcPanel in.
            checkBoxList = qcPanel.Controls.OfType<CheckBox>().ToList();
            checkBoxList.Sort((c1, c2) => c1.Name.CompareTo(c2.Name));
            checkBoxList.ForEach(c => c.Click += CheckboxClicked);

            // The designer items are replaced. Indices 0 to 2 must match the rows of qcStringList,
            // because SetQCStatus uses SelectedIndex as the row.
            qcSelectBox.Items.Clear();
            qcSelectBox.Items.Add(Localisation.LanguageResource.GetString("select"));
            qcSelectBox.Items.Add(qcStringList[1][1]);
            qcSelectBox.Items.Add(qcStringList[2][1]);
            qcSelectBox.SelectedIndex = 0;
            // Subscribing after SelectedIndex = 0 keeps the initial selection from reaching the
            // handler.
            qcSelectBox.SelectedValueChanged += SelectedIndexChanged;
        }

        public void ClearData()
        {
            chipParams = null;
            chipBarcode = null;
        }

        //events

        public enum EditMode
        {
            Lot,
            Sample,
            Locked,
            Hidden
        }

        /// <summary>
        /// Set while code changes controls, so the handlers return at once. Methods that set it
        /// clear it at their end rather than restoring the earlier value, so a caller that needs it
        /// to stay set must set it again, as SetChipParams does after SetEditMode.
        /// </summary>
        private bool eventsDisabled;

        /// <summary>
        /// The database lookup runs only for five characters parsing to 1..99999, e.g. "01234"
        /// (1234). "00000" and "-1234" parse but fall outside the range, so they clear the analyte
        /// label and the barcode's lot. chipBarcode must be set, which SetChipBarcode does before
        /// filling the text.
        /// </summary>
        private void LotNumberChanged(object sender, EventArgs e)
        {
            if (eventsDisabled)
            {
                return;
            }

            // Check if the input lot_number becomes a valid 5 digit lot number,
            // and automatically try to look up the analyte names from the database.
            if (lotNumberTextBox.Text.Length == 5 &&
                int.TryParse(lotNumberTextBox.Text, out var parseResult) &&
                parseResult > 0 && parseResult < 100000)
            {
                LoadAnalyteNames(true);
            }
            else
            {
                analytesNameLabel.Text = undefinedAnalyte;
                chipBarcode.lot_number = "";
            }
        }

        /// <summary>
        /// Each edit is copied into chipParams, so SetChipParams must have run before the user can
        /// type.
        /// </summary>
        private void SampleNameChanged(object sender, EventArgs e)
        {
            if (eventsDisabled)
            {
                return;
            }

            if (sampleNameTextBox.Text.Length == 50) //if it was max length, give a warning
            {
                // BeginInvoke defers the message box until this handler returns, so the write
                // below happens first. The warning appears whenever the text reaches exactly 50
                // characters, the box's MaxLength.
                this.BeginInvoke(new Action(() => MessageBox.Show(
                    Localisation.LanguageResource.GetString("error_max_sample_length"),
                    Localisation.LanguageResource.GetString("warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation)));
            }

            chipParams.sample_name = sampleNameTextBox.Text;
        }

        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsDisabled)
            {
                return;
            }

            if (qcSelectBox.SelectedIndex == 0) //none selected
            {
                ShowDropDown(false);
                lastSelectedIndex = 0;
                // Setting Checked in code raises no Click, so CheckboxClicked does not run and no
                // label parameter is written; the box is only unticked.
                currentCheckBox.Checked = false;
                return;
            }

            // Choosing the entry already applied only closes the dropdown, without rewriting the
            // status.
            if (qcSelectBox.SelectedIndex == lastSelectedIndex)
            {
                ShowDropDown(false);
                return;
            }

            //assign QC status according to the selected value
            SetQCStatus(currentCheckBox, qcSelectBox.SelectedIndex);
            lastSelectedIndex = qcSelectBox.SelectedIndex;
            // A triplex chip keeps a QC status on one analyte at a time. The first other labelled
            // box, if ticked, is unticked and passed to CheckboxClicked, which resets it to
            // unknown. For example, choosing QC+ for analyte 1 while analyte 2 is ticked resets
            // label 2. That call also moves currentCheckBox to the other box.
            if (chipParams.ma_interpretation == assay.e_multiplex_assay_interpretation.triplex)
            {
                var c = checkBoxList.Find(cb => cb != currentCheckBox && cb.Text != "");
                if (c.Checked)
                {
                    c.Checked = false;
                    CheckboxClicked(c, EventArgs.Empty);
                }
            }

            ShowDropDown(false);
        }

        /// <summary>
        /// On a user click Checked has already toggled when Click fires. Ticking opens the dropdown
        /// for this analyte, and unticking resets its status to unknown at once.
        /// </summary>
        private void CheckboxClicked(object sender, EventArgs e)
        {
            if (eventsDisabled)
            {
                return;
            }

            currentCheckBox = (CheckBox) sender;
            if (currentCheckBox.Checked) //show dropdown
            {
                qcAnalyteNameLabel.Text = currentCheckBox.Text;
                ShowDropDown(true);
            }
            else //need to turn off the checkbox manually
            {
                //set qc status to unknown
                SetQCStatus(currentCheckBox, 0);
            }
        }

        /// <summary>
        /// Rebuilds each labelled box's text from chip_params. Any suffix after the last colon is
        /// cut, then label i + 1 adds ": QC-" or ": QC+", and unknown adds nothing. For example
        /// "CRP: QC+" becomes "CRP: QC-" after a switch to negative.
        /// </summary>
        private void UpdateQCtexts()
        {
            for (var i = 0; i < checkBoxList.Count; i++)
            {
                var cb = checkBoxList[i];
                if (cb.Text == "")
                {
                    continue;
                }

                //Start off by stripping all suffixes:
                cb.Text = cb.Text.Contains(":") ? cb.Text.Substring(0, cb.Text.LastIndexOf(':')) : cb.Text;

                var ust = (e_user_sample_type) chipParams.GetLabelParameter(i + 1,
                    chip_params.LabelParamType.UserSampleType);

                switch (ust)
                {
                    case e_user_sample_type.negative_ctrl:
                    {
                        cb.Text += ": " + qcStringList[2][1];
                        break;
                    }
                    case e_user_sample_type.positive_ctrl:
                    {
                        cb.Text += ": " + qcStringList[1][1];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the sample type from qcStringList row selectionIndex to the label at list
        /// position + 1, then refreshes every suffix. For example, checkBox2 with selection 2
        /// stores negative_ctrl on label 2.
        /// </summary>
        private void SetQCStatus(CheckBox checkBox, int selectionIndex)
        {
            //still ok to write this into chip_conf
            chipParams.SetLabelParameter(
                checkBoxList.IndexOf(checkBox) + 1,
                chip_params.LabelParamType.UserSampleType,
                qcStringList[selectionIndex][0]);

            UpdateQCtexts();
            LogQCs();
        }

        public void LogQCs()
        {
            chipParams.GetLabelParamList(chip_params.LabelParamType.UserSampleType).ForEach(o => { });
        }

        /// <summary>
        /// Opens a new database context and finds the lot whose Lot_id equals the text box content,
        /// then puts its analyte names in the label one per line. With updateBarcode, the barcode's
        /// lot becomes the found id, or empty when none is found. An exception only clears the
        /// label and leaves the barcode as it was.
        /// </summary>
        private void LoadAnalyteNames(bool updateBarcode)
        {
            try
            {
                var dbContext = new Database.DatabaseContext(DatabaseConfig.db_connection_string);
                var lot = dbContext.Lots.FirstOrDefault(l => l.Lot_id == lotNumberTextBox.Text);

                if (lot == null)
                {
                    analytesNameLabel.Text = undefinedAnalyte;
                    if (updateBarcode)
                    {
                        chipBarcode.lot_number = "";
                    }
                }
                else
                {
                    analytesNameLabel.Text = string.Join("\r\n", Database.DatabaseUtils.GetAnalyteNames(lot));
                    if (updateBarcode)
                    {
                        chipBarcode.lot_number = lot.Lot_id;
                    }
                }
            }
            catch (Exception)
            {
                analytesNameLabel.Text = undefinedAnalyte;
            }
        }

        private void ParseAnalyteNames(chip_params c)
        {
            analytesNameLabel.Text = string.Join("\r\n", Database.DatabaseUtils.GetAnalyteNames(c));
        }

        /// <summary>
        /// Lot entry switches off the sample name and hides the QC panel; leaving it does the
        /// reverse.
        /// </summary>
        public void EnableLotEnterMode(bool enable)
        {
            sampleNameTextBox.Enabled = !enable;
            qcPanel.Visible = !enable;
        }

        private void EnableLotEdit(bool enable)
        {
            lotNumberTextBox.Enabled = enable;
            // When locked, the box takes the control's own background colour and loses its border,
            // so it reads as plain text.
            lotNumberTextBox.BackColor = enable ? Color.White : Color.FromArgb(140, 192, 192);
            lotNumberTextBox.BorderStyle = enable ? BorderStyle.FixedSingle : BorderStyle.None;
        }

        //We need to hide chip checkboxes and show these instead of them in case "DO QC" is clicked
        private void ShowDropDown(bool doShow)
        {
            if (doShow)
            {
                // Each opening starts at the first entry. The reset is muted because index 0 would
                // otherwise untick the box just ticked.
                ResetDropDown();
            }
            // Only boxes with an analyte name come back when the dropdown closes.
            checkBoxList.ForEach(c => c.Visible = !doShow && c.Text != "");
            qcSelectBox.Visible = doShow;
            qcAnalyteNameLabel.Visible = doShow;
        }

        private void ResetDropDown()
        {
            eventsDisabled = true;
            qcSelectBox.SelectedIndex = 0;
            lastSelectedIndex = 0;
            eventsDisabled = false;
        }

        private void HideAllQCControls()
        {
            checkBoxList.ForEach(c => c.Visible = false);
            qcSelectBox.Visible = false;
            qcAnalyteNameLabel.Visible = false;
        }

        /// <summary>
        /// Sets visibility and enabling of the lot box, sample box and QC panel for one stage.
        /// Locked only disables and leaves visibility as it was, and Sample shows the lot
        /// read-only. Events are re-enabled at the end whatever the caller's state.
        /// </summary>
        public void SetEditMode(EditMode editMode)
        {
            eventsDisabled = true;

            switch (editMode)
            {
                case EditMode.Lot:
                {
                    lotNumberTextBox.Visible = lotNumberTextBox.Enabled = true;
                    sampleNameTextBox.Visible = false;
                    qcPanel.Visible = false;
                    break;
                }
                case EditMode.Sample:
                {
                    sampleNameTextBox.Visible = sampleNameTextBox.Enabled = true;
                    ShowDropDown(false);
                    qcPanel.Visible = qcPanel.Enabled = true;
                    lotNumberTextBox.Visible = true;
                    lotNumberTextBox.Enabled = false;
                    break;
                }
                case EditMode.Locked:
                {
                    sampleNameTextBox.Enabled = false;
                    qcPanel.Enabled = false;
                    lotNumberTextBox.Enabled = false;
                    break;
                }
                case EditMode.Hidden:
                {
                    sampleNameTextBox.Visible = false;
                    qcPanel.Visible = false;
                    lotNumberTextBox.Visible = false;
                    break;
                }
            }

            eventsDisabled = false;
        }

        private void ClearAllEditControls()
        {
            // Muted because clearing the text boxes would otherwise run LotNumberChanged and
            // SampleNameChanged, which write into chipBarcode and chipParams.
            eventsDisabled = true;

            analytesNameLabel.Text = "";
            lotNumberTextBox.Text = "";
            sampleNameTextBox.Text = "";
            daysSinceQCLabel.Text = "";
            qcAnalyteNameLabel.Text = "";
            checkBoxList.ForEach(c => c.Text = "");

            ClearData();

            eventsDisabled = false;
        }

        /// <summary>
        /// The unknown (sample) type enters lot mode. A barcode that already holds a lot loads its
        /// analytes and locks the field, while an empty lot is left open for typing. Other sample
        /// types hide every edit field.
        /// </summary>
        public void SetChipBarcode(chip_barcode chipBarcode)
        {
            ClearAllEditControls();
            this.chipBarcode = chipBarcode;
            if (chipBarcode.sample_type == e_sample_type.unknown)
            {
                // Events are live here, so a non-empty lot runs LotNumberChanged before the check
                // below. A lot that is not a valid five-digit number, or is not found, empties
                // chipBarcode.lot_number and leaves the field editable.
                lotNumberTextBox.Text = chipBarcode.lot_number;
                SetEditMode(EditMode.Lot);
                if (chipBarcode.lot_number != "")
                {
                    // A second lookup with updateBarcode false refills the label without touching
                    // the barcode, then the field is locked.
                    LoadAnalyteNames(false);
                    lotNumberTextBox.Enabled = false;
                }
            }
            else
            {
                if (chipBarcode.sample_type == e_sample_type.dummy)
                {
                    analytesNameLabel.Text = "Dummy";
                }
                else
                {
                    analytesNameLabel.Text = "";
                }

                SetEditMode(EditMode.Hidden);
            }
        }

        /// <summary>
        /// Only unknown (sample) chips get the sample and QC fields. On entry every analyte must still
        /// have an unknown user sample type, otherwise an exception is thrown partway through, with
        /// events still muted.
        /// </summary>
        public void SetChipParams(chip_params chipParams)
        {
            this.chipParams = chipParams;
            if (chipParams.sample_type != e_sample_type.unknown)
            {
                if (chipParams.sample_type == e_sample_type.dummy)
                {
                    analytesNameLabel.Text = "Dummy";
                }
                else
                {
                    analytesNameLabel.Text = "";
                }

                SetEditMode(EditMode.Hidden);
                return;
            }

            SetEditMode(EditMode.Sample);
            // SetEditMode cleared eventsDisabled, so it is set again before the fields are filled.
            eventsDisabled = true;

            if (chipParams.sample_name == "")
            {
                // An empty name defaults to the first character of the index label, e.g. "1."
                // gives "1".
                chipParams.sample_name = chipIndexLabel.Text[0].ToString();
            }

            ParseAnalyteNames(chipParams);
            sampleNameTextBox.Text = chipParams.sample_name;
            lotNumberTextBox.Text = chipParams.lot_id;
            daysSinceQCLabel.Text = chipParams.days_since_last_qc.ToString();

            ClearAnalyteCheckBoxes();
            var analyteNameList = Database.DatabaseUtils.GetAnalyteNames(chipParams);
            // For a triplex chip the names come from analyte_type1 split at '/', e.g. "A/B" gives
            // two boxes. Label 2 is forced to unknown before the list is read, so the check below
            // passes for it.
            if (chipParams.ma_interpretation == assay.e_multiplex_assay_interpretation.triplex)
            {
                //there must be exactly 2 analytes separated by  "/" in case of TPX assays
                analyteNameList = chipParams.analyte_type1.Split('/').ToList();
                chipParams.user_sample_type2 = e_user_sample_type.unknown_qualitative;
            }

            var userSampleTypeList = chipParams.GetLabelParamList(chip_params.LabelParamType.UserSampleType)
                .Cast<e_user_sample_type>().ToList();

            // Names are matched by position to userSampleTypeList and checkBoxList, so there can
            // be no more names than user sample types and boxes. An empty name leaves its box
            // blank and hidden.
            for (var i = 0; i < analyteNameList.Count(); i++)
            {
                if (analyteNameList[i] == "")
                {
                    continue;
                }
                if (userSampleTypeList[i] != e_user_sample_type.unknown_qualitative)
                {
                    throw new Exception("Illegal user sample type at initiation: " + userSampleTypeList[i].ToString());
                }

                //write all show analytes
                checkBoxList[i].Text = analyteNameList[i];
                checkBoxList[i].Visible = true;
            }

            eventsDisabled = false;
        }

        /// <summary>
        /// Gives the names the QC boxes stand for, by the same rule SetChipParams uses: triplex
        /// names from analyte_type1, otherwise those from Database.DatabaseUtils.
        /// </summary>
        private List<string> ParseQCSelectionNameList(chip_params chipParams)
        {
            return chipParams.ma_interpretation == assay.e_multiplex_assay_interpretation.triplex
                ? chipParams.analyte_type1.Split('/').ToList() //TPX contains two analytes
                : Database.DatabaseUtils.GetAnalyteNames(chipParams);
        }

        /// <summary>
        /// Blanks, unticks and hides all four boxes; blank Text is what marks a box as having no
        /// analyte elsewhere.
        /// </summary>
        private void ClearAnalyteCheckBoxes()
        {
            eventsDisabled = true;
            checkBoxList.ForEach(c =>
            {
                c.Text = "";
                c.Checked = false;
                c.Visible = false;
            });
            eventsDisabled = false;
        }

        /// <summary>
        /// Builds chip_params for testing. A dummy chip gets only its type and name, while other
        /// types import the lot and get 10 days since the last QC.
        /// </summary>
        public static chip_params DebugChipParams(string sampleName, string lotId, e_sample_type sampleType)
        {
            var chip = new chip_params();
            chip.sample_type = sampleType;
            chip.sample_name = sampleName;
            if (sampleType == e_sample_type.dummy)
            {
                return chip;
            }

            chip.ImportLot(lotId);

            chip.days_since_last_qc = 10;

            return chip;
        }

        public static chip_barcode DebugChipBarcode(string lotId, e_sample_type sampleType)
        {
            return new chip_barcode {sample_type = sampleType, lot_number = lotId};
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The dropdown items, checkbox texts and analyte text set here are
        /// replaced at runtime. MaxLength 5 and 50 match the checks in LotNumberChanged and
        /// SampleNameChanged, and the dropdown and its label share the checkboxes' spot in qcPanel,
        /// which ShowDropDown swaps.
        /// </summary>
        private void InitializeComponent()
        {
            this.qcAnalyteNameLabel = new Label();
            this.qcSelectBox = new ComboBox();
            this.lotNumberTextBox = new TextBox();
            this.sampleNameTextBox = new TextBox();
            this.chipIndexLabel = new Label();
            this.analytesNameLabel = new Label();
            this.daysSinceQCLabel = new Label();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.checkBox3 = new CheckBox();
            this.checkBox4 = new CheckBox();
            this.selectInCaseLabel = new Label();
            this.picChip1 = new PictureBox();
            this.qcPanel = new Panel();
            ((ISupportInitialize) this.picChip1).BeginInit();
            this.qcPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // qcAnalyteNameLabel
            // 
            this.qcAnalyteNameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.qcAnalyteNameLabel.AutoSize = true;
            this.qcAnalyteNameLabel.ForeColor = Color.FromArgb(0, 64, 64);
            this.qcAnalyteNameLabel.Location = new Point(119, 5);
            this.qcAnalyteNameLabel.Name = "qcAnalyteNameLabel";
            this.qcAnalyteNameLabel.Size = new Size(51, 13);
            this.qcAnalyteNameLabel.TabIndex = 7;
            this.qcAnalyteNameLabel.Text = "Analyte 1";
            // 
            // qcSelectBox
            // 
            this.qcSelectBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.qcSelectBox.ForeColor = Color.FromArgb(0, 64, 64);
            this.qcSelectBox.FormattingEnabled = true;
            this.qcSelectBox.Items.AddRange(new object[] {"Non QC", "QC+", "QC-"});
            this.qcSelectBox.Location = new Point(119, 22);
            this.qcSelectBox.Name = "qcSelectBox";
            this.qcSelectBox.Size = new Size(121, 21);
            this.qcSelectBox.TabIndex = 8;
            // 
            // lotNumberTextBox
            // 
            this.lotNumberTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lotNumberTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.lotNumberTextBox.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lotNumberTextBox.ForeColor = Color.FromArgb(0, 64, 64);
            this.lotNumberTextBox.Location = new Point(220, 8);
            this.lotNumberTextBox.MaxLength = 5;
            this.lotNumberTextBox.Name = "lotNumberTextBox";
            this.lotNumberTextBox.Size = new Size(53, 21);
            this.lotNumberTextBox.TabIndex = 9;
            this.lotNumberTextBox.Text = "00000";
            this.lotNumberTextBox.WordWrap = false;
            // 
            // sampleNameTextBox
            // 
            this.sampleNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.sampleNameTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.sampleNameTextBox.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.sampleNameTextBox.ForeColor = Color.FromArgb(0, 64, 64);
            this.sampleNameTextBox.Location = new Point(279, 8);
            this.sampleNameTextBox.MaxLength = 50;
            this.sampleNameTextBox.Name = "sampleNameTextBox";
            this.sampleNameTextBox.Size = new Size(258, 21);
            this.sampleNameTextBox.TabIndex = 10;
            this.sampleNameTextBox.WordWrap = false;
            // 
            // chipIndexLabel
            // 
            this.chipIndexLabel.BackColor = Color.Transparent;
            this.chipIndexLabel.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.chipIndexLabel.ForeColor = Color.FromArgb(0, 64, 64);
            this.chipIndexLabel.Location = new Point(8, 7);
            this.chipIndexLabel.Name = "chipIndexLabel";
            this.chipIndexLabel.Size = new Size(29, 30);
            this.chipIndexLabel.TabIndex = 124;
            this.chipIndexLabel.Text = "1.";
            // 
            // analytesNameLabel
            // 
            this.analytesNameLabel.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.analytesNameLabel.ForeColor = Color.FromArgb(0, 64, 64);
            this.analytesNameLabel.Location = new Point(48, 42);
            this.analytesNameLabel.Name = "analytesNameLabel";
            this.analytesNameLabel.Size = new Size(157, 74);
            this.analytesNameLabel.TabIndex = 126;
            this.analytesNameLabel.Text = "Analyte Long Name 1, Analyte Long Name 2, Analyte Long Name 3, Analyte Long Name 4";
            // 
            // daysSinceQCLabel
            // 
            this.daysSinceQCLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.daysSinceQCLabel.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.daysSinceQCLabel.ForeColor = Color.FromArgb(0, 64, 64);
            this.daysSinceQCLabel.Location = new Point(547, 10);
            this.daysSinceQCLabel.Name = "daysSinceQCLabel";
            this.daysSinceQCLabel.Size = new Size(30, 20);
            this.daysSinceQCLabel.TabIndex = 136;
            this.daysSinceQCLabel.Text = "999";
            this.daysSinceQCLabel.TextAlign = ContentAlignment.MiddleRight;
            this.daysSinceQCLabel.Visible = false;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.BackColor = Color.Transparent;
            this.checkBox1.FlatStyle = FlatStyle.Flat;
            this.checkBox1.ForeColor = Color.FromArgb(0, 64, 64);
            this.checkBox1.Location = new Point(119, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(77, 17);
            this.checkBox1.TabIndex = 137;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = false;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.BackColor = Color.Transparent;
            this.checkBox2.FlatStyle = FlatStyle.Flat;
            this.checkBox2.ForeColor = Color.FromArgb(0, 64, 64);
            this.checkBox2.Location = new Point(119, 21);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Size(77, 17);
            this.checkBox2.TabIndex = 138;
            this.checkBox2.Text = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = false;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.BackColor = Color.Transparent;
            this.checkBox3.FlatStyle = FlatStyle.Flat;
            this.checkBox3.ForeColor = Color.FromArgb(0, 64, 64);
            this.checkBox3.Location = new Point(119, 39);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new Size(77, 17);
            this.checkBox3.TabIndex = 139;
            this.checkBox3.Text = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = false;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.BackColor = Color.Transparent;
            this.checkBox4.FlatStyle = FlatStyle.Flat;
            this.checkBox4.ForeColor = Color.FromArgb(0, 64, 64);
            this.checkBox4.Location = new Point(119, 57);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new Size(77, 17);
            this.checkBox4.TabIndex = 140;
            this.checkBox4.Text = "checkBox4";
            this.checkBox4.UseVisualStyleBackColor = false;
            // 
            // selectInCaseLabel
            // 
            this.selectInCaseLabel.BackColor = Color.Transparent;
            this.selectInCaseLabel.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.selectInCaseLabel.ForeColor = Color.FromArgb(0, 64, 64);
            this.selectInCaseLabel.Location = new Point(2, 3);
            this.selectInCaseLabel.Name = "selectInCaseLabel";
            this.selectInCaseLabel.Size = new Size(110, 53);
            this.selectInCaseLabel.TabIndex = 5;
            this.selectInCaseLabel.Text = "Select in case of QC run:";
            // 
            // picChip1
            // 
            this.picChip1.Image = Properties.Resources.kyvetti;
            this.picChip1.Location = new Point(43, 4);
            this.picChip1.Name = "picChip1";
            this.picChip1.Size = new Size(125, 40);
            this.picChip1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picChip1.TabIndex = 141;
            this.picChip1.TabStop = false;
            // 
            // qcPanel
            // 
            this.qcPanel.Controls.Add(this.checkBox1);
            this.qcPanel.Controls.Add(this.qcSelectBox);
            this.qcPanel.Controls.Add(this.checkBox3);
            this.qcPanel.Controls.Add(this.selectInCaseLabel);
            this.qcPanel.Controls.Add(this.checkBox2);
            this.qcPanel.Controls.Add(this.qcAnalyteNameLabel);
            this.qcPanel.Controls.Add(this.checkBox4);
            this.qcPanel.Location = new Point(220, 35);
            this.qcPanel.Name = "qcPanel";
            this.qcPanel.Size = new Size(357, 84);
            this.qcPanel.TabIndex = 142;
            // 
            // ucMSIChipPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(140, 192, 192);
            this.Controls.Add(this.qcPanel);
            this.Controls.Add(this.picChip1);
            this.Controls.Add(this.daysSinceQCLabel);
            this.Controls.Add(this.chipIndexLabel);
            this.Controls.Add(this.sampleNameTextBox);
            this.Controls.Add(this.lotNumberTextBox);
            this.Controls.Add(this.analytesNameLabel);
            this.DoubleBuffered = true;
            this.Name = "ucMSIChipPanel";
            this.Padding = new Padding(5, 5, 0, 0);
            this.Size = new Size(580, 122);
            ((ISupportInitialize) this.picChip1).EndInit();
            this.qcPanel.ResumeLayout(false);
            this.qcPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
