/*
 * Lists log files in a grid on a form and lets the user filter the rows by log type. The list of
 * files comes from three places: the radio buttons (eleven rotated paths per log), the file picked
 * in the open dialog, or the argument to OpenDialog. BuildList then reads those files on a
 * thread-pool worker, one line at a time. Each line goes first to mtp_parse, which handles " -
 * "-separated lines and returns false to pass a line, or part of one, to janne_parse for the other
 * format. Rows reach the grid through Invoke delegates, and building_list blocks a second build
 * until the worker's finally clears it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using measure;
using static RemoteInstruments.EventLog;
using System.Threading;

// *****************************************************************
//	Log viewer form
// *****************************************************************

namespace Belnetor.GenomEraCDX
{
	public partial class LogViewForm : Form
	{
		/// <summary>
		/// Ordered paths that BuildList_sub reads. update_log_file_list, OpenDialog and
		/// openButton_Click each replace its contents, and rows appear in the grid in this order.
		/// </summary>
		List<String> log_file_list = new List<string>();

		// ...............................  Event Viewer Panel  .............
		public bool IsAdministrator;
		private bool m_doClose;		// close dialog
		private bool m_formatOk;	// readable format
		private bool m_hasHeader;
		/// <summary>
		/// Text forms of the ExceptionClass values, cached once so that janne_parse can compare
		/// them with the log-type text of each line.
		/// </summary>
		private string m_excName;
		private string m_incidentName;
		private string m_processInfoName;
		private string m_detailName;
		private string m_auditName;
        private Cursor m_normalCursor;              // no wait cursor yet
		private delegate void add_log_row_callback(String[] fields, Color col);					// delegate for cross thread call
        add_log_row_callback add_log_row_callback1;
		private delegate void show_grid_callback();					// delegate for cross thread call
        show_grid_callback show_grid_callback1;
		private delegate void clear_grid_callback();					// delegate for cross thread call
        clear_grid_callback clear_grid_callback1;
        private uc_wait wait;
        /// <summary>
        /// Set by the UI handlers before a build starts and cleared only in BuildList_sub's
        /// finally, so that two workers never fill the grid at once.
        /// </summary>
        private bool building_list = false;


		/// <summary>
		/// Creates the UI-thread delegates, caches the ExceptionClass names and hooks Resize and
		/// FormClosing, so the closing rule applies to every way of closing the form.
		/// </summary>
		public LogViewForm()
		{
            add_log_row_callback1 = new add_log_row_callback(add_log_row);
            show_grid_callback1 = new show_grid_callback(show_grid);
            clear_grid_callback1 = new clear_grid_callback(clear_grid);
			InitializeComponent();
			m_normalCursor = Cursor;
            Resize += new EventHandler(LogViewForm_Resize);
			m_excName		= ExceptionClass.Exception.ToString();
			m_incidentName	= ExceptionClass.Incident.ToString();
			m_processInfoName = ExceptionClass.ProcessInfo.ToString();
			m_detailName	= ExceptionClass.Detail.ToString();
			m_auditName		= ExceptionClass.Audit.ToString();
			FormClosing		+= LogViewForm_FormClosing;
		}

		// ............................................................... Load ...

		private void LogViewForm_Load(object sender, EventArgs e)
		{
            // Customer admins are limited to the audit log: the level and type groups are hidden
            // and auditButton is checked. The wait overlay is created hidden; clear_grid later
            // lays it over the grid.
            log_file_list = new List<string>();

			// populate error level checklist
			if( UserCredentials.is_customer_admin() ) {
				gb_error_level.Hide();
                gb_log_type.Hide();
                auditButton.Checked = true;
			} else {
				gb_error_level.Show();
                gb_log_type.Show();
			}
            wait = new uc_wait();
            wait.Location = new System.Drawing.Point(0, 0);
            wait.Hide();
            Controls.Add(wait);
		}

        // ..........................................................

        private void update_log_file_list()
        {
            // Each checked log adds eleven paths, from suffix ".10" down to ".1" and then the bare
            // name. For a log named L the order is L.10 … L.1, L, so the bare file's lines come
            // last in the grid, where show_grid scrolls.
            log_file_list.Clear();

            if (rb_main.Checked)
            {
                for (int idx = 10; idx > -1; idx--)
                {
                    log_file_list.Add(directories.log_path + "\\" + directories.measure_log + (idx > 0 ? "." + idx.ToString() : ""));
                }
            }

            if (rb_severe.Checked)
            {
                for (int idx = 10; idx > -1; idx--)
                {
                    log_file_list.Add(directories.log_path + "\\" + directories.severe_log + (idx > 0 ? "." + idx.ToString() : ""));
                }
            }

            if (auditButton.Checked)
            {
                for (int idx = 10; idx > -1; idx--)
                {
                    log_file_list.Add(directories.log_path + "\\" + directories.audit_log + (idx > 0 ? "." + idx.ToString() : ""));
                }
            }
        }
		/// <summary>
		/// Limits the list to the single given file and resets the close and format flags before
		/// showing the form modally. ShowDialog returns only when LogViewForm_FormClosing lets the
		/// close go through.
		/// </summary>
		public void OpenDialog(string fileName,bool header)
		{
            log_file_list.Clear();
			log_file_list.Add(fileName);
			m_doClose		= false;
			m_formatOk		= true;
			m_hasHeader = header;
			WindowState		= FormWindowState.Normal;
			Size			= MinimumSize;
			ShowDialog();
		}

		public bool IsFormatOk
		{
			get { return (m_formatOk); }
		}

		// ......................................... Event File Access ...

		// Events are stored in a text file. If the read/write locks
		// on the event log file are not successfully removed after a fixed number
		// of attempts, then throw the specified input/output exception.
		static StreamWriter CreateStreamWriter(string fileName, bool append)
		{
			// Opening is tried up to 20 times with a 100 ms sleep after each IOException. The
			// twentieth failure rethrows instead of sleeping, so the wait is at most about 1.9 s.
			const uint maxInterval = 20;	// max 2000 ms interval
			const int interval = 100;	// 100 ms interval

			uint numberOfRetries = maxInterval;
			StreamWriter streamWriter;

			while (true)
			{
				try
				{
					streamWriter = new StreamWriter(fileName, append);
					break;
				}
				catch (IOException e)
				{
					if (--numberOfRetries == 0)
						throw (e);
				}

				// sleep for at least the specified interval
				System.Threading.Thread.Sleep(interval);
			}

			return streamWriter;
		}
		// ................................................. Close ...

		// Respond to close and return cancel unless instructed by OK
		private void LogViewForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancels a close only when its reason is None and closeButton did not set m_doClose.
			// The flag is reset after every check, so each close is judged on its own.
			if (!m_doClose && e.CloseReason == CloseReason.None)
				e.Cancel = true;
			m_doClose = false;
		}


        /// <summary>
        /// Parses lines shaped as date, time, instrument, ": ", message, then a bracket holding a
        /// pair and a type, e.g. "D T I: M ( K: V, A )". That line gives type "A", instrument "I",
        /// fifth column "K" and message "M". Offsets assume a space after '(' and before ')'. Any
        /// missing separator makes Substring throw, and the line is dropped silently. This includes
        /// the empty string that mtp_parse passes on.
        /// </summary>
        void janne_parse(string line)
        {
            try
            {
                var toks1 = line.IndexOf(' ');
                var toks2 = line.IndexOf(' ', toks1 + 1);
                var toks3 = line.IndexOf(':', toks2 + 1);
                var msgStart = toks3 + 2;
                var dateString = line.Substring(0, toks1);
                var timeString = line.Substring(toks1 + 1, toks2 - toks1);
                int parenIndex = line.LastIndexOf('(');
                int index1 = parenIndex + 2;
                int index2 = line.LastIndexOf(')') - 1;
                int index3, index4;
                index3 = line.IndexOf(':', index1);
                index4 = line.IndexOf(',', index3) + 2;
                var logType = line.Substring(index4, index2 - index4);
                var instrumentId = line.Substring(toks2 + 1, toks3 - toks2 - 1);
                bool add_flag = true;
                Color col;
                // Every known type has its own colour and filter check. Any other type text is
                // shown red and gated by cb_severe_errors.
                if (logType == m_auditName)
                {
                    col = Color.LightGreen;
                    if (!auditButton.Checked)
                    {
                        add_flag = false;
                    }
                }
                else
                    if (logType == m_detailName)
                    {
                        col = Color.White;
                        if (!cb_details.Checked)
                        {
                            add_flag = false;
                        }
                    }
                    else
                        if (logType == m_processInfoName)
                        {
                            col = Color.LightSkyBlue;
                            if (!cb_process_info.Checked)
                            {
                                add_flag = false;
                            }
                        }
                        else
                            if (logType == m_excName)
                            {
                                col = Color.LightPink;
                                if (!cb_ecxeptions.Checked)
                                {
                                    add_flag = false;
                                }
                            }
                            else
                                if (logType == m_incidentName)
                                {
                                    col = Color.LightYellow;
                                    if (!cb_incidents.Checked)
                                    {
                                        add_flag = false;
                                    }
                                }
                                else
                                {
                                    col = Color.Red;
                                    if (!cb_severe_errors.Checked)
                                    {
                                        add_flag = false;
                                    }

                                }
                if (add_flag)
                {
                    var fields = new String[] {
                                dateString,
                                timeString,
                                logType,
                                instrumentId,
                                line.Substring(index1, index3 - index1),
                                line.Substring(msgStart, parenIndex - msgStart - 1)};
                    add_log_row_invoke(fields, col);
                }
            }
            catch (ArgumentOutOfRangeException)
            { }
        }

        /// <summary>
        /// Takes the words between the first and second "-" tokens as the device name, skipping the
        /// word right after the first dash, and joins everything after the second dash as the
        /// message. For a, -, b, c, d, -, e, f this gives "c d" and "e f". With fewer than two
        /// dashes both outputs stay empty.
        /// </summary>
        private void parse_fields(string[] fields, out string device_name, out string msg)
        {
            device_name = "";
            msg = "";
            int index1 = -1;
            int index2 = -1;
            for (int idx = 0; idx < fields.Length; idx++)
            {
                if (index1 < 0)
                {
                    if (fields[idx] == "-")
                    {
                        index1 = idx;
                    }
                }
                else
                {
                    if ((index2 < 0) && (fields[idx] == "-"))
                    {
                        index2 = idx;
                    }
                }

            }

            if ((index1 < 0) || (index2 < 0))
            {
                return;
            }

            for (int idx = index1 + 2; idx < index2; idx++)
            {
                if (device_name == "")
                {
                    device_name = fields[idx];
                }
                else
                {
                    device_name = device_name + " " + fields[idx];
                }
            }

            for (int idx = index2 + 1; idx < fields.Length; idx++)
            {
                if (msg == "")
                {
                    msg = fields[idx];
                }
                else
                {
                    msg = msg + " " + fields[idx];
                }
            }
        }


		/// <summary>
		/// Returns true when the line is handled here, whether shown or dropped. It returns false
		/// when janne_parse should get instrument_message instead.
		/// </summary>
		private bool mtp_parse(string whole_line, out string instrument_message)
		{
			string[] separator = new string[]{" - "};
			string[] fields = whole_line.Split(separator, StringSplitOptions.None);

			instrument_message = string.Empty;

			// A line with fewer than four " - " fields has nothing to show and is dropped.
			if (fields.Length < 4)
				return true;

			Color col = Color.AliceBlue;
			bool add_flag = true;
			// When the second field matches neither tag, the row keeps the AliceBlue default.
			if (fields[1] == audit.audit_tag)
				col = Color.LightGreen;
			if (fields[1] == main_log.log_type_tag)
				col = Color.LightGreen;

			if (add_flag)
			{
				string inst_str = fields[2];
				string code = fields[3];

				// An empty fourth field hands janne_parse an empty string, which it drops.
				if (code == "")
					return false;

				// A fourth field that starts with a digit is taken to hold a line in the other
				// format, so only that field goes on to janne_parse.
				if (Char.IsDigit(code[0]))
				{
					instrument_message = fields[3];
					return false;
				}

				// Joins any later fields back together with " - ". For "X - T - I - m - n" the
				// message becomes "m - n", not just "m".
				if (fields.Length > 4)
				{
					for (int idx = 4; idx < fields.Length; idx++)
						code = code + " - " + fields[idx];
				}

				// Date and time are fixed slices, 10 characters and then 13. A line with four or
				// more fields but fewer than 23 characters throws here. BuildList_sub's
				// ArgumentException handler catches that and stops reading the rest of that file.
				var dateText = whole_line.Substring(0, 10);
				var timeText = whole_line.Substring(10, 13);
                var rowFields = new String[] { dateText, timeText, fields[1], inst_str, "", code };
                add_log_row_invoke(rowFields, col);
  				return true;
			}
			return true;
		}

        /// <summary>
        /// Invoke blocks the worker until the row is added on the UI thread. Any exception, such as
        /// from a form already gone, is discarded and reading goes on.
        /// </summary>
        void add_log_row_invoke(String[] fields, Color col)
        {
            try {
                Invoke(add_log_row_callback1, new Object[] { fields, col }); }
            catch { }
        }

        private void add_log_row(String[] fields, Color col)
        {
            logGrid.Rows.Add(fields);
            // Column 2 holds the log type in rows from both parsers, so only that cell gets the
            // type colour.
            logGrid.Rows[logGrid.Rows.Count - 1].Cells[2].Style.BackColor = col;
        }

        void show_grid_invoke()
        {
            try {
                Invoke(show_grid_callback1, new Object[] {}); }
            catch { }
        }

        private void show_grid()
        {
            if (logGrid.Rows.Count > 0)
			{
                // Scrolls so the last rows fill the view. Heights are added from the bottom up
                // until they exceed the display height, and the row below the one that overflowed
                // becomes the first shown. Example: 100 px of display, 10 rows of 22 px. The total
                // reaches 110 at row 5, so the start is row 6 and rows 6–9 (88 px) are shown. If
                // one row is taller than the display, the last row is used; if all rows fit, row 0
                // is used.
                int displayHeight = logGrid.ClientSize.Height - logGrid.ColumnHeadersHeight;
                // the starting point for (downward) display is the last row
                int startIndex;
                int totalHeight = 0;
                for (startIndex = logGrid.Rows.Count - 1; startIndex >= 0; startIndex--)
                {
                    DataGridViewRow row = logGrid.Rows[startIndex];
                    totalHeight += row.Height + row.DividerHeight;
                    if (totalHeight > displayHeight)
                    {
                        // adjust start up, keeping total within display
                        startIndex++;
                        if (startIndex >= logGrid.Rows.Count)
                        {
                            // table is bigger than display!
                            // We must go back one row.
                            startIndex = logGrid.Rows.Count - 1;
                        }
                        break;
                    }
                }
                // check for top edge condition
                if (startIndex < 0)
                    startIndex = 0;
                logGrid.FirstDisplayedScrollingRowIndex = startIndex;
			}
            logGrid.Show();
            wait.Hide();
		}

        void clear_grid_invoke()
        {
            // Unlike the other invoke helpers, this one has no catch. A failure here reaches
            // BuildList_sub's outer handler, which skips the whole build.
            Invoke(clear_grid_callback1, new Object[] {});
        }

        private void clear_grid()
        {
            // Hides the grid while it refills and covers its area with the wait control. show_grid
            // reverses both.
            logGrid.Hide();
            logGrid.Rows.Clear();
            wait.Location = logGrid.Location;
            wait.Size = logGrid.Size;
            wait.Show();
        }

		// .............................................. Update ..
		private bool BuildList()
		{
            // Returns as soon as the work is queued, so the result is always true. Callers see the
            // flag and the cursor change before any row is read.
            ThreadPool.QueueUserWorkItem(new WaitCallback(BuildList_sub));
            return true;
        }

        private void BuildList_sub(object parameter)
        {
            try
            {
                // Runs on a thread-pool thread, so it must touch grid and form controls only
                // through the invoke helpers.
                m_hasHeader = true;

                // populate the event list with the events file
                clear_grid_invoke();

                StreamReader sr = null;
                FileStream fs = null;
                foreach (string file_name in log_file_list)
                {
                    // Files that do not exist, such as rotated numbers not yet written, are
                    // skipped. A read error inside a file drops only that file's remaining lines.
                    if (File.Exists(file_name))
                    {
                        try
                        {
                            fs = new FileStream(file_name, FileMode.Open, FileAccess.Read);
                            sr = new StreamReader(fs);
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                string instr_msg;
                                // mtp_parse sees every line first. Only when it returns false does
                                // janne_parse get the text it passes back.
                                var mtp_fmt = mtp_parse(line, out instr_msg);
                                if (!mtp_fmt)
                                {
                                    janne_parse(instr_msg);
                                }
                            }
                            sr.Close();
                            fs.Close();
                        }
                        catch (ArgumentException)
                        { }
                        catch (FileNotFoundException)
                        { }
                        catch (DirectoryNotFoundException)
                        { }
                        catch (IOException)
                        { }
                        catch (OutOfMemoryException)
                        { }
                        finally
                        {
                            if (fs != null)
                                fs.Close();
                            if (sr != null)
                                sr.Close();
                        }
                    }
                }
                // Scrolling and removing the wait overlay happen only after every file has been
                // read.
                show_grid_invoke();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs whether the build finished or failed, so the buttons are never left
                // blocked.
                building_list = false;
            }
        }

		// Set the hourglass cursor. If waitCursor is true, set the wait cursor.
		// If false, return to the previous cursor.
		private void SetCursor(bool waitCursor)
		{
			// if no wait cursor, save the current cursor as normal
			if( !UseWaitCursor)
				m_normalCursor = Cursor;

			// turn the wait cursor on/off
			UseWaitCursor = waitCursor;
            // The cursor saved above is restored when waitCursor is false.
            if (waitCursor) {
                var temp = Cursor;
                Cursor = temp; } 
            else
				Cursor = m_normalCursor;
		}

		/// <summary>
		/// Create a new event viewer and return whether the log
		/// format is recognized.
		/// </summary>
		/// <returns>whether format is readable</returns>
		private bool UpdateEventList()
		{
			// BuildList only queues the work, so the wait cursor is switched off again almost at
			// once, not when the rows arrive.
			SetCursor(true);
			bool ret = BuildList();
			SetCursor(false);
			return ret;
		}

		private void OnFilterClick(object sender, EventArgs e)
		{
			// Toggles the clicked button, then rebuilds from the current log_file_list, unless a
			// build is still running.
			if (sender is RadioButton && !building_list)
			{
				building_list = true;
				(sender as RadioButton).Checked = !(sender as RadioButton).Checked;
				UpdateEventList();
			}
		}

        private void LogViewForm_Resize(object sender, EventArgs e)
        {
            // The grid keeps 20 px of width free, and the height of groupBox1 plus 50 px of
            // height.
            logGrid.Size = new System.Drawing.Size(this.Size.Width - 20,this.Size.Height - groupBox1.Height - 50);
        }

		private void openButton_Click(object sender, EventArgs e)
		{
			// As for the Update button, no file is opened while a build is running.
			if (building_list)
				return;
			DialogResult dr = openFileDialog.ShowDialog();
			if( dr == DialogResult.OK )
			{
				// The flag is set before the list changes, so the worker's finally is what
				// re-enables building.
				building_list = true;
                log_file_list.Clear();
                log_file_list.Add(openFileDialog.FileName);
				m_formatOk = UpdateEventList();
			}
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			// Setting the flag lets LogViewForm_FormClosing allow this one close.
			m_doClose = true;
			Close();
		}

		private void bt_update_Click(object sender, EventArgs e)
		{
            if (!building_list)
            {
                building_list = true;
                // Rebuilds the file list from the radio buttons before reading. The filter radios
                // reuse the existing list instead.
                update_log_file_list();
                BuildList();
            }
		}

		// populate error level checklist
		private void bt_all_Click(object sender, EventArgs e)
		{
            // Only ticks the boxes; the grid is refiltered on the next build.
            cb_details.Checked = true;
            cb_ecxeptions.Checked = true;
            cb_process_info.Checked = true;
            cb_severe_errors.Checked = true;
            cb_incidents.Checked = true;
		}
	}
}
