/*
 * Shows the live state of one instrument: a status button, a protocol log, a warning strip, a
 * start button and result panels that are shown or hidden by status. Callers on other threads feed
 * it through SetStatus, AddProtocolLine, ShowScreenResults and ShowWarningText, which hand their
 * UI work to the control's thread with Invoke or BeginInvoke. init must be given the Device2
 * before any status past UNCONNECTED is set or any log line is added. Each log line goes to the
 * list box and to a buffer that ZipLogFile appends to the per-run text file named by
 * CreateNewLogFile and then archives. Static helpers colour result rows on screen and build a PDF
 * report from the same row lists.
 */
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using measure.Database;
using measure.utils;
using measure.LIS;
using measure.Localisation;
using measure.user_controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SqlServerCe;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Text;
using FlexCel.Core;
using FlexCel.XlsAdapter;
using FlexCel.Render;
using System.Drawing;

namespace measure
{
    public partial class ucDevice2 : UserControl
    {

        /// <summary>
        /// Top-left position given to the lot scan and message panels that init creates.
        /// </summary>
        public static readonly Point panelPoint = new Point(420, 90);

        private Device2 dev;
        protected ucDeviceMessage message;
        protected ucLotDataParameter ucLotScan;

        public ucDeviceMessage Message
        {
            get
            {
                return message;
            }
        }

        public ucLotDataParameter UcLotScan
        {
            get
            {
                return ucLotScan;
            }
        }


        /// <summary>
        /// Starts as ERROR so that the constructor's SetStatus(UNCONNECTED) gets past the equality
        /// check and really sets the screen up.
        /// </summary>
        private DeviceStatus status = DeviceStatus.ERROR;
        /// <summary>
        /// Empty means no run log is open; ZipLogFile then does nothing.
        /// </summary>
        private string logFile = "";
        /// <summary>
        /// Static, so every device control shares it when appending to the one recovery log file.
        /// </summary>
        private static readonly object recoveryFileLock = new object();
        /// <summary>
        /// Guards logFile and logBuffer between CreateNewLogFile and ZipLogFile within one control.
        /// </summary>
        private object instanceFileLock = new object();
        /// <summary>
        /// Shared by all controls while zipping, so two controls cannot count the zip files in a
        /// folder at the same moment and pick the same prefix.
        /// </summary>
        private static object staticFileLock = new object();
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Every line added since the last zip, joined with CRLF; ZipLogFile writes it to logFile
        /// and then empties it.
        /// </summary>
        private string logBuffer = "";
        /// <summary>
        /// Lines that arrive before the control has a window, when Invoke cannot be used yet.
        /// </summary>
        private List<string> preHandleLogBuffer = new List<string>();

        /// <summary>
        /// Limit on list box items; older items are removed from the top.
        /// </summary>
        private static int logBoxMaxLines = 60000;

        public ucDevice2()
        {
            InitializeComponent();

            // Layout is held while the language texts and the first status are applied, then
            // released once.
            SuspendLayout();

            StartPanelAndLabelVisible(false);

            // The start label is rebuilt from the localised text; SetRunButtonDeviceName later
            // replaces the second line with the instrument's name.
            startAssayLabel.Text = LanguageResource.GetString("start_assay").ToUpper() + "\r\nGenomEra CDX";
            lblDeviceStatusTitle.Text = LanguageResource.GetString("device_status_title");

            // dev is still null here, so only the UNCONNECTED case, which checks dev, may be used
            // at this point.
            SetStatus(DeviceStatus.UNCONNECTED);
            ResumeLayout();

            // When the control is disposed, any open run log is written and zipped to the run log
            // folder.
            Disposed += Uc_device_Disposed;

            // The result panel has only an OK action, which hides the results and reports the
            // click to the device.
            assayResultPanel1.ucOkCancel1.HideCancel();
            assayResultPanel1.ucOkCancel1.okClicked += ResultPanelOkClicked;
            assayResultPanel1.textBox1.Clear();
            assayResultPanel1.Hide();
        }

        /// <summary>
        /// Under Mono a control that is hidden when its parent's window is made gets no window of
        /// its own, and its InvokeRequired is then false on every thread, so the panels the device
        /// thread shows (message, lot scan, sample info, results) would be built on that thread.
        /// Their windows are made here, on the program's thread, with their parent's.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            CreateHandles(this);
        }

        private static void CreateHandles(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                // Reading Handle is enough to make the window; the value itself is not used.
                IntPtr handle = c.Handle;
                // Recurses so that controls nested inside panels get windows too.
                CreateHandles(c);
            }
        }

        private void StartPanelAndLabelVisible(bool isVisible)
        {
            startAssayLabel.Visible = isVisible;
            startAssayPanel.Visible = isVisible;
        }

        private void ResultPanelOkClicked()
        {
            assayResultPanel1.Hide();
            assayResultPanel1.textBox1.Clear();
            // Needs init to have run; the device learns that the user acknowledged the results.
            dev.set_last_click(DeviceClick.ok);
        }

        private void Uc_device_Disposed(object sender, System.EventArgs e)
        {
            ZipLogFile(directories.assay_run_log_path);
        }

        /// <summary>
        /// Must be called once before the device starts sending lines or statuses, since AddLogLine
        /// and most SetStatus cases use dev without checking it.
        /// </summary>
        public void init(Device2 dev)
        {
            this.dev = dev;

            // Both panels are created hidden at panelPoint and added to this control, so they sit
            // over its right-hand area until shown.
            ucLotScan = new ucLotDataParameter();
            ucLotScan.Location = panelPoint;
            ucLotScan.Hide();
            Controls.Add(ucLotScan);

            message = new ucDeviceMessage(dev);
            message.Location = panelPoint;
            message.Hide();
            Controls.Add(message);

        }

        public void SetRunButtonDeviceName(string instrument_name)
        {
            // BeginInvoke needs the window to exist, so this is only valid once the control has a
            // handle.
            BeginInvoke(new Action(() =>
            {
                startAssayLabel.Text = LanguageResource.GetString("start_assay").ToUpper() + "\r\n" + instrument_name;
            }));
        }

        public void UpdateHeatTime(string s)
        {
            // The status is read on the calling thread; a heating update that arrives after the
            // status has moved on is dropped.
            if (status == DeviceStatus.HEATING)
            {
                statusButton.BeginInvoke((MethodInvoker)delegate
                {
                    // For s of "05:00" the button shows the upper-cased heating text, then "
                    // (05:00 ", the remaining text and ")".
                    statusButton.Text = LanguageResource.GetString("status_heating").ToUpper() + " (" + s + " " + LanguageResource.GetString("status_remaining") + ")";
                });
            }
        }

        /// <summary>
        /// The run button, the assay status panel, the sample info panel and the result panel are
        /// set together, so each status names all four.
        /// </summary>
        private void MakeVisible(bool showRunButton, bool showStatusPanel, bool showMSI, bool showResults)
        {
            StartPanelAndLabelVisible(showRunButton);
            assayStatusPanel.Visible = showStatusPanel;
            msiPanel1.Visible = showMSI;
            assayResultPanel1.Visible = showResults;
        }

        public DeviceStatus GetStatus()
        {
            return status;
        }

        private enum ColorCode
        {
            NEUTRAL, GREEN, RED, ORANGE, BLUE, SILVER
        }

        /// <summary>
        /// BLUE has no case and leaves the colours as they were; NEUTRAL swaps the control's own
        /// foreground and background.
        /// </summary>
        private void SetStatusColor(ColorCode c)
        {
            switch (c)
            {
                case ColorCode.NEUTRAL:
                    statusButton.BackColor = this.ForeColor;
                    statusButton.ForeColor = this.BackColor;
                    break;
                case ColorCode.RED:
                    statusButton.BackColor = Color.FromArgb(237, 28, 36);
                    statusButton.ForeColor = Color.FromArgb(136, 0, 21);
                    break;
                case ColorCode.GREEN:
                    statusButton.BackColor = Color.DarkGreen;
                    statusButton.ForeColor = Color.Lime;
                    break;
                case ColorCode.ORANGE:
                    statusButton.BackColor = Color.Orange;
                    statusButton.ForeColor = Color.SaddleBrown;
                    break;
                case ColorCode.SILVER:
                    statusButton.BackColor = Color.DimGray;
                    statusButton.ForeColor = Color.Silver;
                    break;
            }
            // The flat button would otherwise change colour on hover or press; matching both to
            // the back colour keeps it looking like a plain status display.
            statusButton.FlatAppearance.MouseDownBackColor = statusButton.BackColor;
            statusButton.FlatAppearance.MouseOverBackColor = statusButton.BackColor;
        }

        public void SetStatus(DeviceStatus status)
        {
            // Setting the same status twice does nothing, not even the log entry or the panel
            // updates.
            if (status == this.status)
                return;

            if (dev != null)
                dev.RunLog("Status changed to: " + status.ToString());

            // The field changes at once on the calling thread, while the screen update below may
            // run later on the control's thread.
            this.status = status;

            Action action = () =>
            {
                // The switch uses the parameter captured by the lambda, not the field, so a later
                // call cannot change which case this update takes.
                switch (status)
                {
                    case DeviceStatus.UNCONNECTED:
                        MakeVisible(false, false, false, false);
                        // Restores the tab's title to the localised device word plus a one-based
                        // number; device 0 becomes number 1.
                        if (dev != null)
                            dev.GetTabPage().Title = LanguageResource.GetString("device") + " " +
                                (dev.n_device + 1).ToString();
                        statusButton.Text = LanguageResource.GetString("no_instrument_connected").ToUpper();
                        SetStatusColor(ColorCode.NEUTRAL);
                        break;

                    case DeviceStatus.INITIALIZING:
                        MakeVisible(false, false, false, false);
                        statusButton.Text = LanguageResource.GetString("status_initializing").ToUpper();
                        SetStatusColor(ColorCode.ORANGE);
                        break;

                    case DeviceStatus.HEATING:
                        MakeVisible(false, false, false, false);
                        statusButton.Text = LanguageResource.GetString("status_heating").ToUpper();
                        SetStatusColor(ColorCode.ORANGE);
                        break;

                    case DeviceStatus.STANDBY:
                        MakeVisible(true, false, false, false);
                        statusButton.Text = LanguageResource.GetString("status_standby").ToUpper();
                        SetStatusColor(ColorCode.GREEN);
                        break;

                    case DeviceStatus.STARTING:
                        MakeVisible(false, false, false, false);
                        statusButton.Text = "STARTING";
                        SetStatusColor(ColorCode.SILVER);
                        break;

                    // RUNNING, CLEANING, STOPPING and IDLE set dev.run_status and so need init to
                    // have run.
                    case DeviceStatus.RUNNING:
                        MakeVisible(false, true, true, false);
                        dev.run_status = DeviceAssayStatus.running;
                        // The assay status and sample info panels are shown, and the status panel
                        // is told the assay has begun.
                        assayStatusPanel.StartAssay(dev);
                        statusButton.Text = "RUNNING";
                        SetStatusColor(ColorCode.SILVER);
                        break;

                    case DeviceStatus.CLEANING:
                        MakeVisible(false, false, false, false);
                        dev.run_status = DeviceAssayStatus.running;
                        statusButton.Text = "CLEANING";
                        SetStatusColor(ColorCode.SILVER);
                        break;

                    case DeviceStatus.STOPPING:
                        MakeVisible(false, false, false, false);
                        dev.run_status = DeviceAssayStatus.stopping;
                        assayStatusPanel.FinishAssay();
                        statusButton.Text = "STOPPING";
                        SetStatusColor(ColorCode.SILVER);
                        break;

                    case DeviceStatus.IDLE:
                        MakeVisible(false, false, false, false);
                        dev.run_status = DeviceAssayStatus.idle;
                        assayStatusPanel.FinishAssay();
                        statusButton.Text = LanguageResource.GetString("status_idle").ToUpper();
                        SetStatusColor(ColorCode.GREEN);
                        break;

                    case DeviceStatus.ERROR:
                        MakeVisible(false, false, false, false);
                        // Entering ERROR archives the current run log into the error log folder
                        // instead of the run log folder.
                        ZipLogFile(directories.error_log_path);
                        statusButton.Text = LanguageResource.GetString("status_error").ToUpper();
                        SetStatusColor(ColorCode.RED);
                        break;

                    case DeviceStatus.CANCELLED:
                        MakeVisible(false, false, false, false);
                        statusButton.Text = LanguageResource.GetString("status_cancelled").ToUpper();
                        SetStatusColor(ColorCode.SILVER);
                        break;
                }
            };
            // From another thread the update is queued without waiting; on the control's thread,
            // or before it has a window, it runs at once.
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        private void SaveLogClick(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;

            // Only the current list box items are written, not the run log file or anything
            // already trimmed from the box.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (saveFileDialog.FileName != null)
                {
                    Cursor = Cursors.WaitCursor;
                    // Same lock as SaveLog, so the two writers do not run over each other.
                    lock (logListBox)
                    {
                        File.WriteAllLines(saveFileDialog.FileName, logListBox.Items.Cast<string>().ToArray());
                    }
                }
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Splits on CRLF only: "a\r\nb" gives "a" and "b", "a\r\n" gives "a" and an empty item
        /// that AddLogLine later drops, and a lone LF stays inside a line.
        /// </summary>
        private List<string> SplitRN(string line)
        {
            List<string> result = new List<string>();
            if (line.Contains("\r\n"))
                line.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList().ForEach((String l) => result.Add(l));
            else
                result.Add(line);
            return result;
        }

        /// <summary>
        /// Must run on the control's thread, since AddLogLine touches the list box.
        /// </summary>
        private void PurgePreHandleLogBuffer()
        {
            if (preHandleLogBuffer.Count > 0)
            {
                preHandleLogBuffer.ForEach((String l) => AddLogLine(l));
                preHandleLogBuffer.Clear();
                Program.LogInfo("PurgePreHandleLogBuffer purged.");
            }
        }

        public void AddProtocolLine(string line)
        {
            try
            {
                if (line == null || line == "")
                    return;

                // Before a window exists, Invoke cannot be used, so the split lines wait in
                // preHandleLogBuffer until the next call that finds a handle.
                if (!this.IsHandleCreated) // the line is kept for later logging
                {
                    preHandleLogBuffer.AddRange(SplitRN(line));
                    return;
                }

                // Invoke waits for the control's thread, so the caller does not go on until the
                // line is in the box.
                this.Invoke(new Action(() =>
                    {
                        // Trimming happens before the new lines are added, so the count can sit
                        // above the limit by the lines of the last call.
                        while (logListBox.Items.Count > logBoxMaxLines)
                        {
                            logListBox.Items.RemoveAt(0);
                        }

                        // Buffered lines go in first so they keep their place ahead of the newer
                        // line.
                        PurgePreHandleLogBuffer();

                        SplitRN(line).ForEach((String l) => AddLogLine(l));
                        // With autoscroll on, the last item is made the top visible row, which
                        // shows the list's end.
                        if (autoscrollCheckBox.Checked)
                            logListBox.TopIndex = logListBox.Items.Count - 1;
                    }));
            }
            catch (Exception e)
            {
                // Any failure is logged and dropped; the caller is not told.
                Program.LogError(e);
            }

        }

        private void AddLogLine(string line)
        {
            if (line == null || line == "")
                return;
            logListBox.Items.Add(line);
            logBuffer += line + "\r\n";
            // Each line is checked for temperature messages by the device and for the recovery
            // marker here.
            dev.CheckForTemperatureErrors(line);
            CheckForRecoveryErrors(line);
        }

        private void CheckForRecoveryErrors(string line)
        {
            // When a line has this marker, the item just before it (Count - 2, as the marked line
            // is already the last item) is appended to the recovery log file.
            if (line.Contains("( 702c:0, Detail )"))
            {
                lock (recoveryFileLock)
                {
                    File.AppendAllText(uc_main_menu.recoveryLogFile,
                    logListBox.Items.Cast<string>().ElementAt(logListBox.Items.Count - 2));
                }

                // The main menu is then asked to look at the recovery file again.
                Program.TLOInstance.main_form1.uc_main_menu1.CheckRecoveryFile();
            }
        }

        /// <summary>
        /// Must be called when a run starts; the path lives in logFile until ZipLogFile uses it.
        /// </summary>
        public void CreateNewLogFile(string runNumber)
        {
            lock (instanceFileLock)
            {
                // An unzipped earlier path is reported and then replaced, so its buffered lines go
                // into the new file.
                if (logFile != "")
                    Program.LogError("Previous log not saved when starting new.");
                // For run "42" and device 0 this is run log folder +
                // "\N--42--SERIAL--<timestamp>--1.txt".
                logFile = directories.assay_run_log_path
                    + "\\N--" + runNumber + "--SERIAL--"
                    + DateTime.Now.ToString("yyyyMMddHHmmss--") + (dev.n_device + 1).ToString() + ".txt";
                // SERIAL stays literal unless a nonzero instrument serial number is known; serial
                // 1234 gives "N--42--1234--...".
                if (dev != null && dev.instrument1 != null && dev.instrument1.SerialNumber != 0)
                    logFile = logFile.Replace("SERIAL",
                        dev.instrument1.SerialNumber.ToString());
            }
        }

        /// <summary>
        /// path is the target folder for the zip; the run log folder is swapped for it in the name.
        /// </summary>
        public void ZipLogFile(string path)
        {

            try
            {
                lock (staticFileLock)
                {
                    // The static lock is taken before the instance lock, so every caller nests
                    // them in the same order.
                    lock (instanceFileLock)
                    {
                        if (logFile == "")
                            return;

                        // The buffered lines are appended to the text file before it is zipped.
                        File.AppendAllText(logFile, logBuffer);

                        // With 3 zips already in path, "N--42--1234--<timestamp>--1.txt" becomes
                        // "3--42--1234--<timestamp>--1.zip" in that folder, so the zip count gives
                        // each archive its prefix.
                        ZipFileWriter.CreateZipFile(logFile.Replace(directories.
                            assay_run_log_path, path).Replace("N--", Directory.GetFiles(path, "*.zip")
                            .Count().ToString() + "--").Replace(".txt", ".zip"), logFile, "ZIP_PASSWORD_PLACEHOLDER");

                        // Clearing both marks the run log as closed; a second call returns at the
                        // empty check.
                        logFile = "";
                        logBuffer = "";
                    }
                }

            }
            catch (Exception ex)
            {
                Program.LogError("Exception at writing log to zip file : " +
                    ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs on the control's thread and waits for it; SetStatus inside therefore applies IDLE
        /// at once.
        /// </summary>
        public void ShowScreenResults(string resultText)
        {
            this.Invoke(new Action(() =>
            {
                assayResultPanel1.textBox1.Clear();
                string indent = "   ";
                // Every line is indented by three spaces: "A\r\nB" becomes "   A\r\n   B".
                assayResultPanel1.textBox1.AppendText(indent + resultText.Replace("\r\n", "\r\n" + indent));

                // Selecting the first character and scrolling to the caret leaves the text
                // scrolled to its top.
                assayResultPanel1.textBox1.SelectionStart = 0;
                assayResultPanel1.textBox1.SelectionLength = 1;
                assayResultPanel1.textBox1.ScrollToCaret();
                assayResultPanel1.textBox1.ReadOnly = true;
                assayResultPanel1.Show();

                SetStatus(DeviceStatus.IDLE);
            }));
        }

        public void ShowScreenResultsWithColors(List<List<String>> resultText)
        {
            // The rows are filled in by the static method first, which invokes on the text box
            // itself; only showing the panel and going IDLE are invoked here.
            ShowScreenResultsWithColors(assayResultPanel1.textBox1, resultText);

            this.Invoke(new Action(() =>
            {
                assayResultPanel1.Show();
                SetStatus(DeviceStatus.IDLE);
            }));
        }

        /// <summary>
        /// Rows of five cells are table rows: the first one after any other row is its header and
        /// keeps the plain colour, and each later one has its second cell bolded and coloured by
        /// ChooseColor.
        /// </summary>
        public static void ShowScreenResultsWithColors(RichTextBox textBox, List<List<String>> resultText)
        {
            textBox.Invoke(new Action(() =>
            {
                textBox.Clear();

                string indent = "   ";
                int resultLineIndex = 0;
                resultText.ForEach((List<String> row) =>
                {
                    string s = indent + String.Join("", row) + "\r\n";
                    textBox.AppendText(s);
                    // For rows title, header, ["a", "+ x", ...] the title sets the index to 0, the
                    // header is skipped and raises it to 1, and "+ x" turns red.
                    if (row.Count == 5)
                    {
                        // A blank second cell is left uncoloured, but the row still counts as a
                        // result row.
                        if (resultLineIndex > 0 && row[1].Trim().Length > 0)
                        {
                            // LastIndexOf searches all text so far, which after AppendText ends
                            // with this row.
                            textBox.SelectionStart = textBox.Text.LastIndexOf(row[1]);
                            textBox.SelectionLength = row[1].Length;
                            textBox.SelectionColor = ChooseColor(row[1]);
                            textBox.SelectionFont = new Font(textBox.Font, FontStyle.Bold);
                        }
                        resultLineIndex++;
                    }
                    else
                    {
                        resultLineIndex = 0;
                    }
                });
                // Dropping the selection length keeps the last coloured cell from showing as
                // selected.
                textBox.SelectionLength = 0;
            }));
        }

        /// <summary>
        /// t1 prints and t2 waits for it, so the caller is never held up by the printer.
        /// </summary>
        private static void Print(XlsFile excelFile)
        {
            Thread t1 = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        FlexCelPrintDocument fpd = new FlexCelPrintDocument(excelFile);
                        fpd.Print();
                    }
                    catch (Exception e)
                    {
                        Program.TLOInstance.main_form1.
                            show_main_win_message(LanguageResource.GetString("printing_failed"));
                        Program.LogError("Printing failed: " + e.Message);
                    }
                }));

            Thread t2 = new Thread(new ThreadStart(() =>
            {
                try
                {
                    t1.Start();
                    // Wait 30 secs for printing, then kill
                    t1.Join(30000);
                    if (t1.IsAlive)
                        t1.Abort();
                }
                catch (Exception e)
                {
                    Program.LogError(e.Message);
                }
            }));

            t2.Start();
        }

        private static void ShowPdf(string filename)
        {
            // The PDF is opened with the desktop's default program on t1, while t2 limits the wait
            // to 20 seconds.
            Thread t1 = new Thread(new ThreadStart(() =>
            {
                try
                {
                    Program.OpenWithDesktop(filename);

                }
                catch (Exception e)
                {
                    Program.LogError(e.Message);
                }
            }));
            Thread t2 = new Thread(new ThreadStart(() =>
            {
                try
                {
                    t1.Start();
                    // Wait 20 secs for the viewer to start, then kill
                    t1.Join(20000);
                    if (t1.IsAlive)
                        t1.Abort();
                }
                catch (Exception e)
                {
                    Program.LogError(e.Message);
                }
            }));

            t2.Start();
        }

        /// <summary>
        /// Builds the report from the template sheet, exports it as PDF to filename, prints it if
        /// auto_print is set in the configuration, and opens the PDF; any failure is logged only.
        /// </summary>
        public static void SaveAutomaticReport(string filename, List<List<String>> text)
        {
            try
            {
                XlsFile excelFile = new XlsFile(directories.report_templates_path + "\\" + "simple_automatic_report.xls");
                excelFile.ActiveSheet = 1;
                int resultCounter = 0;
                // Row i of text goes to sheet row i + 1; an empty row writes nothing, so it leaves
                // a blank sheet row.
                for (int i = 0; i < text.Count; i++)
                {
                    if (text[i].Count != 0)
                    {
                        if (text[i].Count == 5)
                        {
                            for (int j = 0; j < text[i].Count; j++)
                            {
                                excelFile.SetCellValue(i + 1, j + 1, string.Join("", text[i][j]));
                                // As on screen, only the second column of result rows after a
                                // table's header row is bolded and coloured.
                                if (resultCounter > 0 && j == 1)
                                    SetCellBoldColor(excelFile, i + 1, j + 1, ChooseColor(text[i][j]));
                                // Width may not have enough precision so I have multiplied the value by 1.2,
                                // which has so far seemed to work fine.
                                // Excel column width unit is 256
                                // 10 Excel units is approximately 27.59 pixels.
                                // 90 Excel units is approximately 248.31 pixels.
                                int requiredWidth = (int)(text[i][j].Trim().Count() * 1.2);
                                // Widths only grow: "Positive" needs (int)(8 * 1.2) = 9; a width
                                // of 2000 gives 2000 / 275.9 = 7, less than 9, so the width
                                // becomes (int)(9 * 275.9) = 2483.
                                if ((int)(excelFile.GetColWidth(j + 1) / 275.9) < requiredWidth)
                                    excelFile.SetColWidth(j + 1, (int)(requiredWidth * 275.9));
                            }
                            resultCounter++;
                        }
                        else
                        {
                            // Any row not of five cells is joined into one string in the first
                            // column and ends the current table.
                            excelFile.SetCellValue(i + 1, 1, String.Join("", text[i]));
                            resultCounter = 0;
                        }
                    }
                }
                FlexCelPdfExport pdf1 = new FlexCelPdfExport(excelFile);
                FileStream fileStream = new FileStream(filename, FileMode.Create);
                pdf1.BeginExport(fileStream);
                pdf1.ExportSheet();
                pdf1.EndExport();
                fileStream.Close();
                if (Program.TLOInstance.conf.row.auto_print)
                    Print(excelFile);
                ShowPdf(filename);
            }
            catch (Exception e)
            {
                Program.LogError("Automatic report saving failed: " + e.Message);
            }
        }

        /// <summary>
        /// Prefix to colour pairs checked in order, so "+ MRCONS" must stay ahead of "+ ", or such
        /// results would take the red of "+ ".
        /// </summary>
        private static readonly object[][] cmap =
            new object[][]{ 
               new object[]
                {
                    "+ MRCONS",
                    Color.DarkOrange
                },
                new object[]
                {
                    "+ ",
                    Color.Red
                },
                new object[]
                {
                    "- ",
                    Color.Green
                },
                new object[]
                {
                    "? ",
                    Color.DarkOrange
                },
                new object[]
                {
                    "! P",
                    Color.DarkViolet
                },
                new object[]
                {
                    "! F",
                    Color.Black
                }
        };

        /// <summary>
        /// The first matching prefix wins: "+ MRCONS..." gives DarkOrange, "+ ..." Red, "- ..."
        /// Green, and text with no listed prefix Black.
        /// </summary>
        private static Color ChooseColor(String text)
        {
            object[] color = cmap.FirstOrDefault(m => text.StartsWith(m[0].ToString()));

            if (color == null)
                return Color.Black;

            return (Color)color[1];
        }

        private static void SetCellBoldColor(XlsFile excelFile, int row, int col, Color color)
        {

            // The cell's current format is copied and changed, so only font colour and style
            // differ from the template's.
            TFlxFormat cellFormat = excelFile.GetFormat(excelFile.GetCellFormat(row, col));
            cellFormat.Font.Color = color;
            cellFormat.Font.Style = TFlxFontStyles.Bold;
            // AddFormat registers the changed format and returns its index, which the cell then
            // uses.
            excelFile.SetCellFormat(row, col, excelFile.AddFormat(cellFormat));
        }

        public void AutosaveSampleInfo()
        {
            // Waits until the sample info panel has run its save on the control's thread.
            this.Invoke(new Action(() =>
            {
                msiPanel1.SaveSampleInfoButtonClicked();
            }));
        }

        public void SaveLog(string path)
        {
            try
            {
                lock (logListBox)
                {
                    Program.LogInfo("Connection logger saved run log file: " + path);
                    File.WriteAllLines(path, logListBox.Items.Cast<string>().ToArray());
                }
            }
            catch (Exception ex)
            {
                Program.LogError("Exception at SaveLog: " +
                    ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The list box, its two buttons and the autoscroll box are shown or hidden together by the
        /// credential check.
        /// </summary>
        public void UpdateLogVisibility()
        {
            bool visible = UserCredentials.IsBelnetor();
            logListBox.Visible = logSizeButton.Visible = autoscrollCheckBox.Visible = saveLogButton.Visible = visible;
            // The list box overlaps the hidden warning panel and the result panels, so it is
            // raised to stay on top.
            if (logListBox.Visible)
                logListBox.BringToFront();
        }

        private void logSizeButton_Click(object sender, EventArgs e)
        {
            // Toggles between the wide 985 and the narrow 371 widths; any width below 985 counts
            // as narrow.
            if (logListBox.Width < 985)
            {
                logListBox.Width = 985;
                logSizeButton.Text = "<<";
                // At full width the list reaches over the panels to its right, so it is raised
                // above them.
                logListBox.BringToFront();
            }
            else
            {
                logListBox.Width = 371;
                logSizeButton.Text = ">>";
            }
        }

        public void ShowWarningText(string s)
        {
            // Queued on the panel's thread without waiting; null or empty text hides the strip
            // instead of showing it empty.
            warningPanel.BeginInvoke(new Action(() =>
            {
                if (s == null || s == "")
                {
                    warningPanel.Hide();
                    return;
                }

                warningLabel.Text = s;
                warningPanel.Show();
                warningPanel.BringToFront();
            }));
        }

        /// <summary>
        /// Loads the newest assay run by creation date and writes its report to "test.pdf" in the
        /// working folder, going through the same save, print and open steps as a real run.
        /// </summary>
        public static void Main()
        {
            Assay_run ar = (new DatabaseContext(DatabaseConfig.db_connection_string)).Assay_runs.
                OrderByDescending(a => a.Created_date).FirstOrDefault();
            SaveAutomaticReport("test.pdf", (TextReportParser.GetResultsAsStringLists(ar)));
        }

        private void statusButton_Click(object sender, EventArgs e)
        {


        }

        private void startAssayPanel_Click(object sender, EventArgs e)
        {
            // The button is hidden at once, before the device starts, so it cannot be pressed
            // again while the run is queued.
            StartPanelAndLabelVisible(false);

            // dev.Run is handed to the device's queue instead of running on the control's thread.
            dev.queue_call(() =>
            {
                dev.Run();
            });
        }


        private void startAssayPanel_MouseLeave(object sender, EventArgs e)
        {
            // Leaving restores the normal image; entering and pressing swap in the hover and
            // pressed images.
            startAssayPanel.BackgroundImage = Properties.Resources.start_button_v3;
        }

        private void startAssayPanel_MouseEnter(object sender, EventArgs e)
        {
            startAssayPanel.BackgroundImage = Properties.Resources.start_button_hover_v3;
        }

        private void startAssayPanel_MouseDown(object sender, MouseEventArgs e)
        {
            startAssayPanel.BackgroundImage = Properties.Resources.start_button_press_v3;
        }

        private void statusButton_FocusEnter(object sender, System.EventArgs e)
        {
            // Focus entering the status button is handed on to the title label.
            lblDeviceStatusTitle.Focus();
        }
    }
}
