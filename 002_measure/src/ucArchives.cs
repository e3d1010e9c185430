/*
 * Builds a run-selection screen in code by stacking filter controls in rows, then turns the chosen
 * filter into two forms: query options for the report thread and a database adapter for the LIS
 * export. The report buttons queue an archives, QC or raw report through the main form's report
 * thread, while the LIS buttons start a background thread that writes the archives file or its
 * preview. init must run before any button is used, since the report, export and back handlers
 * read the objects it stores. Control texts are filled from language resources, keyed by each
 * control's Tag, when LoadAndShow runs.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Belnetor.DatabaseMiner;
using measure.LIS;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// The archives and quality control screen: runs are chosen by a filter, and archive, QC and
    /// raw-data reports are queued to the report thread; the LIS archives export and its preview
    /// are written from the same filter.
    /// </summary>
    public class ucArchives : UserControl
    {
        /// <summary>
        /// Set by init; read by GetQueryOptions, QueueReport and StartLisExport.
        /// </summary>
        top_level_object tlo1;
        main_form main_form1;
        report.report_type default_report_type;
        /// <summary>
        /// Holds the most recently started export thread; IsExportAlive checks it so that only one
        /// export or preview runs at a time.
        /// </summary>
        Thread lisExportThread;

        /// <summary>
        /// All five radio buttons share this control as parent, so Windows Forms keeps just one of
        /// them checked; all runs starts checked.
        /// </summary>
        RadioButton rb_all_runs = new RadioButton();
        RadioButton rb_latest_run = new RadioButton();
        RadioButton rb_last_runs = new RadioButton();
        RadioButton rb_date = new RadioButton();
        RadioButton rb_run_numbers = new RadioButton();
        NumericUpDown nud_run_amount = new NumericUpDown();
        DateTimePicker dtp_begin = new DateTimePicker();
        DateTimePicker dtp_end = new DateTimePicker();
        TextBox tb_begin_run_number = new TextBox();
        TextBox tb_end_run_number = new TextBox();
        TextBox tb_lot = new TextBox();
        TextBox tb_sample_name = new TextBox();
        CheckBox cb_include_graph = new CheckBox();
        Button bt_archives = new Button();
        Button bt_qc = new Button();
        Button bt_raw = new Button();
        Button bt_lis = new Button();
        Button bt_lis_preview = new Button();
        Button bt_back = new Button();

        public ucArchives()
        {
            // y is the top of the next row; each Row call places its controls there and then moves
            // y down 34 pixels.
            int y = 10;
            rb_all_runs.Checked = true;
            nud_run_amount.Minimum = 1;
            nud_run_amount.Maximum = 500;
            nud_run_amount.Value = 10;
            // The default date range runs from one month ago up to today.
            dtp_begin.Value = DateTime.Today.AddMonths(-1);
            dtp_end.Value = DateTime.Today;
            dtp_begin.Format = DateTimePickerFormat.Short;
            dtp_end.Format = DateTimePickerFormat.Short;
            Row(ref y, rb_all_runs);
            Row(ref y, rb_latest_run);
            Row(ref y, rb_last_runs, nud_run_amount);
            Row(ref y, rb_date, dtp_begin, dtp_end);
            Row(ref y, rb_run_numbers, tb_begin_run_number, tb_end_run_number);
            Label l_lot = new Label();
            Row(ref y, l_lot, tb_lot);
            Label l_sample = new Label();
            Row(ref y, l_sample, tb_sample_name);
            Row(ref y, cb_include_graph);
            // Adds an extra 10-pixel gap between the filter rows and the buttons.
            y += 10;
            Row(ref y, bt_archives, bt_qc, bt_raw);
            Row(ref y, bt_lis, bt_lis_preview, bt_back);

            // Tags are language resource keys; LoadAndShow overwrites the text of every tagged
            // control, while untagged controls keep whatever text they have.
            rb_all_runs.Tag = "archives_all_runs";
            rb_latest_run.Tag = "archives_latest_run";
            rb_last_runs.Tag = "archives_last_runs";
            rb_date.Tag = "archives_date_range";
            rb_run_numbers.Tag = "archives_run_numbers";
            l_lot.Tag = "archives_lot";
            l_sample.Tag = "archives_sample_name";
            cb_include_graph.Tag = "archives_include_graph";
            bt_archives.Tag = "archives";
            bt_qc.Tag = "quality_control";
            bt_raw.Tag = "archives_raw_data";
            bt_lis.Tag = "archives_lis_export";
            bt_lis_preview.Tag = "archives_lis_preview";
            bt_back.Tag = "back";

            bt_archives.Click += (s, e) => QueueReport(report.report_type.archives);
            bt_qc.Click += (s, e) => QueueReport(report.report_type.qc);
            bt_raw.Click += (s, e) => QueueReport(report.report_type.raw);
            bt_lis.Click += (s, e) => StartLisExport(false);
            bt_lis_preview.Click += (s, e) => StartLisExport(true);
            // main_form1 is null until init runs.
            bt_back.Click += (s, e) =>
            {
                Hide();
                main_form1.show_main_menu_buttons();
            };
        }

        /// <summary>
        /// Places controls left to right from x = 10 with 10-pixel gaps, sizing radio buttons,
        /// check boxes and labels 200 wide and anything else 130. For example, rb_last_runs sits at
        /// x 10 and nud_run_amount at x 220.
        /// </summary>
        void Row(ref int y, params Control[] controls)
        {
            int x = 10;
            foreach (Control c in controls)
            {
                c.Location = new Point(x, y);
                c.Size = new Size(c is RadioButton || c is CheckBox || c is Label ? 200 : 130, 24);
                Controls.Add(c);
                x += c.Width + 10;
            }
            y += 34;
        }

        public void init(top_level_object p_tlo, main_form p_main_form, report.report_type p_report_type)
        {
            tlo1 = p_tlo;
            main_form1 = p_main_form;
            default_report_type = p_report_type;
            // The graph box starts checked for every report type except automatic.
            cb_include_graph.Checked = p_report_type != report.report_type.automatic;
        }

        /// <summary>
        /// Shows the screen with its texts in the current language.
        /// </summary>
        public void LoadAndShow()
        {
            // Walking only the direct children is enough, because Row adds every control straight
            // to this control.
            foreach (Control c in Controls)
            {
                if (c.Tag is string)
                {
                    c.Text = LanguageResource.GetString((string)c.Tag);
                }
            }
            Show();
            BringToFront();
        }

        /// <summary>
        /// True while a LIS archives export or preview is being written.
        /// </summary>
        public bool IsExportAlive()
        {
            return lisExportThread != null && lisExportThread.IsAlive;
        }

        /// <summary>
        /// The chosen filter as report query options.
        /// </summary>
        public query_options GetQueryOptions()
        {
            query_options opt = new query_options(tlo1);
            // scope is false only for all runs. The lot and sample-name filters switch on whenever
            // their boxes are not blank, whichever radio button is chosen.
            opt.scope = !rb_all_runs.Checked;
            opt.latest_run = rb_latest_run.Checked;
            opt.last_runs = rb_last_runs.Checked;
            // Copied even when last runs is not chosen; the numeric control keeps it within 1 to
            // 500.
            opt.run_amount = (int)nud_run_amount.Value;
            opt.date = rb_date.Checked;
            opt.begin_date = dtp_begin.Value.Date;
            // Stretches the end to the last tick of the chosen day so that runs on that day are
            // included, for example ending at 23:59:59.9999999.
            opt.end_date = dtp_end.Value.Date.AddDays(1).AddTicks(-1);
            opt.run_number = rb_run_numbers.Checked;
            opt.begin_run_number = tb_begin_run_number.Text.Trim();
            opt.end_run_number = tb_end_run_number.Text.Trim();
            opt.lot = tb_lot.Text.Trim() != "";
            opt.lot_id = tb_lot.Text.Trim();
            opt.b_word_in_sample_name = tb_sample_name.Text.Trim() != "";
            opt.word_in_sample_name = tb_sample_name.Text.Trim();
            opt.include_graph = cb_include_graph.Checked;
            return opt;
        }

        /// <summary>
        /// The chosen filter for the LIS export; the last-runs choice takes the newest runs.
        /// </summary>
        public GEDatabaseAdapter GetLisAdapter()
        {
            GEDatabaseAdapter adapter = new GEDatabaseAdapter();
            // With all runs checked, none of the four radio branches adds a condition, so only lot
            // and sample name can narrow the export.
            if (rb_latest_run.Checked)
            {
                // The latest run number is looked up here, when the adapter is built, and not
                // later on the export thread.
                adapter.AddRunNumbers(new string[] { assay_run.GetLatestRunNumber() });
            }
            if (rb_last_runs.Checked)
            {
                adapter.SetTopAssayCount((int)nud_run_amount.Value);
            }
            if (rb_date.Checked)
            {
                adapter.AddMinMaxRunDate(dtp_begin.Value.Date, true);
                // Uses the same inclusive end-of-day bound as GetQueryOptions; true marks the
                // lower bound and false the upper.
                adapter.AddMinMaxRunDate(dtp_end.Value.Date.AddDays(1).AddTicks(-1), false);
            }
            if (rb_run_numbers.Checked)
            {
                adapter.AddMinMaxRunNumber(tb_begin_run_number.Text.Trim(), true);
                adapter.AddMinMaxRunNumber(tb_end_run_number.Text.Trim(), false);
            }
            if (tb_lot.Text.Trim() != "")
            {
                adapter.AddLotIds(new string[] { tb_lot.Text.Trim() });
            }
            if (tb_sample_name.Text.Trim() != "")
            {
                adapter.AddSampleNames(new string[] { tb_sample_name.Text.Trim() });
            }
            return adapter;
        }

        /// <summary>
        /// Queues a report of the chosen runs; the report thread writes it and opens the viewer.
        /// </summary>
        public void QueueReport(report.report_type rt)
        {
            // The filter is copied at click time, so later edits to the controls do not change a
            // report already queued.
            report_item ri = new report_item(main_form1, GetQueryOptions(), false, rt, false, false, false, true);
            tlo1.main_form1.report_thread_obj.queue_report(ri);
        }

        /// <summary>
        /// Writes the LIS archives export (or its preview) of the chosen runs on its own thread.
        /// </summary>
        public void StartLisExport(bool isPreview)
        {
            // A click while an export is still running is ignored, not queued.
            if (IsExportAlive())
            {
                return;
            }
            // The adapter is built here from the control values before the thread starts; the
            // thread itself uses only the adapter, the log and the preview flag.
            GEDatabaseAdapter adapter = GetLisAdapter();
            lisExportThread = new Thread(() => LISFileWriter.WriteArchivesReport(adapter, tlo1.log, isPreview));
            lisExportThread.Name = "LIS archives export";
            // As a background thread, an unfinished export does not keep the process alive when
            // the application exits.
            lisExportThread.IsBackground = true;
            lisExportThread.Start();
        }
    }
}
