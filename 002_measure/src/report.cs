/*
 * Builds spreadsheet and PDF reports from database query results, and packs reports and log files
 * into zip archives that can be mailed over SMTP. any_report runs the report query and rejects
 * results over the row limit. It then reads the rows again from the start and sorts each one into
 * a report_file chosen by report type, assay type and lot; files that fill up are saved at once
 * and the rest at the end. Report, zip and device-name map file names are found by trying numbered
 * candidates on disk until one is free. Tech-support packaging writes a device-name map file, then
 * gathers the log directory and the newest zip archives from the error-log and assay-run log
 * directories. clean_old_reports deletes report files whose names carry the year two years back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FlexCel.Core;
using FlexCel.Render;
using FlexCel.Pdf;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;
using System.Linq;

namespace measure
{
    /// <summary>
    /// Most members work with files and the database directly; only raw_data_row uses the exc
    /// workbook field.
    /// </summary>
    public class report
    {
        /// <summary>
        /// Selects the file-name scheme and folder in get_report_file_names, and decides whether
        /// any_report treats rows as raw data (no lot or assay type) or as result rows.
        /// </summary>
        public enum report_type
        {
            automatic = 0,
            archives = 1,
            qc = 2,
            raw = 3
        };

        /// <summary>
        /// Derived per row by get_report_assay_type. Together with report_type and lot, it decides
        /// which report_file a row is added to.
        /// </summary>
        public enum report_assay_type
        {
            qualitative = 0,
            multiplex_independent = 1,
            multiplex_both = 2,
            multiplex_both_special = 3,
            multiplex_either = 4,
            ad1 = 5,
            ad2 = 6,
            ad3 = 7,
            ad4 = 8,
            ad5 = 9,
            ec = 10,
            oc = 11,
            multiplex_triplex = 12
        };

        /// <summary>
        /// Workbook written by raw_data_row, which starts by setting exc.ActiveSheet. It must be
        /// assigned before that call, or that access throws inside raw_data_row's try and is only
        /// logged.
        /// </summary>
        public ExcelFile exc;

        public measure.conclusions.conclusion conc1 = new measure.conclusions.conclusion(null);

        /// <summary>
        /// Result codes of the report methods. any_report returns ok, too_many_records, or
        /// sql_query_error for any exception raised while reading rows, saving or mailing.
        /// automatic_report always returns ok.
        /// </summary>
        public enum error
        {
            ok = 0,
            could_not_open_report_template_file = 1,
            excel_start_failed = 2,
            could_not_create_worksheet = 3,
            could_not_get_a_range = 4,
            canceled = 5,
            excel_init_failed = 6,
            sql_query_error = 7,
            could_not_create_report_file = 8,
            too_many_records = 9
        }

        public report()
        {
        }

        /// <summary>
        /// Appends every file in the log directory, with no pattern or count limit. Unlike
        /// AddZipLogFiles it does not check that the directory exists, so a missing log directory
        /// makes Directory.GetFiles throw to the caller.
        /// </summary>
        private void add_log_files(List<string> file_names)
        {
            string[] log_files;
            log_files = Directory.GetFiles(directories.log_path);
            if (log_files == null || log_files.Length == 0)
            {
                // no file available
                return;
            }

            // add all log files
            file_names.AddRange(log_files);
        }

        /// <summary>
        /// Applied per directory. The two callers can therefore add up to 20 zip archives to one
        /// tech-support package.
        /// </summary>
        public const int maxLogZipFileCount = 10; // used for tech support

        /// <summary>
        /// Adds the newest archives of dirPath, newest first by file creation time, capped at
        /// maxLogZipFileCount. Example: with 14 zip files present, the 10 most recently created are
        /// appended and 4 are left out. A missing directory adds nothing.
        /// </summary>
        public static void AddZipLogFiles(string dirPath, List<string> list)
        {
            // add all existing assay run + error_log zip files
            if (!Directory.Exists(dirPath))
            {
                // no file available
                return;
            }

            // only take last 10
            list.AddRange(Directory.GetFiles(dirPath, "*.zip")
                            .OrderByDescending(f => new FileInfo(f).CreationTime)
                            .Take(maxLogZipFileCount));
        }

        /// <summary>
        /// Adds the newest error-log zip archives, up to maxLogZipFileCount of them.
        /// </summary>
        private void add_last_error_log_dir(List<string> file_names)
        {
            AddZipLogFiles(directories.error_log_path, file_names);
        }

        /// <summary>
        /// Adds the newest assay-run zip archives, up to maxLogZipFileCount of them.
        /// </summary>
        private void add_last_assay_runs(List<string> file_names)
        {
            AddZipLogFiles(directories.assay_run_log_path, file_names);
        }

        /// <summary>
        /// The order of the list is the order of entries in the zip. The device-name map comes
        /// first, then the plain log files, then the error-log and assay-run archives.
        /// </summary>
        private void make_zip_file_name_list(out List<string> file_names)
        {
            // make a list of files to be added to the zip file
            file_names = new List<string>();

            string device_name_map_file_name = null;
            // When all 99 map names are taken, the name stays null. create_device_name_map_file
            // then logs the failure of its StreamWriter, and make_zip_file skips the null entry
            // because File.Exists returns false for it.
            get_device_name_map_file_name(out device_name_map_file_name);
            create_device_name_map_file(device_name_map_file_name);
            file_names.Add(device_name_map_file_name);

            add_log_files(file_names);
            add_last_error_log_dir(file_names);
            add_last_assay_runs(file_names);
        }

        /// <summary>
        /// Streams each listed file that exists into a new zip file; paths that do not exist are
        /// skipped without notice. The startup folder prefix is stripped from entry names. Example:
        /// with startup folder C:\app, the file C:\app\log\a.txt is stored as log\a.txt, while a
        /// file outside that folder keeps its full path.
        /// </summary>
        private void make_zip_file(string zip_file_name, List<string> file_names)
        {
            using (ZipOutputStream zip_stream = new ZipOutputStream(File.Create(zip_file_name)))
            {
                // SharpZipLib levels run from 0 to 9, so this asks for the strongest compression.
                zip_stream.SetLevel(9);
                // The entries are written with this password, so opening the archive requires it.
                zip_stream.Password = "ZIP_PASSWORD_PLACEHOLDER";

                string startup_dir = Application.StartupPath;

                foreach (string f in file_names)
                {
                    if (File.Exists(f))
                    {
                        ZipEntry entry = new ZipEntry(f.Replace(startup_dir + "\\", ""));
                        // Every entry carries the packaging time, not the source file's own
                        // timestamp.
                        entry.DateTime = DateTime.Now;

                        byte[] buffer = new byte[4096];

                        using (FileStream fs = File.OpenRead(f))//open file to compress
                        {
                            // The length is set before PutNextEntry so that the entry header holds
                            // the size.
                            entry.Size = fs.Length;
                            zip_stream.PutNextEntry(entry);

                            int l = 0;
                            // Read returns 0 at end of file. The final Write of zero bytes adds
                            // nothing, and the loop then ends.
                            do
                            {
                                l = fs.Read(buffer, 0, buffer.Length);
                                zip_stream.Write(buffer, 0, l);
                            } while (l > 0);
                        }
                    }
                }

                // Finish writes the zip's closing directory. Close also closes the FileStream made
                // by File.Create.
                zip_stream.Finish();
                zip_stream.Close();
            }
        }

        /// <summary>
        /// Builds the tech-support archive (map file plus logs) in the tech-support report folder
        /// and returns a localized message with only the file name; no mail is sent here. The audit
        /// entry records the full path.
        /// </summary>
        public string SendLogsToTechnicalSupport(top_level_object tlo1)
        {
            // get zip_file name
            string zip_file_name = null;
            // If today's names 01 to 99 all exist, zip_file_name stays null and File.Create in
            // make_zip_file throws to the caller.
            get_zip_file_name(out zip_file_name);

            // start zip
            List<string> log_file_names;
            make_zip_file_name_list(out log_file_names);
            make_zip_file(zip_file_name, log_file_names);

            tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("audit_report_saved_locally") + " " + zip_file_name);

            string filename = Path.GetFileName(zip_file_name);
            return measure.Localisation.LanguageResource.GetString("technical_support_file_saved1") + " " + filename + " " + measure.Localisation.LanguageResource.GetString("technical_support_file_saved2");
        }

        /// <summary>
        /// Writes one line per device from a new database context: the name, or the text NULL when
        /// it is null, then a space and the serial number. Any exception is logged and not
        /// rethrown, so packaging goes on, possibly without a map file.
        /// </summary>
        private void create_device_name_map_file(string file_name)
        {
            try
            {
                StreamWriter fh = new StreamWriter(file_name);

                DatabaseConfig.GetNewContext().Devices.ToList().ForEach(d =>
                {
                    // Example: a device named A1 with serial 123 gives the line "A1 123".
                    string line = (d.Name ?? "NULL") + " " + d.Serial_number;
                    fh.WriteLine(line);
                    return;
                });

                fh.Close();
            }
            catch (Exception e)
            {
                Program.LogError(e);
            }

        }

        /// <summary>
        /// Same package as SendLogsToTechnicalSupport, with each report's PDF path placed between
        /// the map file and the logs. The archive is only saved locally, and the returned localized
        /// message names the file.
        /// </summary>
        public string send_report_to_technical_support(
            top_level_object tlo1,
            List<report_file> report_file_list, string email_to)
        {
            string startup_dir = Application.StartupPath;

            // get zip_file name
            string zip_file_name = null;
            get_zip_file_name(out zip_file_name);

            // make a list of files to be added to the zip file
            List<string> file_names = new List<string>();

            // add device name mapping to file
            string device_name_map_file_name = null;
            get_device_name_map_file_name(out device_name_map_file_name);
            create_device_name_map_file(device_name_map_file_name);
            file_names.Add(device_name_map_file_name);

            foreach (report_file file_name in report_file_list)
            {
                // PDF paths that were never written are later skipped by make_zip_file, because it
                // checks File.Exists.
                file_names.Add(file_name.save_pdf_report_file);
            }

            add_log_files(file_names);
            add_last_error_log_dir(file_names);
            add_last_assay_runs(file_names);

            // start zip
            make_zip_file(zip_file_name, file_names);

            tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("audit_report_saved_locally") + " " + zip_file_name);

            string filename = Path.GetFileName(zip_file_name);

            return measure.Localisation.LanguageResource.GetString("technical_support_file_saved1") + " " + filename + " " + measure.Localisation.LanguageResource.GetString("technical_support_file_saved2");
        }

        /// <summary>
        /// Zips only the reports' PDF files, with no map file or logs, and mails the archive to
        /// email_to through SendFile. Returns an empty string on success, or the localized
        /// saved-locally message on failure.
        /// </summary>
        public string send_report_to_user(
            top_level_object tlo1,
            List<report_file> report_file_list, string email_to)
        {
            string startup_dir = Application.StartupPath;

            // get zip_file name
            string zip_file_name = null;
            get_zip_file_name(out zip_file_name);

            // make a list of files to be added to the zip file
            List<string> file_names = new List<string>();

            foreach (report_file file_name in report_file_list)
            {
                file_names.Add(file_name.save_pdf_report_file);
            }

            // start zip
            make_zip_file(zip_file_name, file_names);

            // These flags make SendFile use the user subject and, on failure, the user_file_saved
            // message that names email_to.
            bool send_to_tech = false;
            bool send_to_user = true;
            return SendFile(zip_file_name, tlo1, email_to, send_to_tech, send_to_user);

        }

        /// <summary>
        /// Mails file_name as an application/zip attachment through the configured SMTP server.
        /// Returns an empty string on success. On any exception, including a bad address, a bad
        /// port or a send failure, it writes audit lines and returns a localized message saying the
        /// file was kept locally.
        /// </summary>
        public static string SendFile(string file_name, top_level_object tlo1, string email_to,
            bool send_to_tech_support, bool send_to_user)
        {
            try
            {
                System.Net.Mail.MailMessage mm = new System.Net.Mail.MailMessage();
                // An empty email_to throws here, before any sending. The catch then returns the
                // saved-locally message.
                mm.To.Add(email_to);

                // When both flags are true, the user subject set below replaces the tech-support
                // subject, while the tech-support body stays.
                if (send_to_tech_support)
                {
                    mm.Subject = measure.Localisation.LanguageResource.GetString("technical_support_subject");
                    mm.Body = measure.Localisation.LanguageResource.GetString("technical_support_body");
                }

                if (send_to_user)
                {
                    mm.Subject = measure.Localisation.LanguageResource.GetString("user_subject");
                }

                mm.From = new System.Net.Mail.MailAddress(Program.TLOInstance.conf.row.email_genomera);

                System.Net.Mail.Attachment attachment =
                    new System.Net.Mail.Attachment(file_name, @"application/zip");

                mm.Attachments.Add(attachment);

                // An empty port setting keeps 25. Convert.ToInt16 accepts at most 32767, so a
                // value such as 65000 throws OverflowException and ends in the catch.
                int server_port = 25;
                if (Program.TLOInstance.conf.row.email_port.Length > 0)
                {
                    server_port = Convert.ToInt16(Program.TLOInstance.conf.row.email_port);
                }

                System.Net.Mail.SmtpClient smtpClient = 
                    new System.Net.Mail.SmtpClient(
                        Program.TLOInstance.conf.row.email_server,
                        server_port
                    );

                // Explicit credentials are used only when a username is configured, as for short
                // messages. Otherwise the process's Windows credentials are used.
                if (Program.TLOInstance.conf.row.email_username != "")
                {
                    smtpClient.Credentials = new System.Net.NetworkCredential(Program.TLOInstance.conf.row.email_username, Program.TLOInstance.conf.row.email_password);
                }
                else
                {
                    smtpClient.UseDefaultCredentials = true;
                }

                // Send is synchronous. Any failure, such as an unreachable server or refused
                // login, goes to the catch below.
                smtpClient.Send(mm);

                // Only tech-support sends get a success audit line.
                if (send_to_tech_support)
                {
                    tlo1.audit1.Info(file_name + " " + measure.Localisation.LanguageResource.GetString("audit_send_email_tech_support"));
                }

                return "";
            }
            catch (Exception)
            {                
                // Written for every failure, before the branch picks the returned message.
                tlo1.audit1.Info(file_name + " " + measure.Localisation.LanguageResource.GetString("audit_report_saved_locally"));

                if (send_to_tech_support)
                {
                    tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("audit_send_email_tech_support_failed1") + " " + file_name + " " + measure.Localisation.LanguageResource.GetString("audit_send_email_tech_support_failed2"));
                    // Unlike the success-path messages of the packaging methods, this one contains
                    // the full path rather than just the file name.
                    return measure.Localisation.LanguageResource.GetString("technical_support_file_saved1") + " " + file_name + measure.Localisation.LanguageResource.GetString("technical_support_file_saved2");
                }
                else
                {
                    return measure.Localisation.LanguageResource.GetString("user_file_saved1") + " " + file_name + measure.Localisation.LanguageResource.GetString("user_file_saved2") + " " + email_to;
                }
            }
        }

        /// <summary>
        /// Sends lines as a plain-text body with the tech-support subject and no attachment, using
        /// the same SMTP settings as SendFile. Returns an empty string on success, or the localized
        /// failure text followed by the exception message.
        /// </summary>
        public static string SendShortMessage(List<string> lines, top_level_object tlo1, string email_to)
        {
            try
            {
                System.Net.Mail.MailMessage mm = new System.Net.Mail.MailMessage();
                mm.To.Add(email_to);

                mm.Subject = measure.Localisation.LanguageResource.GetString("technical_support_subject");

                mm.From = new System.Net.Mail.MailAddress(Program.TLOInstance.conf.row.email_genomera);

                foreach (string line in lines)
                {
                    // Each line is followed by CRLF. Example: lines "a" and "b" give the body
                    // "a\r\nb\r\n".
                    mm.Body = mm.Body + line + "\r\n";
                }

                int server_port = 25;
                if (Program.TLOInstance.conf.row.email_port.Length > 0)
                {
                    server_port = Convert.ToInt16(Program.TLOInstance.conf.row.email_port);
                }

                System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient(Program.TLOInstance.conf.row.email_server, server_port);
                if (Program.TLOInstance.conf.row.email_username != "")
                {
                    smtpClient.Credentials = new System.Net.NetworkCredential(Program.TLOInstance.conf.row.email_username, Program.TLOInstance.conf.row.email_password);
                }
                else
                {
                    smtpClient.UseDefaultCredentials = true;
                }

                smtpClient.Send(mm);

                return "";
            }
            catch (Exception e)
            {
                string s = e.Message;

                return measure.Localisation.LanguageResource.GetString("short_text_report_send_failed") + " " + e.Message;
            }
        }

        public string MoveToFile(ArrayList lstAssayRunIDs, ArrayList lstChipIDs)
        {
            return "not implemented";
        }

        /// <summary>
        /// The exact string "9999999" becomes "?"; any other input is parsed as an int, and
        /// non-numeric text throws FormatException. The return type is object so that either result
        /// can be stored in a cell.
        /// </summary>
        public Object days_since_last_qc_str(string s)
        {
            if (s == "9999999")
            {
                return "?";
            }
            else
            {
                return Convert.ToInt32(s);
            }
        }

        /// <summary>
        /// A failed conversion gives -666, as with DBNull, text that does not parse, or values
        /// outside the int range. A C# null gives 0 instead, because Convert.ToInt32(null) returns
        /// 0.
        /// </summary>
        public int to_int(object o)
        {
            try
            {
                return Convert.ToInt32(o); // to replace the database null value with -666
            }
            catch
            {
            }

            return -666;
        }

        /// <summary>
        /// Same rule as to_int: failures give -666.0, while a C# null gives 0.0.
        /// </summary>
        public double to_double(object o)
        {
            try
            {
                return Convert.ToDouble(o);
            }
            catch
            {
            }

            return -666;
        }

        /// <summary>
        /// qc, raw and automatic delegate to their own builders. Every other value, in practice
        /// archives, uses prefix-YYYYMMDD-NN in the archives folder. A number is taken only if
        /// neither its .xls nor its .pdf exists, and both outputs stay null when all numbers up to
        /// 9999 are used.
        /// </summary>
        public void get_report_file_names(report_type rt, out string xls, out string pdf, string run_number)
        {
            if (rt == report_type.qc)
            {
                get_qc_report_file_names(out xls, out pdf);
            }
            else
            {
                if (rt == report_type.raw)
                {
                    get_raw_report_file_names(out xls, out pdf, run_number);
                }
                else
                {
                    if (rt == report_type.automatic)
                    {
                        get_automatic_report_file_names(out xls, out pdf, run_number);
                    }
                    else
                    {
                        xls = null;
                        pdf = null;

                        string s_yyyy = string.Format("{0:d4}", DateTime.Now.Year);
                        string s_mm = string.Format("{0:d2}", DateTime.Now.Month);
                        string s_dd = string.Format("{0:d2}", DateTime.Now.Day);
                        string s_date_of_test = s_yyyy + s_mm + s_dd;

                        for (int i = 1; i < 10000; i++)
                        {
                            // The counter is formatted with at least two digits: 1 gives "01", 99
                            // gives "99", and 100 to 9999 keep their own digits.
                            string s_i = string.Format("{0:d2}", i);

                            if (i > 99) { s_i = string.Format("{0:d3}", i); }
                            if (i > 999) { s_i = string.Format("{0:d4}", i); }

                            string xls_name = directories.archives_report_path + @"\" + directories.archives_report + "-" + s_date_of_test + "-" + s_i + ".xls"; ;
                            string pdf_name = directories.archives_report_path + @"\" + directories.archives_report + "-" + s_date_of_test + "-" + s_i + ".pdf";

                            if (!File.Exists(xls_name) && !File.Exists(pdf_name))
                            {
                                xls = xls_name;
                                pdf = pdf_name;
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as the archives branch, in the QC report folder with the QC prefix. Both
        /// outputs stay null after 9999 numbers for the day are taken.
        /// </summary>
        public void get_qc_report_file_names(out string xls, out string pdf)
        {
            xls = null;
            pdf = null;

            string s_yyyy = string.Format("{0:d4}", DateTime.Now.Year);
            string s_mm = string.Format("{0:d2}", DateTime.Now.Month);
            string s_dd = string.Format("{0:d2}", DateTime.Now.Day);
            string s_date_of_test = s_yyyy + s_mm + s_dd;

            for (int i = 1; i < 10000; i++)
            {
                string s_i = string.Format("{0:d2}", i);
                if (i > 99) { s_i = string.Format("{0:d3}", i); }
                if (i > 999) { s_i = string.Format("{0:d4}", i); }

                string xls_name = directories.qc_report_path + @"\" + directories.qc_report + "-" + s_date_of_test + "-" + s_i + ".xls";
                string pdf_name = directories.qc_report_path + @"\" + directories.qc_report + "-" + s_date_of_test + "-" + s_i + ".pdf";

                if (!File.Exists(xls_name) && !File.Exists(pdf_name))
                {
                    xls = xls_name;
                    pdf = pdf_name;
                    return;
                }
            }
        }

        /// <summary>
        /// Names depend on the run number, not the date. The first candidate has no suffix, and
        /// later ones add "-2", "-3" and so on without padding. Only the .pdf is checked. Example:
        /// for run 42, if prefix-42.pdf exists, the result is prefix-42-2.xls and prefix-42-2.pdf.
        /// </summary>
        public void get_automatic_report_file_names(out string xls, out string pdf, string run_number)
        {
            xls = null;
            pdf = null;

            string s_yyyy = string.Format("{0:d4}", DateTime.Now.Year);
            string s_mm = string.Format("{0:d2}", DateTime.Now.Month);
            string s_dd = string.Format("{0:d2}", DateTime.Now.Day);
            string s_date_of_test = s_yyyy + s_mm + s_dd;

            string report_path = directories.automatic_report_path;

            for (int i = 1; i < 10000; i++)
            {
                string s_i = i.ToString();
                string xls_name;
                string pdf_name;

                if (i == 1)
                {
                    xls_name = report_path + @"\" + directories.automatic_report + "-" + run_number + ".xls";
                    pdf_name = report_path + @"\" + directories.automatic_report + "-" + run_number + ".pdf";
                }
                else
                {
                    xls_name = report_path + @"\" + directories.automatic_report + "-" + run_number + "-" + s_i + ".xls";
                    pdf_name = report_path + @"\" + directories.automatic_report + "-" + run_number + "-" + s_i + ".pdf";
                }

                if (!File.Exists(pdf_name))
                {
                    xls = xls_name;
                    pdf = pdf_name;
                    return;
                }
            }
        
        }

        /// <summary>
        /// Built from the raw-data folder, prefix and run number alone, so unlike the other name
        /// builders it never leaves its outputs null.
        /// </summary>
        public void get_raw_report_file_names(out string xls, out string pdf, string run_number)
        {
            xls = null;
            pdf = null;

            string s_yyyy = string.Format("{0:d4}", DateTime.Now.Year);
            string s_mm = string.Format("{0:d2}", DateTime.Now.Month);
            string s_dd = string.Format("{0:d2}", DateTime.Now.Day);
            string s_date_of_test = s_yyyy + s_mm + s_dd;

            string report_path = directories.raw_data_report_path;

            string xls_name = report_path + @"\" + directories.raw_data_report + "-" + run_number + ".xls";
            string pdf_name = report_path + @"\" + directories.raw_data_report + "-" + run_number + ".pdf";

            // There is a single name per run number; a file of an earlier export is replaced.
            xls = xls_name;
            pdf = pdf_name;
            
        }

        /// <summary>
        /// For each report folder, deletes files matching the prefix, a dash, the year two years
        /// before the current one, and a wildcard. A name matches only when its text right after
        /// the prefix starts with that year number.
        /// </summary>
        public static void clean_old_reports()
        {
            // keep reports two years old

            DateTime now = DateTime.Now;
            int year = now.Year - 2;

            // delete automatic reports
            try
            {
                string search_string = directories.automatic_report + "-" + year.ToString() + "*.*";

                string[] automatic_report_file_names = Directory.GetFiles(directories.automatic_report_path, search_string);
                foreach (string file_name in automatic_report_file_names)
                {
                    File.Delete(file_name);
                }
            }
            catch (Exception e)
            {
                Program.LogError(e.Message + "\r\n" + e.StackTrace);
            }

            // delete archive reports
            try
            {
                string search_string = directories.archives_report + "-" + year.ToString() + "*.*";

                string[] archives_report_file_names = Directory.GetFiles(directories.archives_report_path, search_string);
                foreach (string file_name in archives_report_file_names)
                {
                    File.Delete(file_name);
                }
            }
            catch (Exception e)
            {
                Program.LogError(e.Message + "\r\n" + e.StackTrace);
            }

            // delete qc reports
            try
            {
                string search_string = directories.qc_report + "-" + year.ToString() + "*.*";

                string[] qc_report_file_names = Directory.GetFiles(directories.qc_report_path, search_string);
                foreach (string file_name in qc_report_file_names)
                {
                    File.Delete(file_name);
                }
            }
            catch (Exception e)
            {
                Program.LogError(e.Message + "\r\n" + e.StackTrace);
            }

            // delete tech support report
            try
            {
                string search_string = directories.tech_support_report + "-" + year.ToString() + "*.*";

                string[] tech_support_report_file_names = Directory.GetFiles(directories.tech_support_report_path, search_string);
                foreach (string file_name in tech_support_report_file_names)
                {
                    File.Delete(file_name);
                }
            }
            catch (Exception e)
            {
                Program.LogError(e.Message + "\r\n" + e.StackTrace);
            }

            // delete raw data report
            try
            {
                string search_string = directories.raw_data_report + "-" + year.ToString() + "*.*";

                string[] raw_data_report_file_names = Directory.GetFiles(directories.raw_data_report_path, search_string);
                foreach (string file_name in raw_data_report_file_names)
                {
                    File.Delete(file_name);
                }
            }
            catch (Exception e)
            {
                Program.LogError(e.Message + "\r\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Tech-support zip names take the form prefix-YYYYMMDD-NN with NN from 01 to 99 in the
        /// tech-support folder. zip_file stays null when all 99 exist for today.
        /// </summary>
        public void get_zip_file_name(out string zip_file)
        {
            zip_file = null;

            string s_yyyy = string.Format("{0:d4}", DateTime.Now.Year);
            string s_mm = string.Format("{0:d2}", DateTime.Now.Month);
            string s_dd = string.Format("{0:d2}", DateTime.Now.Day);
            string s_date_of_test = s_yyyy + s_mm + s_dd;

            string s_i;
            string zip;

            for (int i = 1; i < 100; i++)
            {
                s_i = string.Format("{0:d2}", i);

                zip = directories.tech_support_report_path + @"\" + directories.tech_support_report + "-" + s_date_of_test + "-" + s_i + ".zip";

                if (!File.Exists(zip))
                {
                    zip_file = zip;
                    return;
                }
            }
        }

        /// <summary>
        /// Map names carry only a counter from 01 to 99, with no date. Each packaging call writes a
        /// new map file under the next free number, and the result stays null once all 99 files
        /// exist.
        /// </summary>
        public void get_device_name_map_file_name(out string device_name_map_file_name)
        {
            device_name_map_file_name = null;

            string map;
            string map_dir = directories.device_name_map_path;              

            for (int i = 1; i < 100; i++)
            {
               string  s_i = string.Format("{0:d2}", i);

               map =  map_dir + @"\" + directories.device_name_map + "-" + s_i + ".txt";

                if (!File.Exists(map))
                {
                    device_name_map_file_name = map;
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the assay type, multiplex interpretation and allelic-discrimination report type
        /// from the current row and maps them to a report_assay_type. Any combination not matched
        /// below ends as qualitative.
        /// </summary>
        private report_assay_type get_report_assay_type(SqlCeResultSet reader, main_form main_form1, report report1)
        {
            int user_sample_type = report1.to_int(reader["user_sample_type"]);

            // Unboxing through (short) needs the column value to be exactly a 16-bit integer.
            // Another numeric type or DBNull throws InvalidCastException, which any_report
            // catches.
            assay_params.assay_type at = (measure.assay_params.assay_type) (short) reader["assay_type"];

            // to_int turns a null column into -666, which matches none of the
            // allelic-discrimination cases, so such rows fall back to qualitative.
            int ad_report_type = report1.to_int(reader["ad_report_type"]);

            assay.e_multiplex_assay_interpretation interpretation = (assay.e_multiplex_assay_interpretation)(short)reader["interpretation"];

            switch (at) 
            {
                case assay_params.assay_type.qualitative:
                case assay_params.assay_type.qualitative_special:
                    return report_assay_type.qualitative;

                case assay_params.assay_type.optical_check:
                    return report_assay_type.oc;

                case assay_params.assay_type.electronic_check:
                    return report_assay_type.ec;

                case assay_params.assay_type.multiplex:
                    switch (interpretation)
                    {
                        case assay.e_multiplex_assay_interpretation.independent:
                            return report_assay_type.multiplex_independent;

                        case assay.e_multiplex_assay_interpretation.both_positive:
                            return report_assay_type.multiplex_both;

                        case assay.e_multiplex_assay_interpretation.both_special:
                            return report_assay_type.multiplex_both_special;

                        case assay.e_multiplex_assay_interpretation.either_positive:
                            return report_assay_type.multiplex_either;

                        case assay.e_multiplex_assay_interpretation.triplex:
                            return report_assay_type.multiplex_triplex;

                        // Interpretation values not listed above are treated as independent.
                        default:
                            return report_assay_type.multiplex_independent;
                    }

                case assay_params.assay_type.allelic_discrimination:
                    switch (ad_report_type)
                    {
                        case 1:
                            return report_assay_type.ad1;

                        case 2:
                            return report_assay_type.ad2;

                        case 3:
                            return report_assay_type.ad3;

                        case 4:
                            return report_assay_type.ad4;

                        case 5:
                            return report_assay_type.ad5;
                    }
                    // An allelic-discrimination report type outside 1 to 5 leaves the switch and
                    // gets qualitative.
                    break;
            }
            return report_assay_type.qualitative;
        }

        /**
         * Checks if a report_file object already exists that can conatin the new test item from reader.
         */
        private report_file get_report_file(
            List<report_file> report_file_list,
            report_type rt,
            report_assay_type rat, 
            top_level_object tlo1,
            query_options opt,
            report report1,
            string lot_id,
            string run_number)
        {
            // The first file in the list whose type_match accepts this report type, assay type and
            // lot is reused. Otherwise a new file is made, given init before any row, and added so
            // later rows find it. Full files are removed from the list by any_report, so the next
            // matching row starts a fresh one.
            foreach (report_file rf in report_file_list)
            {
                if (rf.type_match(rt, rat, lot_id))
                {
                    return rf;
                }
            }

            report_file rf1 = new report_file(tlo1, report1, rt, rat, opt, lot_id, run_number);
            rf1.init();

            report_file_list.Add(rf1);

            return rf1;
        }

        /// <summary>
        /// Builds no report itself. It queues a report_item for a single run (begin and end run
        /// number equal, graphs included) on the main form's report thread and returns ok at once,
        /// so errors from the later build are not returned here.
        /// </summary>
        public error automatic_report(string run_number, top_level_object tlo1,
            bool send_to_user, bool send_to_tech_support, bool auto_print)
        {
            report_type report_type = report_type.automatic;
            query_options report_query_options = new query_options(tlo1);
            report_query_options.scope = true;
            report_query_options.run_number = true;
            report_query_options.begin_run_number = run_number;
            report_query_options.end_run_number = run_number;
            report_query_options.include_graph = true;   // false by default
            report_query_options.automatic = true;

            // PDF printing is turned off whenever the report goes to tech support.
            bool print_pdf = !send_to_tech_support;

            report_item ri = new report_item(tlo1.main_form1, report_query_options, false,
                report_type, send_to_user, send_to_tech_support, auto_print, print_pdf);

            tlo1.main_form1.report_thread_obj.queue_report(ri);

            return error.ok;
        }
        
        /// <summary>
        /// Raw reports take every row. Other reports skip a row whose chip_result_id this
        /// report_file already holds. The check is per report_file object, so one id can still
        /// appear in two different files.
        /// </summary>
        private void AddUniqueRow(report_file reportFile, Dictionary<report_file,List<Guid>> chipResultIds, 
            SqlCeResultSet reader, bool sendToTech, report_assay_type rat)
        {
            
            if (reportFile.ReportType == report_type.raw) 
            {
                reportFile.add_row(reader, sendToTech, rat);
            }
            else 
            {
                // try to only add each chip result once
                Guid chipResultId = (Guid)reader["chip_result_id"];
                if (!chipResultIds.ContainsKey(reportFile) ||
                    !chipResultIds[reportFile].Contains(chipResultId))
                {
                    reportFile.add_row(reader, sendToTech, rat);
                    if (!chipResultIds.ContainsKey(reportFile)) 
                    {
                         chipResultIds.Add(reportFile, new List<Guid>());
                    }
                    chipResultIds[reportFile].Add(chipResultId);
                }
            }
        }

        /// <summary>
        /// Queries with opt, refuses more than row_count_limit rows, then reads rows again from the
        /// start and sorts them into report_files that are saved as PDFs and can be shown or
        /// printed. Afterwards it can mail the PDFs to the user and pack them for tech support.
        /// </summary>
        public error any_report(
            report_type rt,
            top_level_object tlo1,
            query_options opt,
            bool send_to_user,
            bool send_to_tech_support,
            bool auto_print,
            bool start_viewer // if false, PDF files will not be shown
            )
        {
            const int row_count_limit = 500;

            // small summary on main window
            if (rt == report_type.qc)
            {
                tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("creating_qc_report"));
            }

            if (rt == report_type.archives)
            {
                tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("creating_archives_report"));
            }
            
            const int first_row = 17;           // data rows, templates start 16, data rows start 17

            List<report_file> report_file_list = new List<report_file>();
            string sql_query;

            List<SqlCeParameter> sql_params;
            bool is_raw_report = false;
            if (rt == report_type.raw) { is_raw_report = true; }

            // QC reports pass true for the query builder's second argument. sql_params is filled
            // by the builder and added to the command below.
            if (rt == report_type.qc)
            {
                sql_query = opt.select_query_string(tlo1.main_form1, true, is_raw_report, out sql_params, rt);
            }
            else
            {
                sql_query = opt.select_query_string(tlo1.main_form1, false, is_raw_report, out sql_params, rt);
            }

            // The connection is opened before the try. If opening fails, the exception leaves
            // any_report uncaught, before the culture is changed.
            SqlCeConnection cn = new SqlCeConnection(DatabaseConfig.db_connection_string);
            SqlCeCommand cmd = new SqlCeCommand(sql_query, cn);
            cmd.Parameters.AddRange(sql_params.ToArray());

            int sheet_row_count = first_row;
            int chip_sheet_row_start = sheet_row_count;

            if (cn.State == ConnectionState.Closed)
            {
                cn.Open();
            }

            SqlCeResultSet reader = null;
            // The old culture is restored in finally, so the early too_many_records return and the
            // exception path both put it back.
            var oldCult = System.Threading.Thread.CurrentThread.CurrentCulture;
            //Maintaining consistency that private system is always US
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
               
                reader  = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);

                if (reader.HasRows)
                {
                    int i = 0;
                    // Counting pass. It stops once more than row_count_limit (500) rows are seen,
                    // so a query with exactly 500 rows is still accepted. The result set must be
                    // opened Scrollable, because the cursor is moved back afterwards.
                    while ((reader.Read()) && (i <= row_count_limit))
                    {
                        i = i + 1;
                    }
                    if (i > row_count_limit)
                    {
                        tlo1.main_form1.show_main_win_message(measure.Localisation.LanguageResource.GetString("report_too_many_rows"));
                        // Returning inside the try still runs finally, which closes the reader and
                        // the connection.
                        return error.too_many_records;
                    }
                }
                // ReadFirst then ReadPrevious puts the cursor before the first row, so the next
                // Read in the loop below returns row one again.
                reader.ReadFirst();
                reader.ReadPrevious();            

                // Keyed by report_file, it holds the chip result ids already added to each file.
                // AddUniqueRow fills it.
                Dictionary<report_file, List<Guid>> alreadyFoundResults = new Dictionary<report_file,List<Guid>>();
                // Files saved early because they filled up. Their count gives the part number
                // passed to save_and_close.
                List<report_file> full_report_files = new List<report_file>();

                if (reader.HasRows)
                {
                    // After the loop this holds the run number of the last row read. The remaining
                    // files are saved with it: if a query covers runs 7 and 8, they are saved with
                    // 8.
                    string run_number = "";

                    // read the records
                    while ((reader.Read()) && (sheet_row_count < (sheet_row_count - first_row + row_count_limit)))
                    {
                        report_assay_type rat;
                        string lot_id = "";

                        // Raw rows read no lot or assay type. They all share lot "" and
                        // qualitative, so they go into one report_file until it fills.
                        if (is_raw_report == false)
                        {
                            lot_id = (string)reader["lot_id"];
                            rat = get_report_assay_type(reader, tlo1.main_form1, this);
                        }
                        else
                        {
                            rat = report_assay_type.qualitative; // not relevant, just to initialize
                        }

                        run_number = (string)reader["run_number"];

                        // Rows whose assay type has no template for this report type are dropped
                        // without any message.
                        if (report_file.is_valid_template_type(rat, rt))
                        {
                            report_file rf = get_report_file(report_file_list, rt, rat, tlo1, opt, this,
                                lot_id, run_number); 

                            AddUniqueRow(rf, alreadyFoundResults, reader, send_to_tech_support, rat);

                            // A report_file that is full is saved at once and dropped from the
                            // list. The next matching row then makes get_report_file create a new
                            // file with the same type, assay type and lot. Its name takes the part
                            // number after the run number, so a later part of the same run does
                            // not replace it.
                            if (rf.too_many_rows(rat))
                            {
                                // save and remove page
                                rf.save_and_close(start_viewer, run_number + "-" + (full_report_files.Count + 1), auto_print);
                                report_file_list.Remove(rf);
                                full_report_files.Add(rf);
                                rf = null;
                            }
                        }
                    }

                    // save remaining pages
                    foreach (report_file rf in report_file_list)
                    {
                        rf.save_and_close(start_viewer, run_number, auto_print);
                    }

                    // Both lists are empty only when no row had a valid template type.
                    if (report_file_list.Count == 0 && full_report_files.Count == 0) { 
                        tlo1.main_form1.show_main_win_message(measure.Localisation.LanguageResource.GetString("report_no_rows"));
                    }
                    
                    if (send_to_user)
                    {
                        // The files saved earlier because they were full are zipped too; the
                        // mail goes to the logged-in user's address.
                        string s = send_report_to_user(tlo1, full_report_files.Concat(report_file_list).ToList(), new user(tlo1).user_email());

                        if (s != "")
                        {
                            tlo1.main_form1.show_main_win_message(s);
                        }
                    }
                }
                else
                {
                    // An empty result is silent for automatic and raw reports and shows a message
                    // for the others.
                    switch (rt) {
                        case report_type.automatic:
                        case report_type.raw:
                            break;
                        default:
                            tlo1.main_form1.show_main_win_message(measure.Localisation.LanguageResource.GetString("report_no_rows"));
                            break;
                    }
                }

                // This also runs when the query found no rows. The archive then holds only the map
                // file and logs.
                if (send_to_tech_support)
                {
                    string s = send_report_to_technical_support(tlo1, report_file_list, "");
                    if (s != "")
                    {
                        tlo1.main_form1.show_main_win_message(s);
                    }
                }
            }
            catch (Exception e)
            {
                // The user sees only the generic exception text. The message and stack trace go to
                // the log.
                string s1 = measure.Localisation.LanguageResource.GetString("exception");
                string s2 = measure.Localisation.LanguageResource.GetString("error_while_making_report") + " " + e.Message + " " + e.StackTrace;

                tlo1.main_form1.show_main_win_message(s1);
                tlo1.log.Error(s2);

                return error.sql_query_error;
            }
            finally
            {
                // reader is still null when ExecuteResultSet throws.
                if(reader != null) {
                    reader.Close();
                }
                
                cn.Close();
                report_file_list = null;

                System.Threading.Thread.CurrentThread.CurrentCulture = oldCult;
            }

            return error.ok;
        }

        /// <summary>
        /// Writes the raw measurement rows of one assay run, taken from reader's current row, into
        /// the workbook's data sheet. It uses its own query and connection and advances report_row
        /// by ref. FlexCel counts sheets, rows and columns from 1, so this is the third sheet and
        /// row 1 is the top row.
        /// </summary>
        public void raw_data_row(top_level_object tlo1, query_options opt, bool qc, ref int report_row, SqlCeDataReader reader)
        {
            string assay_run_id = reader["assay_run_id"].ToString();
            string sql_query = opt.select_raw_data_query_string(assay_run_id);

            SqlCeConnection cn = new SqlCeConnection(DatabaseConfig.db_connection_string);
            SqlCeCommand cmd = new SqlCeCommand(sql_query, cn);

            if (cn.State == ConnectionState.Closed)
            {
                cn.Open();
            }

            // Opening the connection and running the query happen outside the try, so their errors
            // reach the caller.
            SqlCeDataReader reader_01 = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);

            try
            {
                // all
                exc.ActiveSheet = 3;
                exc.SheetName = measure.Localisation.LanguageResource.GetString("report_data");

                // The graph headers are written only on the first call, when report_row is still
                // 2. If the sub-query returns rows, the header block below rewrites row 1 and
                // replaces these six cells.
                if (report_row == 2)
                {
                    exc.SetCellValue(1, 1, measure.Localisation.LanguageResource.GetString("graph_run_number"));
                    exc.SetCellValue(1, 2, measure.Localisation.LanguageResource.GetString("graph_pos"));
                    exc.SetCellValue(1, 3, measure.Localisation.LanguageResource.GetString("graph_neg"));
                    exc.SetCellValue(1, 4, measure.Localisation.LanguageResource.GetString("graph_pos_fail"));
                    exc.SetCellValue(1, 5, measure.Localisation.LanguageResource.GetString("graph_neg_fail"));
                    exc.SetCellValue(1, 6, measure.Localisation.LanguageResource.GetString("graph_unknown"));
                }

                // This reduces to: not qc, or not last_runs, or run_amount not 0. Only a QC call
                // with last_runs set and run_amount 0 skips the block.
                if (!qc ||
                    (qc && !opt.last_runs) ||
                    (qc && opt.last_runs && !opt.run_amount.Equals(0)))
                {
                    if (reader_01.HasRows)
                    {
                        exc.SetCellValue(1, 1, measure.Localisation.LanguageResource.GetString("report_run_number"));
                        exc.SetCellValue(1, 2, measure.Localisation.LanguageResource.GetString("report_chi"));
                        exc.SetCellValue(1, 3, measure.Localisation.LanguageResource.GetString("report_lab"));
                        exc.SetCellValue(1, 4, measure.Localisation.LanguageResource.GetString("report_exf"));
                        exc.SetCellValue(1, 5, measure.Localisation.LanguageResource.GetString("report_emf"));
                        exc.SetCellValue(1, 6, measure.Localisation.LanguageResource.GetString("report_cycle"));
                        exc.SetCellValue(1, 7, measure.Localisation.LanguageResource.GetString("report_cic"));
                        exc.SetCellValue(1, 8, measure.Localisation.LanguageResource.GetString("report_signal"));
                        exc.SetCellValue(1, 9, measure.Localisation.LanguageResource.GetString("report_light"));
                        exc.SetCellValue(1, 10, measure.Localisation.LanguageResource.GetString("report_flash"));
                        exc.SetCellValue(1, 11, measure.Localisation.LanguageResource.GetString("report_effi"));
                        exc.SetCellValue(1, 12, measure.Localisation.LanguageResource.GetString("report_etime"));
                        exc.SetCellValue(1, 13, measure.Localisation.LanguageResource.GetString("report_block1"));
                        exc.SetCellValue(1, 14, measure.Localisation.LanguageResource.GetString("report_block2"));
                        exc.SetCellValue(1, 15, measure.Localisation.LanguageResource.GetString("report_block3"));
                        exc.SetCellValue(1, 16, measure.Localisation.LanguageResource.GetString("report_peltier"));
                        exc.SetCellValue(1, 17, measure.Localisation.LanguageResource.GetString("report_conveyor"));
                        exc.SetCellValue(1, 18, measure.Localisation.LanguageResource.GetString("report_sealer"));
                        exc.SetCellValue(1, 19, measure.Localisation.LanguageResource.GetString("report_measure"));

                        while (reader_01.Read())
                        {
                            // Data rows are written only when qc is false. In QC mode only the
                            // header row is set.
                            if (qc == false)
                            {
                                // The run number comes from the outer reader, so every raw row of
                                // this run repeats it in column 1.
                                exc.SetCellValue(report_row, 1, reader["run_number"].ToString());
                                exc.SetCellValue(report_row, 2, reader_01["chi"].ToString());
                                exc.SetCellValue(report_row, 3, reader_01["lab"].ToString());
                                exc.SetCellValue(report_row, 4, reader_01["exf"].ToString());
                                exc.SetCellValue(report_row, 5, reader_01["emf"].ToString());
                                exc.SetCellValue(report_row, 6, reader_01["cycle"].ToString());
                                exc.SetCellValue(report_row, 7, reader_01["cic"].ToString());
                                exc.SetCellValue(report_row, 8, reader_01["signal"].ToString());
                                exc.SetCellValue(report_row, 9, reader_01["light"].ToString());
                                exc.SetCellValue(report_row, 10, reader_01["flash"].ToString());
                                exc.SetCellValue(report_row, 11, reader_01["effi"].ToString());
                                exc.SetCellValue(report_row, 12, reader_01["etime"].ToString());
                                exc.SetCellValue(report_row, 13, reader_01["block1"].ToString());
                                exc.SetCellValue(report_row, 14, reader_01["block2"].ToString());
                                exc.SetCellValue(report_row, 15, reader_01["block3"].ToString());
                                exc.SetCellValue(report_row, 16, reader_01["peltier"].ToString());
                                exc.SetCellValue(report_row, 17, reader_01["conveyor"].ToString());
                                exc.SetCellValue(report_row, 18, reader_01["sealer"].ToString());
                                exc.SetCellValue(report_row, 19, reader_01["measure"].ToString());
                                // The caller sees the next free row through ref. Example: starting
                                // at 2 with three raw rows, report_row ends at 5.
                                report_row = report_row + 1;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string s1 = measure.Localisation.LanguageResource.GetString("exception");
                string s2 = "Exception: " + e.Message + e.StackTrace;

                tlo1.main_form1.show_main_win_message(s1);
                tlo1.log.Error(s2);
            }

            // The catch does not rethrow, so these closes run after an exception caught above as
            // well.
            reader_01.Close();
            cn.Close();
        }
    };
}
