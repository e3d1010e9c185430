/*
 * Builds LIS text export files from database results and names them. Each write path creates an
 * LISReport over a GEDatabaseAdapter, runs ConstructReport, checks IsReportEmpty and then calls
 * WriteToFile. The run-number path throws on an empty report, while the archives path shows
 * results and failures in the main window and the log. File names are per-run names from the
 * serial and run number, dated numbered archive names, or a fixed desktop preview name.
 */
using System;
using measure;
using Belnetor.DatabaseMiner;
using System.IO;
using System.Windows.Forms;
using Belnetor.GenomEraCDX;
using measure.Localisation;

namespace measure.LIS
{
    public class LISFileWriter
    {
        /// <summary>
        /// Thrown by the private WriteReport for a report with no content, so WriteInternalReport
        /// and the public WriteReport pass it on instead of writing a file.
        /// </summary>
        public class EmptyReportException : Exception
        {
            public EmptyReportException()
            {

            }
        }
        /// <summary>
        /// Set only while WriteArchivesReport runs; its finally block clears it after success,
        /// early return or failure.
        /// </summary>
        public static LISReport archivesWriteReport;

        public static string ParseFilename(bool isAuto, InstrumentInterface instrument, string runNumber)
        {
            return ParseFilename(isAuto, instrument.SerialNumber, runNumber);
        }
        /// <summary>
        /// Takes characters 4 to 7 of the decimal serial, so the serial must have at least eight
        /// digits or Substring throws; auto mode, serial 12345678 and run R1 give
        /// LIS-A-5678-R1.txt.
        /// </summary>
        public static string ParseFilename(bool isAuto, uint instrumentSerial, string runNumber)
        {
            return "LIS-" +
                (isAuto ? "A" : "M") + "-" +
                (instrumentSerial.ToString().Substring(4, 4)) + "-" +
                runNumber + ".txt";
        }
        /// <summary>
        /// The emptiness check needs ConstructReport to have run first, and it comes before
        /// WriteToFile so no file is created for an empty report.
        /// </summary>
        private static void WriteReport(GEDatabaseAdapter assayAdapter, string filePath)
        {
            LISReport report = new LISReport(assayAdapter, DatabaseConfig.db_connection_string);
            report.ConstructReport();
            if (report.IsReportEmpty) throw new EmptyReportException();
            report.WriteToFile(filePath);
        }
        public static void WriteReport(string runNumber, string filePath)
        {
            GEDatabaseAdapter assayAdapter = new GEDatabaseAdapter();

            assayAdapter.AddRunNumbers(new string[] { runNumber });
            WriteReport(assayAdapter, filePath);
        }

        private static void TryShowPreviewInNotePad()
        {
            // Any failure to start Notepad is swallowed, so a preview already written still counts
            // as successful.
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                {
                    FileName = "notepad.exe",
                    Arguments = ParseFullArchivesPreviewReportFilename()
                });
            }
            catch (Exception)
            {
            }
        }

        private static void HandleOmittedLines(System.Collections.Generic.List<string> omittedLines)
        {
            if (omittedLines.Count == 0) return;
            string filepath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + Path.DirectorySeparatorChar + "LIS-OMITTED.txt";
            System.IO.File.WriteAllLines(filepath, omittedLines.ToArray());
            Program.TLOInstance.main_form1.show_main_win_message("Lines were omitted. They have been saved to file:\r\n" + filepath, false, MessageBoxIcon.Warning);
            
        }

        public static void WriteArchivesReport(GEDatabaseAdapter adapter, main_log log, bool isPreview)
        {
            try
            {
                archivesWriteReport = new LISReport(adapter, DatabaseConfig.db_connection_string);

                // List of lines that have Bidirectional separator in a field. These will be omitted from LIS report and saved to a separate file.
                System.Collections.Generic.List<string> omittedLines = new System.Collections.Generic.List<string>();
                // Only ignore exceptions that are from lines that have bidirectional elements.
                archivesWriteReport.lineExceptionHandler = delegate(Exception lineException, System.Collections.Generic.List<string> lineElements)
                {
                    // Only LisLengthException lines are collected and answered with true; any
                    // other exception is answered with false, meaning not handled here.
                    if (lineException is LISReport.LisLengthException)
                    {
                        char bidirectionalSeparator = Properties.Settings.Default.LisSeparatorChar;
                        // Each field is quoted and the separator also wraps the whole line, so
                        // separator | with fields a and b gives |"a"|"b"|.
                        omittedLines.Add(bidirectionalSeparator + "\"" + String.Join("\"" + bidirectionalSeparator + "\"", lineElements) + "\"" + bidirectionalSeparator);
                        return true;
                    }
                    return false;
                };

                archivesWriteReport.ConstructReport();

                // If the report's requestStop flag is set once construction returns, the method
                // ends with no file and no message.
                if (archivesWriteReport.requestStop) return;

                if (archivesWriteReport.IsReportEmpty)
                {
                    ShowNoResultsMessage();
                    return;
                }

                // Comes after the empty check, so omitted lines are saved and announced only for a
                // report with content, and before the main file is written.
                HandleOmittedLines(omittedLines);

                string filePath = isPreview ? ParseFullArchivesPreviewReportFilename() : ParseFullArchivesReportFilename();
                archivesWriteReport.WriteToFile(filePath);

                if (isPreview)
                {
                    Program.TLOInstance.main_form1.show_main_win_message(LanguageResource.GetString("lis_successful_preview").Replace("#filename", filePath), false, System.Windows.Forms.MessageBoxIcon.Information);
                    TryShowPreviewInNotePad();
                }
                else
                {
                    Program.TLOInstance.main_form1.show_main_win_message(LanguageResource.GetString("lis_successful_archives").Replace("#filename", filePath), false, System.Windows.Forms.MessageBoxIcon.Information);
                }

            }
            catch (Exception ex)
            {
                // Any exception from building, saving omitted lines or writing lands here: the
                // user sees a generic failure and only the exception message is logged.
                Program.TLOInstance.main_form1.show_main_win_message(LanguageResource.GetString("lis_failed_archives"), false, System.Windows.Forms.MessageBoxIcon.Warning);
                log.Error("LIS archives error: " + ex.Message);
            }
            finally
            {
                archivesWriteReport = null;
            }
        }

        public static void ShowNoResultsMessage()
        {
            Program.TLOInstance.main_form1.show_main_win_message(LanguageResource.GetString("report_no_rows"), false, MessageBoxIcon.Information);
        }

        public static string WriteInternalReport(uint instrumentSerial, string runNumber)
        {
            // Internal reports always use the automatic LIS-A name in the automatic report folder;
            // an empty report throws EmptyReportException instead of returning a path.
            string filePath = ParseFullInternalFilename(instrumentSerial, runNumber);
            WriteReport(runNumber, filePath);

            return filePath;
        }

        public static string ParseFullArchivesReportFilename()
        {
            return measure.Properties.Settings.Default.LisExportFolder + Path.DirectorySeparatorChar + ParseArchivesReportFilename();
        }
        public static string ParseFullArchivesPreviewReportFilename()
        {
            return System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + Path.DirectorySeparatorChar + "LIS-P.txt";
        }

        public static string ParseArchivesReportFilename()
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            // The number is one more than the count of export-folder files starting with LIS-D-
            // and today's yyyyMMdd, padded to two digits, so with two such files the name ends in
            // -03.txt.
            string[] files = Directory.GetFiles(measure.Properties.Settings.Default.LisExportFolder, "LIS-D-" + (today) + "*");
            return "LIS-D-" + today + "-" + (files.Length + 1).ToString().PadLeft(2, '0') + ".txt";
        }

        public static string ParseFullInternalFilename(uint instrumentSerial, string runNumber)
        {
            return directories.automatic_lis_report_path + Path.DirectorySeparatorChar + ParseFilename(true, instrumentSerial, runNumber);
        }

        public static string ParseFullUserFilename(string fullInternalFilename, bool isAuto)
        {
            // Swaps LIS-A for LIS-M when isAuto is false and moves the bare file name into the
            // export folder, so .../LIS-A-5678-R1.txt becomes LIS-M-5678-R1.txt there.
            return measure.Properties.Settings.Default.LisExportFolder + Path.DirectorySeparatorChar + Path.GetFileName(fullInternalFilename).Replace("LIS-A", isAuto ? "LIS-A" : "LIS-M");
        }
    }
}
