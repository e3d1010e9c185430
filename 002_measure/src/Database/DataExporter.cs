/*
 * Copies the chip results of one assay run from the local database into a SharePoint list.
 * StartNew runs Export on a worker thread, and a second thread aborts that worker if it is still
 * running after the configured SpTimeout. Export filters a ChipDataParserV2 by run number and
 * instrument serial, turns each row into a field array, and adds one list item per row. The static
 * constructor reads the credentials from spc.dat once into spToken, as a user name and password
 * separated by '|'. Failures are appended to spdebug.txt and are not passed back to callers.
 */
using Microsoft.SharePoint.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Security.Policy;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace measure.Database
{
    /// <summary>
    /// Exports results to a separate SharePoint site.
    /// </summary>
    public class DataExporter
    {
        /// <summary>
        /// When this is not empty, Export uses it as the target list title instead of the
        /// SPExportList setting.
        /// </summary>
        public static string exportListName = "";
        /// <summary>
        /// This is a relative path, so the log is written to the process's current working
        /// directory.
        /// </summary>
        private static readonly string debugFile = "spdebug.txt";
        /// <summary>
        /// Set only in the static constructor and never changed afterwards. An empty value means no
        /// export is attempted through StartNew(device).
        /// </summary>
        private static readonly string spToken;

        // Top level field names. May look up all the attributees and subnodes, but this is straightforward...
        public static readonly string[] fieldNames = new string[] {
            "run_number", "run_ended", "instrument_serial_number", "lot_id", "chip_serial_number",
            "sample_name", "chip_position", "result", "result2", "result3", "result4", "result5", "result6",
            "qc_result", "qc_result2", "qc_result3", "qc_result4", "qc_result5", "qc_result6",
            "label1_value", "label2_value", "label3_value", "label4_value", "label5_value", "label6_value",
            "label1_conclusion", "label2_conclusion", "label3_conclusion", "label4_conclusion", "label5_conclusion", "label6_conclusion",
            "chip_result_id", "signal_data"
        };

        /// <summary>
        /// Starts two independent exports of the same run; each call gets its own pair of export
        /// and timeout threads.
        /// </summary>
        public static void Main() {
            StartNew("20171109-10", "20100002");
            StartNew("20171109-10", "20100002");
        }

        private static void WriteC() {
            string x = new string("".ToCharArray().ToList().ConvertAll(c => (char)(~c & 0xff)).ToArray());
            System.IO.File.WriteAllText("spc.dat", x, Encoding.UTF8);
        }

        /// <summary>
        /// Any failure to read spc.dat, such as a missing file, is logged and leaves spToken empty
        /// instead of failing the type initializer. Each character is mapped through ~c &amp; 0xff.
        /// </summary>
        static DataExporter() {
            try {
                var s = System.IO.File.ReadAllText("spc.dat", Encoding.UTF8).ToCharArray().ToList().ConvertAll(c => (char)(~c & 0xff));
                spToken = new string(s.ToArray());
            } catch (Exception) {
                LogDebug("SP token not found.");
                spToken = "";
            }
        }


        /// <summary>
        /// On a static method, Synchronized locks on the type, so concurrent export and timeout
        /// threads append whole entries without interleaving them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static void LogDebug(string s, Exception e) {
            // Each entry is one timestamped line. When an exception is given, its message and
            // stack trace follow on separate lines.
            System.IO.File.AppendAllText(debugFile, DateTime.Now.ToString("dd.MM.yyyy HH.mm.ss ") + s + (e == null ? "" : ("\r\n" + e.Message + "\r\n" + e.StackTrace)) + "\r\n");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static void LogDebug(string s) {
            LogDebug(s, null);
        }

        /// <summary>
        /// Returns without doing anything when no credentials were loaded. An exception here, for
        /// example from a null instrument1, is logged and not thrown.
        /// </summary>
        public static void StartNew(device device) {
            try {
                if (spToken == "") return;
                StartNew(device.run_number, device.instrument1.SerialNumber.ToString());
            } catch (Exception e) {
                LogDebug("StartNew export failed: ", e);
            }
        }

        /// <summary>
        /// Returns at once. The export runs on exportThread, and the unnamed timeout thread starts
        /// it, waits for it, and aborts it when needed.
        /// </summary>
        public static void StartNew(string runNumber, string instrumentSerial) {
            Thread exportThread = new Thread(() => {
                try {
                    Export(runNumber, instrumentSerial);
                } catch (Exception e) {
                    LogDebug("Export thread failed: ", e);
                }
            });
            exportThread.Name = "exportThread-" + runNumber + "-" + instrumentSerial;
            new Thread(() => {
                try {
                    exportThread.Start();
                    // Join returns as soon as the export ends, or once SpTimeout has elapsed.
                    exportThread.Join(Properties.Settings.Default.SpTimeout);
                    // A finished export thread is no longer Running, so only an export that is
                    // still in progress is aborted.
                    if (exportThread.ThreadState == ThreadState.Running) {
                        LogDebug("Export timeout triggered. Aborting.");
                        exportThread.Abort();
                    }
                } catch (Exception e) {
                    LogDebug("Timeout thread failed: ", e);
                }
            }) { Name = "timeoutThread-" + runNumber + "-" + instrumentSerial }.Start();
        }

        public static void Export(string runNumber, string instrumentSerial) {
            Export(InitParser(runNumber, instrumentSerial));
        }

        public static ChipDataParserV2 InitParser(string runNumber, string instrumentSerial) {
            ChipDataParserV2 chipDataParser = new ChipDataParserV2();
            // Doubling single quotes keeps the value inside the SQL string literal; for example,
            // O'B becomes 'O''B'. A null run number or serial is turned into an empty string.
            chipDataParser.AddWhereCondition("assay_run.run_number = '" + (runNumber ?? "").Replace("'", "''") + "'");
            chipDataParser.AddWhereCondition("assay_run.instrument_serial_number= '" + (instrumentSerial ?? "").Replace("'", "''") + "'");
            return chipDataParser;
        }

        /// <summary>
        /// Passes each string that Parse returns to the callback, in order. This path never
        /// contacts SharePoint.
        /// </summary>
        public static void ProcessExportColumns(string runNumber, string instrumentSerial, Action<string> a) {
            InitParser(runNumber, instrumentSerial).Parse().ForEach(s => {
                a.Invoke(s);
            });
        }

        /// <summary>
        /// An empty result throws, and the thread in StartNew logs it. After that, each row is sent
        /// with its own ExecuteQuery, so one failed row is logged and the remaining rows are still
        /// sent.
        /// </summary>
        public static void Export(ChipDataParserV2 chipDataParser) {

            var fieldLines = chipDataParser.ParseIntoFields();
            if (fieldLines.Count == 0) {
                throw new Exception("Run not found in database.");
            }

            // If the token contains no '|', the spTokenS[1] lookup throws before any connection is
            // made.
            var spTokenS = spToken.Split('|');
            String userName = spTokenS[0];

            System.Security.SecureString passWord = new System.Security.SecureString();
            spTokenS[1].ToList().ForEach(c => passWord.AppendChar(c));

            using (ClientContext clientContext = new ClientContext(Properties.Settings.Default.SpExportSite)) {

                clientContext.Credentials = new SharePointOnlineCredentials(userName, passWord);
                List oList = clientContext.Web.Lists.GetByTitle(exportListName == "" ? Properties.Settings.Default.SPExportList : exportListName);

                fieldLines.ForEach(line => {
                    try {
                        ListItemCreationInformation itemCreateInfo = new ListItemCreationInformation();
                        ListItem newItem = oList.AddItem(itemCreateInfo);

                        int fieldIndex = 0;
                        fieldNames.ToList().ForEach(fieldName => {
                            // Values are matched to names by position. Each line needs at least as
                            // many entries as fieldNames has, which is 33, in the same order;
                            // otherwise the indexer throws and that row is skipped.
                            newItem[fieldName] = line[fieldIndex++];
                        });
                        newItem.Update();
                        // One round trip per row: the item is only created on the server here.
                        clientContext.ExecuteQuery();
                    }
                    catch (Exception e) {
                        LogDebug("Chip export exception: ", e);
                    }
                });

            }
        }
    }
}
