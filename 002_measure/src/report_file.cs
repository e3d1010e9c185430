/*
 * Fills a FlexCel spreadsheet template with measurement rows and turns it into a report file,
 * usually a PDF. The constructor picks the template from the assay type and report type and works
 * out the output paths. init then opens and localises the template and writes the header, so it
 * must run before any rows are added. add_row routes each result-set row to a writer that matches
 * the assay type and report type, and the graph helpers place label values in chart columns.
 * save_and_close adds the QC conclusions and footnotes, writes the file name into the header,
 * exports the PDF and drops the workbook, which ends the object's use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using FlexCel.XlsAdapter;
using FlexCel.Core;
using FlexCel.Render;
using System.Data;
using measure.Localisation;


namespace measure
{
    public partial class report_file
    {
        public string save_report_file;      // nome XLS salvataggio report, con percorso completo, come specificato dal parametro opzionale qualifier.
        public string save_pdf_report_file;  // nome per esportazione report in PDF
        public FlexCel.Core.ExcelFile excelFile;   // FlexCel
        top_level_object tlo1;             // "GenomEra Super-oggetto".
        report mainReport;                 // "Report importante Padre" =o)
        /// <summary>
        /// Template kind derived from the assay type and report type; it names the template file
        /// and is what type_match compares against.
        /// </summary>
        e_type template_type;
        ArrayList chipIDList = new ArrayList();      // Lista di tutti i Chip ID sul report
        ArrayList assayRunIDList = new ArrayList();  // Lista di tutti gli Assay Run ID sul report

        /// <summary>
        /// Caller's query options; only include_graph is read here, to decide whether the Graph
        /// sheet is filled in and exported.
        /// </summary>
        query_options queryOptions;
        /// <summary>
        /// Adds the footnotes below the last written row when the report is saved.
        /// </summary>
        report_notes reportNotes = new report_notes();
        
        report.report_type reportType;
        report.report_assay_type reportAssayType;
        
        string previous_run_number = "";  // riportato da cdx
        string lot_id;                    // l'identificativo del lotto di prodotti per il tipo di analisi, riportato nel report.
        string base_dir;                  // Directory base di cui ho bisogno per localizzare i template.
        string templates_dir;             // Directory dei Template
        string report_file_name;          // nome file del template di report correntemente attivo
        /// <summary>
        /// Row where data rows start in the template; exposed through FirstReportRowIndex so the
        /// graph rows can be lined up with the data rows.
        /// </summary>
        int firstReportRowIndex;

        /// <summary>
        /// Upper bound on the number of rows used by the report layout.
        /// </summary>
        int max_rows = 76;
        /// <summary>
        /// Next or last row written on the report sheet; save_and_close passes it to add_footnotes,
        /// so the notes go below the rows.
        /// </summary>
        int reportRowIndex;
        int graphReportRowIndex;
        /// <summary>
        /// Running count of accurate results, used with the counters below for the extended
        /// accuracy figures.
        /// </summary>
        int accurate_results = 0;

        // Counters: For extensive report including % accuracy
        int falsePositiveResultCount = 0;
        int falseNegativeResultCount = 0;
        int inconclusiveResultCount = 0;
        int failedResultCount = 0;
        int totalRowCount = 0;
        /// <summary>
        /// Row items collected while rows are added.
        /// </summary>
        List<measure.row_item> rowItemList = new List<measure.row_item>();
        /// <summary>
        /// Created in the constructor with the shared database connection string, so each
        /// report_file has its own reader.
        /// </summary>
        InstrumentParameterReader instrumentParameterReader = null;

        /// <summary>
        /// Names of the templates used by this report.
        /// </summary>
        List<string> template_name_list = new List<string>();

        /// <summary>
        /// Stores the caller's choices and works out the template and output paths. It does not
        /// open the template; init does that. run_number is passed only to get_report_file_names
        /// and is not kept.
        /// </summary>
        public report_file(top_level_object p_god, report p_report, report.report_type p_rt, report.report_assay_type p_rat, query_options p_opt, string p_lot_id, string run_number)
        {
            lot_id = p_lot_id;
            tlo1 = p_god;
            mainReport = p_report;
            queryOptions = p_opt;
            reportAssayType = p_rat;
            reportType = p_rt;
            templates_dir = directories.report_templates_path;
            template_type = get_template_type(reportAssayType, reportType);
            // Example: if the template type is ad1_qc, the path is templates_dir plus
            // "\ad1_qc_template.xls". A template type with no matching file only shows up as an
            // error from init.
            report_file_name = templates_dir + "\\" + template_type.ToString() + "_template.xls";

            // Fills both save paths through out parameters. save_and_close calls this again before
            // writing, so the paths set here are a first value only.
            mainReport.get_report_file_names(reportType, out save_report_file, out save_pdf_report_file, run_number);
            instrumentParameterReader = new InstrumentParameterReader(DatabaseConfig.db_connection_string);
        }

        /// <summary>
        /// Property to get the first report row index. Needed for example to configure the graph row.
        /// </summary>
        public int FirstReportRowIndex
        {
            get { return firstReportRowIndex; }
        }

        /// <summary>
        /// Property telling whether the graph is included in the report.
        /// </summary>
        public bool IncludeGraph
        {
            get { return queryOptions.include_graph; }
        }

        /// <summary>
        /// Property to get the report type.
        /// </summary>
        public report.report_type ReportType
        {
            get { return reportType; }
        }

        // Inizializza questo oggetto report_file.
        public report.error init()
        {
            string error_message;
            try
            {
                // Opens the template read into memory. A missing or unreadable file throws here
                // and is handled below.
                excelFile = new FlexCel.XlsAdapter.XlsFile(report_file_name);
                ReportLocalisator.LocaliseCells(excelFile);
            }
            catch (System.Exception ex)
            {
                // The log entry carries the exception text, while the user sees only the localised
                // message without details.
                error_message = LanguageResource.GetString("error_while_reading_report_template_file") + " " + ex.Message;
                tlo1.main_form1.show_main_win_message(LanguageResource.GetString("error_while_reading_report_template_file"));
                tlo1.log.Info(error_message);
                return report.error.could_not_open_report_template_file;
            }
            // The header is written only after the template has opened; on failure excelFile stays
            // unset and the caller gets an error code instead.
            report_header();
            return report.error.ok;
        }

        /// <summary>
        /// Tells whether the assay type and report type pair has a usable template. EC and OC
        /// archive reports are the only kinds rejected, so callers can filter them out before
        /// building a report_file.
        /// </summary>
        public static bool is_valid_template_type(report.report_assay_type assay_type, report.report_type p_report_type)
        {
            e_type type = get_template_type(assay_type, p_report_type);
            // Same mapping as the constructor uses, so the answer matches the template that would
            // be chosen.
            if ((type == e_type.ec_archives)
                || (type == e_type.oc_archives))
            {
                return false;
            }
            return true;
        }
        // perchè potremmo anche non susare lo stesso template per versioni diverse dell'apparecchio
        // quale template utilizzare per report_type scelto
        public bool type_match(report.report_type p_rt, report.report_assay_type p_rat, string p_lot_id)
        {
            // Decides whether rows of another type can go into this open report. The template type
            // must be the same. For the ad archive and ad QC templates the lot must also match: an
            // ad2 qc report built for lot "A" refuses rows for lot "B", so the caller has to start
            // a new report.
            e_type type = get_template_type(p_rat, p_rt);
            if (type == template_type)
            {
                switch (type)
                {
                    case e_type.ad1_archives:
                    case e_type.ad2_archives:
                    case e_type.ad3_archives:
                    case e_type.ad4_archives:
                    case e_type.ad5_archives:
                    case e_type.ad1_qc:
                    case e_type.ad2_qc:
                    case e_type.ad3_qc:
                    case e_type.ad4_qc:
                    case e_type.ad5_qc:
                        {
                            // Plain string equality: a null lot only matches another null, and
                            // case differences count as a mismatch.
                            if (lot_id == p_lot_id)
                            {
                                return true;
                            }
                            return false;
                        }
                    default:
                        {
                            return true;
                        }
                }
            }
            return false;
        }
        /// <summary>
        /// Finishes the report. The steps run in this order: the QC conclusions, then the footnotes
        /// at the current row, then the file paths are refreshed, then raw reports are saved, then
        /// the header name is written, then the PDF is exported. After it returns excelFile is
        /// null, so the object cannot be saved again.
        /// </summary>
        public void save_and_close(bool start_viewer, string run_number, bool auto_print)
        {
            // The QC calculations and footnotes work on the first sheet, so it is made active
            // before they run.
            excelFile.ActiveSheet = 1;

            // Conclusions for OC_Flu and EC_Flu qc reports have already been added.
            if (reportType == report.report_type.qc)
            {
                // The five ad assay types share one QC conclusion routine; every other assay type
                // of a QC report uses the non-ad one.
                if (reportAssayType == report.report_assay_type.ad1 || reportAssayType == report.report_assay_type.ad2 || reportAssayType == report.report_assay_type.ad3 || reportAssayType == report.report_assay_type.ad4 || reportAssayType == report.report_assay_type.ad5)
                {
                    calc_qc_rows_ad();
                }
                else
                {
                    calc_qc_rows_non_ad();
                }
            }

            // Footnotes go after the rows written so far, so this must come after the QC rows
            // above, which may add rows.
            this.reportNotes.add_footnotes(excelFile, this.reportRowIndex, this.reportType, this.reportAssayType);

            // Alla fine del salvataggio del report forzo un GetReportFileNames cosi in save_report_file trovo il
            // path corretto da utilizzare per scrivere il pdf.
            mainReport.get_report_file_names(reportType, out save_report_file, out save_pdf_report_file, run_number);

            bool isOldReaderVariant = false;

            // Raw reports are written as XLS only and leave the method inside this block, without
            // a header name or PDF.
            if (reportType == report.report_type.raw || isOldReaderVariant)
            {
                try
                {
                    // Removes an older file with the same name first. A failure, such as the file
                    // not existing, is ignored, and any real problem shows up when saving.
                    File.Delete(save_report_file);
                }
                catch (System.Exception)
                {
                    // Just try...
                }
                // Saving is tried up to five times with a 100 ms pause after each failure but the
                // last; if every attempt fails the last exception is passed on to the caller.
                for (int i = 0; i < 5; ++i)
                {
                    try
                    {
                        excelFile.Save(save_report_file);
                    }
                    catch (System.Exception)
                    {
                        if (i == 4)
                        {
                            throw;
                        }
                        System.Threading.Thread.Sleep(100);
                        continue;
                    }
                    break;
                }
                // Only raw reports stop here; for them the workbook is released without PDF
                // export.
                if (reportType == report.report_type.raw)
                {
                    this.excelFile = null;
                    return;
                }
            }



            // The cell that shows the PDF name depends on the template layout. Example: EC with a
            // QC report writes row 11, column 2. EC with an automatic report fails all three
            // specific tests and falls to the last branch, row 12, column 2.
            if (this.reportAssayType == report.report_assay_type.ec
                && this.reportType != report.report_type.automatic)       // Different cell for EC.
            {
                excelFile.ActiveSheet = 1;
                excelFile.SetCellValue(11, 2, save_pdf_report_file); // Report name is displayed in report header
            }
            else if (this.reportAssayType == report.report_assay_type.oc
                && this.reportType == report.report_type.automatic)
            {
                excelFile.ActiveSheet = 1;
                excelFile.SetCellValue(11, 3, save_pdf_report_file); // Report name is displayed in report header
            }
            else if (this.reportAssayType == report.report_assay_type.oc
                && this.reportType == report.report_type.qc)
            {
                excelFile.ActiveSheet = 1;
                excelFile.SetCellValue(12, 3, save_pdf_report_file); // Report name is displayed in report header
            }
            else if ((this.reportAssayType == report.report_assay_type.qualitative 
                      || this.reportAssayType == report.report_assay_type.ad1
                      || this.reportAssayType == report.report_assay_type.ad2
                      || this.reportAssayType == report.report_assay_type.ad3
                      || this.reportAssayType == report.report_assay_type.ad4
                      || this.reportAssayType == report.report_assay_type.ad5
                      || this.reportAssayType == report.report_assay_type.multiplex_triplex
                      || this.reportAssayType == report.report_assay_type.multiplex_both_special
                      || this.reportAssayType == report.report_assay_type.multiplex_independent
                      || this.reportAssayType == report.report_assay_type.multiplex_either
                      || this.reportAssayType == report.report_assay_type.multiplex_both)
                && reportType == report.report_type.automatic)
            {
                excelFile.ActiveSheet = 1;
                excelFile.SetCellValue(11, 2, save_pdf_report_file); // Report name is displayed in report header
            }
            else
            {
                // Default header cell for every combination not named above, including the QC and
                // archive reports of qualitative, ad and multiplex assays.
                excelFile.ActiveSheet = 1;
                excelFile.SetCellValue(12, 2, save_pdf_report_file); // Report name is displayed in report header
            }

            // Automatic reports never fill the Graph sheet, even when the option is set.
            if (queryOptions.include_graph && reportType != report.report_type.automatic)
            {
                try
                {
                    // Selecting a sheet by name throws if the template has no Graph sheet. The
                    // catch below then skips the date and name, and the main export goes on.
                    excelFile.ActiveSheetByName = "Graph";
                    excelFile.SetCellValue(13, 1, LanguageResource.GetString("report_date"));
                    excelFile.SetCellValue(13, 2, System.DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                    excelFile.SetCellValue(12, 2, save_pdf_report_file); // Report name is displayed in report header
                }
                catch (System.Exception)
                {
                    // Do nothing -- what can be done anyway?
                }
            }

            // PDF Export !!
            try
            {
                // Same delete-first pattern as the XLS save. A file held open elsewhere makes the
                // FileStream below fail, and that failure reaches the caller.
                File.Delete(save_pdf_report_file);
            }
            catch (System.Exception)
            {
                // Just try...
            }
            // The exporter writes into the stream opened with FileMode.Create, which replaces any
            // file left in place.
            FlexCelPdfExport pdf = new FlexCelPdfExport(this.excelFile);
            FileStream stream = new FileStream(save_pdf_report_file, FileMode.Create);
            pdf.BeginExport(stream);

            // The graph block above may have left the Graph sheet active, so sheet 1 is selected
            // again before the first export.
            this.excelFile.ActiveSheet = 1;
            pdf.ExportSheet();              // Only prints ACTIVE sheet

            // Same test as the graph header block. The Graph sheet is exported as a second part of
            // the same PDF, after the main sheet.
            if (reportType != report.report_type.automatic && queryOptions.include_graph)
            {
                try
                {
                    excelFile.ActiveSheetByName = "Graph";
                    pdf.ExportSheet(); // Only prints ACTIVE sheet
                }
                catch (System.Exception)
                {
                    // No graph sheet found -- no graph printed.
                }
            }

            // EndExport must come before the stream is closed, so the PDF is complete on disk
            // before the viewer or printer opens it.
            pdf.EndExport();
            stream.Close();
            
            // Start the visualizer
            if (start_viewer)
            {
                start_process(save_pdf_report_file);
            }
            // Viewing and printing are independent, so both can run for the same PDF.
            if (auto_print)
            {
                print(save_pdf_report_file);
            }
            // Releases the workbook; any later call that uses excelFile fails with a
            // NullReferenceException.
            this.excelFile = null;
        }


        /// <summary>
        /// Writes the four a1, a2, c1 and c2 line values of an ad assay to the chart data sheet.
        /// For all other assay types it does nothing.
        /// </summary>
        public void set_ad_lines(SqlCeDataReader reader)
        {
            if (reportAssayType == report.report_assay_type.ad1 
                || reportAssayType == report.report_assay_type.ad2 || reportAssayType == report.report_assay_type.ad3 || reportAssayType == report.report_assay_type.ad4 || reportAssayType == report.report_assay_type.ad5)
            {
                // The values go to GraphData, column AG, rows 9 to 12 in the order a1, a2, c1, c2.
                // The first sheet is made active again afterwards so later row writes land on the
                // report sheet.
                this.excelFile.ActiveSheetByName = "GraphData";
                // Unboxing to double requires these columns to hold doubles; a DBNull or another
                // numeric type throws InvalidCastException.
                double a1y = (double)reader["a1"];
                double a2y = (double)reader["a2"];
                double c1y = (double)reader["c1"];
                double c2y = (double)reader["c2"];
                this.excelFile.SetCellValue(9, col("AG"), a1y);
                this.excelFile.SetCellValue(10, col("AG"), a2y);
                this.excelFile.SetCellValue(11, col("AG"), c1y);
                this.excelFile.SetCellValue(12, col("AG"), c2y);
                this.excelFile.ActiveSheet = 1;
            }
        }


        /// <summary>
        /// The positive, negative and valid results must all be QC_passed, or the result is
        /// QC_failed.
        /// </summary>
        public static measure.conclusions.e_qc_result get_oc_qc_result(SqlCeResultSet reader)
        {
            // The three results are read as short values. The first stays a short and is compared
            // against the enum value cast to short, which gives the same test as the other two.
            short qc_result_1 = (short)reader["qc_result"]; // Result for "Positive"
            measure.conclusions.e_qc_result qc_result_2 = (measure.conclusions.e_qc_result)(short)reader["qc_result2"]; // Result for "Negative"
            measure.conclusions.e_qc_result qc_result_3 = (measure.conclusions.e_qc_result)(short)reader["qc_result3"]; // Result for "Valid"

            measure.conclusions.e_qc_result qc_result = measure.conclusions.e_qc_result.QC_failed;
            // Passed only when all three are QC_passed. Example: passed, passed, failed gives
            // QC_failed, and so does any value that is neither passed nor failed.
            if (qc_result_1 == (short)measure.conclusions.e_qc_result.QC_passed
                && qc_result_2 == measure.conclusions.e_qc_result.QC_passed 
                && qc_result_3 == measure.conclusions.e_qc_result.QC_passed)
            {
                qc_result = measure.conclusions.e_qc_result.QC_passed;
            }
            return qc_result;
        }

        /// <summary>
        /// Routes one result-set row to the writer for its assay type and report type. The report
        /// type is the one fixed at construction, while rat_add comes with each row. Raw reports
        /// are handled first whatever the assay type. A combination with no branch, such as EC
        /// archives, adds nothing and raises no error.
        /// </summary>
        public void add_row(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
        {
            // Prepend common columns

            if (reportType == report.report_type.raw)
            {
                // Common raw query
                add_row_raw_data(reader);
                return;                
            }
            else if (rat_add == report.report_assay_type.multiplex_triplex)
            {
                // Triplex plugin for method-specific output
                try
                {
                    // The handler name is built from the report type name. Example: a qc report
                    // calls add_row_multiplex_triplex_qc. The method must be a private or
                    // otherwise non-public instance method taking the reader, the flag and the
                    // assay type, in that order.
                    string call = "add_row_multiplex_triplex_" + this.reportType.ToString();
                    // If no method has that name, GetMethod returns null and Invoke throws a
                    // NullReferenceException. An exception thrown inside the handler arrives
                    // wrapped in TargetInvocationException. Either way it is logged and passed on
                    // to the caller.
                    GetType().GetMethod(call, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, new object[] { reader, send_to_tech_support, rat_add });
                }
                catch (System.Exception ex)
                {
                    tlo1.log.Error("Exception while calling add_row_triplex_" + this.reportType.ToString() + ". "
                        + ex.Message + " " + ex.StackTrace);
                    throw ex;
                }
            }
            else if (rat_add == report.report_assay_type.qualitative && reportType == report.report_type.archives)
            {
                // Qualitative assays have a separate writer for each of the three report types.
                add_row_qualitative_archives(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.qualitative && reportType == report.report_type.qc)
            {
                add_row_qualitative_qc(reader, send_to_tech_support, rat_add);
                return; 
            }
            else if (rat_add == report.report_assay_type.qualitative && this.reportType == report.report_type.automatic)
            {
                add_row_qualitative_automatic(reader, send_to_tech_support, rat_add);
                return; 
            }
            else if (rat_add == report.report_assay_type.ad1 && reportType == report.report_type.archives)
            {
                // The ad1 writers serve all five ad assay types. rat_add is passed through so the
                // writer can tell which one it is handling.
                add_row_ad1_archives(reader, send_to_tech_support, rat_add);
                return;                    
            }
            else if (rat_add == report.report_assay_type.ad1 && reportType == report.report_type.qc)
            {
                add_row_ad1_qc(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad2 && reportType == report.report_type.archives)
            {
                add_row_ad1_archives(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad2 && reportType == report.report_type.qc)
            {
                add_row_ad1_qc(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad3 && reportType == report.report_type.archives)
            {
                add_row_ad1_archives(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad3 && reportType == report.report_type.qc)
            {
                add_row_ad1_qc(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad4 && reportType == report.report_type.archives)
            {
                add_row_ad1_archives(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad4 && reportType == report.report_type.qc)
            {
                add_row_ad1_qc(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad5 && reportType == report.report_type.archives)
            {
                add_row_ad1_archives(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad5 && reportType == report.report_type.qc)
            {
                add_row_ad1_qc(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad1 && reportType == report.report_type.automatic)
            {
                add_row_ad1_automatic(reader, send_to_tech_support, rat_add);
                return;                    
            }
            else if (rat_add == report.report_assay_type.ad2 && reportType == report.report_type.automatic)
            {
                add_row_ad1_automatic(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad3 && reportType == report.report_type.automatic)
            {
                add_row_ad1_automatic(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad4 && reportType == report.report_type.automatic)
            {
                add_row_ad1_automatic(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.ad5 && reportType == report.report_type.automatic)
            {
                add_row_ad1_automatic(reader, send_to_tech_support, rat_add);
                return;                
            }
            else if (rat_add == report.report_assay_type.multiplex_either && reportType == report.report_type.archives)
            {
                add_row_multiplex_either_archives(reader, send_to_tech_support, rat_add);
                return; 
            }
            else if (rat_add == report.report_assay_type.multiplex_either && reportType == report.report_type.qc) 
            {
                // QC rows for multiplex_either use the qualitative QC writer, and so do the
                // multiplex_both QC rows further down.
                add_row_qualitative_qc(reader, send_to_tech_support, rat_add);
                return; 
            }
            else if (rat_add == report.report_assay_type.multiplex_either && this.reportType == report.report_type.automatic)
            {
                add_row_multiplex_either_automatic(reader, send_to_tech_support, rat_add);
                return; 
            }
            else if (rat_add == report.report_assay_type.multiplex_independent && reportType == report.report_type.archives)
            {
                add_row_multiplex_independent_archives(reader, send_to_tech_support, rat_add);
                return; 
            }

            else if (rat_add == report.report_assay_type.multiplex_independent && reportType == report.report_type.qc) 
            {
                add_row_multiplex_independent_qc(reader, send_to_tech_support, rat_add);
                return; 
            }
            else if (rat_add == report.report_assay_type.multiplex_independent && this.reportType == report.report_type.automatic)
            {
                add_row_multiplex_independent_automatic(reader, send_to_tech_support, rat_add);
                return; 
            }
            else if (rat_add == report.report_assay_type.multiplex_both && reportType == report.report_type.archives)
            {
                add_row_multiplex_both_archives(reader, send_to_tech_support, rat_add);
                return;
            }
            else if (rat_add == report.report_assay_type.multiplex_both && reportType == report.report_type.qc) 
            {
                add_row_qualitative_qc(reader, send_to_tech_support, rat_add);
                return;
            }
            else if (rat_add == report.report_assay_type.multiplex_both && this.reportType == report.report_type.automatic)
            {
                add_row_multiplex_both_automatic(reader, send_to_tech_support, rat_add);
                return; 
            }
            else if (rat_add == report.report_assay_type.multiplex_both_special && reportType == report.report_type.archives)
            {
                add_row_multiplex_both_special_archives(reader, send_to_tech_support, rat_add);
                return;
            }
            else if (rat_add == report.report_assay_type.multiplex_both_special && reportType == report.report_type.qc) 
            {
                add_row_multiplex_both_special_qc(reader, send_to_tech_support, rat_add);
                return; 
            }
            else if (rat_add == report.report_assay_type.multiplex_both_special && this.reportType == report.report_type.automatic)
            {
                add_row_multiplex_both_special_automatic(reader, send_to_tech_support, rat_add);
                return; 
            }
            else if (rat_add == report.report_assay_type.ec && reportType == report.report_type.automatic)
            {
                // EC and OC writers take only the reader; they do not get the tech-support flag or
                // the assay type.
                add_row_ec_automatic(reader);
                return;
            }
            else if (rat_add == report.report_assay_type.ec && reportType == report.report_type.qc)
            {
                add_row_ec_qc(reader);
                return;
            }
            else if (rat_add == report.report_assay_type.oc && reportType == report.report_type.automatic)
            {
                add_row_oc_automatic(reader);
                return;
            }
            else if (rat_add == report.report_assay_type.oc && reportType == report.report_type.qc)
            {
                add_row_oc_qc(reader);
                return;
            }
            // Reached only when no branch matched; the row is dropped without a message.
            return;
        }

        /// <summary>
        /// Places one row's label value in the graph sheet columns for its sample type and
        /// conclusion. Each column stands for one series on the chart. A result that does not fit
        /// its control type, such as a negative positive control, is written to more than one
        /// column.
        /// </summary>
        private void set_graph_sheet_row_multiplex_both(int report_row, measure.conclusions.e_conclusion s_result, measure.conclusions.e_user_sample_type s_sample_type, double labelx_value, double label3_value)
        {
            // Positive control: positive goes to C; negative goes to L and Q; borderline goes to
            // G, Q and L. Any other conclusion leaves the row empty.
            if (s_sample_type == measure.conclusions.e_user_sample_type.positive_ctrl)
            {
                if (s_result == measure.conclusions.e_conclusion.positive)
                {
                    this.excelFile.SetCellValue(report_row, col("C"), labelx_value);
                }
                if (s_result == measure.conclusions.e_conclusion.negative)
                {
                    // For a negative control the columns mirror the positive case, one column to
                    // the right: D, M and R, and H.
                    this.excelFile.SetCellValue(report_row, col("L"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("Q"), labelx_value);
                }
                if (s_result == measure.conclusions.e_conclusion.borderline)
                {
                    this.excelFile.SetCellValue(report_row, col("G"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("Q"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("L"), labelx_value);
                }
            }
            if (s_sample_type == measure.conclusions.e_user_sample_type.negative_ctrl)
            {
                if (s_result == measure.conclusions.e_conclusion.negative)
                {
                    this.excelFile.SetCellValue(report_row, col("D"), labelx_value);
                }
                if (s_result == measure.conclusions.e_conclusion.positive)
                {
                    this.excelFile.SetCellValue(report_row, col("M"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("R"), labelx_value);
                }
                if (s_result == measure.conclusions.e_conclusion.borderline)
                {
                    this.excelFile.SetCellValue(report_row, col("H"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("R"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("M"), labelx_value);
                }
            }
            // A PCR inhibition or failed unknown is not plotted, so that row stays blank on the
            // chart.
            if (s_sample_type == measure.conclusions.e_user_sample_type.unknown_qualitative)
            {
                // Don't report with "Valid" result. Instead there will be a "Failed" in the Plot column.
                if (s_result != measure.conclusions.e_conclusion.pcr_inhibition && s_result != measure.conclusions.e_conclusion.failed)
                {
                    // A borderline unknown is written to column 6 as well as column 2, so it shows
                    // in both series.
                    if (s_result == measure.conclusions.e_conclusion.borderline)
                    {
                        this.excelFile.SetCellValue(report_row, 6, labelx_value);
                    }
                    this.excelFile.SetCellValue(report_row, 2, labelx_value);
                }
            }
        }

        /// <summary>
        /// Two-channel version of the placement rules. Channel 1-2 uses labelx_value in columns C
        /// to R, and channel 3-4 uses label3_value in columns V to AL, with the same pattern
        /// shifted to the right. Each channel has its own sample type and conclusion, so one row
        /// can put values in both blocks.
        /// </summary>
        private void set_graph_sheet_row_multiplex_independent(int report_row, String pallura, String pallura2, measure.conclusions.e_conclusion s_result, measure.conclusions.e_conclusion s_result2, measure.conclusions.e_user_sample_type s_sample_type, measure.conclusions.e_user_sample_type s_sample_type2, double labelx_value, double label3_value)
        {
            // Channel 1-2
            if (s_sample_type == measure.conclusions.e_user_sample_type.positive_ctrl)
            {
                if (s_result == measure.conclusions.e_conclusion.positive)
                {
                    this.excelFile.SetCellValue(report_row, col("C"), labelx_value);
                }
                if (s_result == measure.conclusions.e_conclusion.negative)
                {
                    this.excelFile.SetCellValue(report_row, col("L"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("Q"), labelx_value);
                }
                if (s_result == measure.conclusions.e_conclusion.borderline)
                {
                    this.excelFile.SetCellValue(report_row, col("G"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("Q"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("L"), labelx_value);
                }
            }
            // Channel 3-4
            if (s_sample_type2 == measure.conclusions.e_user_sample_type.positive_ctrl)
            {
                // Positive control on channel 3-4: positive goes to W; negative goes to AF and AK;
                // borderline goes to AA, AF and AK.
                if (s_result2 == measure.conclusions.e_conclusion.positive)
                {
                    this.excelFile.SetCellValue(report_row, col("W"), label3_value);
                }
                if (s_result2 == measure.conclusions.e_conclusion.negative)
                {
                    this.excelFile.SetCellValue(report_row, col("AF"), label3_value);
                    this.excelFile.SetCellValue(report_row, col("AK"), label3_value);
                }
                if (s_result2 == measure.conclusions.e_conclusion.borderline)
                {
                    this.excelFile.SetCellValue(report_row, col("AA"), label3_value);
                    this.excelFile.SetCellValue(report_row, col("AF"), label3_value);
                    this.excelFile.SetCellValue(report_row, col("AK"), label3_value);
                }
            }
            // Channel 1-2
            if (s_sample_type == measure.conclusions.e_user_sample_type.negative_ctrl)
            {
                if (s_result == measure.conclusions.e_conclusion.negative)
                {
                    this.excelFile.SetCellValue(report_row, col("D"), labelx_value);
                }
                if (s_result == measure.conclusions.e_conclusion.positive)
                {
                    this.excelFile.SetCellValue(report_row, col("M"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("R"), labelx_value);
                }
                if (s_result == measure.conclusions.e_conclusion.borderline)
                {
                    this.excelFile.SetCellValue(report_row, col("H"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("R"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("M"), labelx_value);
                }
            }
            // Channel 3-4
            if (s_sample_type2 == measure.conclusions.e_user_sample_type.negative_ctrl)
            {
                if (s_result2 == measure.conclusions.e_conclusion.positive)
                {
                    this.excelFile.SetCellValue(report_row, col("AG"), label3_value);
                    this.excelFile.SetCellValue(report_row, col("AL"), label3_value);
                }
                if (s_result2 == measure.conclusions.e_conclusion.negative)
                {
                    this.excelFile.SetCellValue(report_row, col("X"), label3_value);
                }
                if (s_result2 == measure.conclusions.e_conclusion.borderline)
                {
                    this.excelFile.SetCellValue(report_row, col("AB"), label3_value);
                    this.excelFile.SetCellValue(report_row, col("AG"), label3_value);
                    this.excelFile.SetCellValue(report_row, col("AL"), label3_value);
                }
            }
            // Channel 1-2
            if (s_sample_type == measure.conclusions.e_user_sample_type.unknown_qualitative)
            {
                // Don't report with "Valid" result. Instead there will be a "Failed" in the Plot column.
                if (reportType != report.report_type.qc && s_result != measure.conclusions.e_conclusion.pcr_inhibition && s_result != measure.conclusions.e_conclusion.failed)
                {
                    // Unknown samples are plotted only outside QC reports. A borderline one also
                    // goes to column 6.
                    if (s_result == measure.conclusions.e_conclusion.borderline)
                    {
                        this.excelFile.SetCellValue(report_row, 6, labelx_value);
                    }
                    this.excelFile.SetCellValue(report_row, 2, labelx_value);
                }
            }
            // Channel 3-4
            if (s_sample_type2 == measure.conclusions.e_user_sample_type.unknown_qualitative)
            {
                // Same rule for channel 3-4, with V as the main column and Z for borderline.
                if (reportType != report.report_type.qc && s_result2 != measure.conclusions.e_conclusion.pcr_inhibition && s_result2 != measure.conclusions.e_conclusion.failed)
                {
                    if (s_result2 == measure.conclusions.e_conclusion.borderline)
                    {
                        this.excelFile.SetCellValue(report_row, col("Z"), label3_value);
                    }
                    this.excelFile.SetCellValue(report_row, col("V"), label3_value);
                }
            }
        }
        /// <summary>
        /// Places a triplex label value using the marker letters in plotString. graphIndex picks
        /// one of two sections of the graph sheet, each 20 columns wide.
        /// </summary>
        private void set_graph_sheet_row_multiplex_triplex(
            int report_row,
            string plotString,
            measure.conclusions.e_qc_result qcResult,
            double labelValue,
            int graphIndex)
        {
            // An empty marker string means there is nothing to plot for this row. A null string
            // would throw on Contains below.
            if (plotString == "")
            {
                return;
            }
            // Only indexes 0 and 1 are allowed; anything else would shift the values past the two
            // sections.
            if (graphIndex < 0 || graphIndex > 1)
            {
                throw new System.ArgumentException("Illegal graph index (must be 0 or 1): " + graphIndex);
            }

            // Example: graphIndex 1 gives offset 20. A plotString of "DC" then writes columns 22
            // and 26.
            int plotColumnOffset = graphIndex * 20; // 20 columns per section => offset zero or twenty.

            // Contains searches for substrings, so the order of the letters makes no difference.
            // "D" wins over all the other markers.
            if (plotString.Contains("D")) // All triplex graphs have "D" positive marker: Flu VÃrus A positive, FluC positive, Flu Type A "Any" positive.
            {
                this.excelFile.SetCellValue(report_row, 2 + plotColumnOffset, labelValue);
                

                if (plotString.Contains("C"))
                {
                    this.excelFile.SetCellValue(report_row, 6 + plotColumnOffset, labelValue);
                }
            }
            else // Flu A Type (H1 or H3) hits
            {
                // A "-" moves the columns one place to the right. Example: "-F" with graphIndex 0
                // gives offset 1 and writes columns 4, 13 and 18.
                if (plotString.Contains("-"))
                {
                    plotColumnOffset += 1;
                }
                // Written for every non-"D" marker string, including one with no known letter.
                this.excelFile.SetCellValue(report_row, 3 + plotColumnOffset, labelValue);
                if (plotString.Contains("F"))
                {
                    this.excelFile.SetCellValue(report_row, 12 + plotColumnOffset, labelValue);
                    this.excelFile.SetCellValue(report_row, 17 + plotColumnOffset, labelValue);
                }
                if (plotString.Contains("C"))
                {
                    this.excelFile.SetCellValue(report_row, 7 + plotColumnOffset, labelValue);
                }
            }
        }
        /// <summary>
        /// Places values from the marker characters in pallura (channel 1-2, labelx_value) and
        /// pallura2 (channel 3-4, label3_value) instead of from conclusions. Several markers in one
        /// string set several cells. Both strings must be non-null for the sample types handled
        /// here.
        /// </summary>
        private void set_graph_sheet_row_multiplex_both_special(int report_row, String pallura, String pallura2, measure.conclusions.e_user_sample_type s_sample_type, double labelx_value, double label3_value)
        {
            if (s_sample_type == measure.conclusions.e_user_sample_type.positive_ctrl)
            {
                // Positive control: '+' goes to C, 'F' goes to L and Q, and 'C' goes to G, Q and
                // L. The second channel follows the same pattern in W, AF and AK, and AA.
                if (pallura.Contains('+'))
                {
                    this.excelFile.SetCellValue(report_row, col("C"), labelx_value);
                }
                if (pallura.Contains('F'))
                {
                    this.excelFile.SetCellValue(report_row, col("L"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("Q"), labelx_value);
                }
                if (pallura.Contains('C'))
                {
                    this.excelFile.SetCellValue(report_row, col("G"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("Q"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("L"), labelx_value);
                }
                if (pallura2.Contains('+'))
                {
                    this.excelFile.SetCellValue(report_row, col("W"), label3_value);
                    }
                if (pallura2.Contains('F'))
                {
                    this.excelFile.SetCellValue(report_row, col("AF"), label3_value);
                    this.excelFile.SetCellValue(report_row, col("AK"), label3_value);
                }
                if (pallura2.Contains('C'))
                {
                    this.excelFile.SetCellValue(report_row, col("AA"), label3_value);
                    this.excelFile.SetCellValue(report_row, col("AF"), label3_value);
                    this.excelFile.SetCellValue(report_row, col("AK"), label3_value);
                    }
                }
            // Negative control: '-' goes to D, 'F' goes to M and R, and 'C' goes only to H. The
            // second channel uses X, AG and AL, and AB.
            if (s_sample_type == measure.conclusions.e_user_sample_type.negative_ctrl)
            {
                if (pallura.Contains('-'))
                {
                    this.excelFile.SetCellValue(report_row, col("D"), labelx_value);
                    }
                if (pallura.Contains('F'))
                {
                    this.excelFile.SetCellValue(report_row, col("M"), labelx_value);
                    this.excelFile.SetCellValue(report_row, col("R"), labelx_value);
                }
                if (pallura.Contains('C'))
                {
                    this.excelFile.SetCellValue(report_row, col("H"), labelx_value);
                }
                if (pallura2.Contains('F'))
                {
                    this.excelFile.SetCellValue(report_row, col("AG"), label3_value);
                    this.excelFile.SetCellValue(report_row, col("AL"), label3_value);
                    }
                if (pallura2.Contains('-'))
                {
                    this.excelFile.SetCellValue(report_row, col("X"), label3_value);
                }
                if (pallura2.Contains('C'))
                    {
                    this.excelFile.SetCellValue(report_row, col("AB"), label3_value);
                    }
                }
            // Unknown samples: 'D' goes to column 2 and 'C' to column 6; on the second channel
            // they go to V and Z. No report type check is made here.
            if (s_sample_type == measure.conclusions.e_user_sample_type.unknown_qualitative)
            {
                if (pallura.Contains('C'))
                {
                    this.excelFile.SetCellValue(report_row, 6, labelx_value);
                }
                if (pallura.Contains('D'))
                {
                    this.excelFile.SetCellValue(report_row, 2, labelx_value);
                }
                if (pallura2.Contains('C'))
                {
                    this.excelFile.SetCellValue(report_row, col("Z"), label3_value);
                    }
                if (pallura2.Contains('D'))
                {
                    this.excelFile.SetCellValue(report_row, col("V"), label3_value);
                }

            }

        }

        /// <summary>
        /// Convenience overload that takes the label value from the row itself.
        /// </summary>
        public void graph_sheet_row(
            top_level_object tlo1,
            int report_row,
            string previous_run_number,
            SqlCeResultSet reader,
            report.report_assay_type rat_add)
        {
          // label1_value must hold a double; DBNull or another type throws InvalidCastException
          // before any cell is written.
          double labelValue = (double)reader["label1_value"];
          // Passes the value to the overload that takes it as an argument; callers that need
          // another label column can call that overload directly.
          graph_sheet_row(tlo1, report_row, previous_run_number, reader, labelValue, rat_add);
        }
    }
}
