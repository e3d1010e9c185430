/*
 * Handles LIS export when an assay run finishes. HandleLisReporting first writes an internal
 * report through LISFileWriter. It then copies the report to a user file right away if automatic
 * LIS is enabled, or shows an export button for a later ManualExport, which reuses the stored
 * path. Failures are reported through two callbacks that do nothing by default. The static
 * overload writes the internal report for recovered data and reports through the device's logger
 * and message box.
 */
using System;
using System.Text;
using measure.Localisation;
using System.IO;

namespace measure.LIS
{
    public class LISRunningAssay
    {

        string internalReportPath;
        string runNumber;
        uint instrumentSerial;

        /// <summary>
        /// Replaceable UI hooks; the defaults do nothing, so the class works without a UI attached.
        /// </summary>
        public Action<bool> SetExportButtonVisibility = 
            b => { };
        public Action<string,bool> ShowLisInfoText =
            (s,b) => { };

        public LISRunningAssay(string runNumber, uint instrumentSerial, Action<string> exceptionMessageAction)
        {
            this.runNumber = runNumber;
            this.instrumentSerial = instrumentSerial;
            // Replaces the default so that messages reach exceptionMessageAction; the bool
            // argument is ignored.
            this.ShowLisInfoText = (s, b) =>
            {
                if ( exceptionMessageAction != null ) exceptionMessageAction(s);
            };
        }

        /// <summary>
        /// Must run before ManualExport, because it sets internalReportPath.
        /// </summary>
        public void HandleLisReporting()
        {
            internalReportPath = this.WriteInternalReport();
            // An empty path means there were no valid results or writing failed, and that case was
            // already handled in WriteInternalReport.
            if (internalReportPath == "") return;

            try
            {
                if (Properties.Settings.Default.LisAutoEnabled)
                {
                    // This copy does not overwrite, so an existing target file throws and the
                    // failure message is shown.
                    File.Copy(internalReportPath, LISFileWriter.ParseFullUserFilename(internalReportPath, true));
                }
                else
                {
                    SetExportButtonVisibility(true);
                }
            }
            catch (Exception e)
            {
                ShowLisInfoText(LanguageResource.GetString("lis_failed_assay_finished"),true);
                Program.LogError("LIS auto copy failed: " + e.Message);
            }
        }

        public void ManualExport()
        {
            try
            {
                string filepath = LISFileWriter.ParseFullUserFilename(internalReportPath, false);
                // Unlike the automatic copy, a manual export overwrites an existing file.
                File.Copy(internalReportPath, filepath, true);
                SetExportButtonVisibility(false);
                // Fills the #runnumber and #filename placeholders of the localized success text.
                string text = LanguageResource.GetString("lis_successful_assay_finished").Replace("#runnumber", runNumber).Replace("#filename", filepath);
                ShowLisInfoText(text,false);
            }
            catch (Exception e)
            {
                ShowLisInfoText(LanguageResource.GetString("lis_failed_assay_finished"),true);
                Program.LogError("LIS copy failed: " + e.Message);
            }
        }

        private string WriteInternalReport()
        {
            try
            {
                return LISFileWriter.WriteInternalReport( this.instrumentSerial, this.runNumber);
            }
            catch (LISFileWriter.EmptyReportException)
            {
				SetExportButtonVisibility( false );
                Program.LogInfo("LIS internal reporting: No valid results for run " + this.runNumber);
                return "";
            }
            catch (Exception e)
            {
                SetExportButtonVisibility(false);
                ShowLisInfoText( LanguageResource.GetString("lis_internal_auto_failed"), false);
                Program.LogError("LIS automatic export failed: " + e.Message);
                return "";
            }
        }

        public static void WriteInternalReport( device dev, string runNumber)
        {
            try
            {
                LISFileWriter.WriteInternalReport(dev.instrument1.SerialNumber, runNumber);
            }
            catch (LISFileWriter.EmptyReportException)
            {
                dev.tlo1.log.Info("LIS internal reporting (recovered data): No valid results for run number " + runNumber);
            }
            catch (Exception e)
            {
                dev.tlo1.log.Error("LIS internal error (recovered data): " + e.Message);
                dev.message.ShowOk(LanguageResource.GetString("lis_internal_auto_failed"));
            }
        }

    }
}
