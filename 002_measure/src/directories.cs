/*
 * Holds the program's fixed folder paths and file name prefixes. Every path is built with
 * Path.Combine from Application.StartupPath; for example, qc_report_path is
 * StartupPath/reports/qc. Static field initializers run before the static constructor, so every
 * path is set by the time its loop runs. The first use of any member therefore makes the report,
 * log and backup folders exist. The name fields hold plain strings that callers join to these
 * folders.
 */
using System.IO;
using System.Windows.Forms;

namespace measure
{
    /// <summary>
    /// The program's folders, all under the program's own folder, and the first parts of the
    /// file names written there. The folders are made on first use when they are missing.
    /// </summary>
    public static class directories
    {
        public static readonly string report_path = Path.Combine(Application.StartupPath, "reports");
        public static readonly string automatic_report_path = Path.Combine(report_path, "automatic");
        public static readonly string archives_report_path = Path.Combine(report_path, "archives");
        public static readonly string qc_report_path = Path.Combine(report_path, "qc");
        public static readonly string raw_data_report_path = Path.Combine(report_path, "raw_data");
        public static readonly string tech_support_report_path = Path.Combine(report_path, "tech_support");
        public static readonly string automatic_lis_report_path = Path.Combine(report_path, "lis");
        public static readonly string device_name_map_path = Path.Combine(report_path, "device_names");

        public static readonly string log_path = Path.Combine(Application.StartupPath, "logs");
        public static readonly string error_log_path = Path.Combine(log_path, "error_logs");
        public static readonly string assay_run_log_path = Path.Combine(log_path, "assay_run_logs");

        public static readonly string backup_path = Path.Combine(Application.StartupPath, "backup");
        public static readonly string report_templates_path = Path.Combine(Application.StartupPath, "templates");
        public static readonly string localisation_path = Path.Combine(Application.StartupPath, "Localisation");
        /// <summary>
        /// Path.Combine with three parts gives StartupPath/install/assays. This folder and the two
        /// above it are not in the creation list, so they are not made here.
        /// </summary>
        public static readonly string assayInstallPath = Path.Combine(Application.StartupPath, "install", "assays");
        public static readonly string analyteInstallPath = Path.Combine(Application.StartupPath, "install", "analytes");

        // File names in log_path (the rolling files of log4net_config.xml).
        public static readonly string measure_log = "measure.log";
        public static readonly string severe_log = "severe.log";
        public static readonly string audit_log = "audit.log";

        // First parts of the report file names.
        public static readonly string automatic_report = "Report";
        public static readonly string archives_report = "Archives";
        public static readonly string qc_report = "QC";
        public static readonly string raw_data_report = "RawData";
        public static readonly string tech_support_report = "TechSupport";
        public static readonly string device_name_map = "DeviceNames";

        /// <summary>
        /// Directory.CreateDirectory does nothing for a folder that already exists, and it makes
        /// any missing parents. So reports and logs are created through their subfolders even
        /// though they are not listed.
        /// </summary>
        static directories()
        {
            // Ten folders are created. backup_path is the only one directly under the program
            // folder.
            foreach (string path in new string[] { automatic_report_path, archives_report_path, qc_report_path,
                raw_data_report_path, tech_support_report_path, automatic_lis_report_path, device_name_map_path,
                error_log_path, assay_run_log_path, backup_path })
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
