/*
 * Writes a run's report lines to a text file in the application's startup folder, named from the
 * run number. For example, run "12" gives StartupPath\simple_report12.txt. The lines are written
 * back to back with Write, so each line must carry its own line break.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Sql;

namespace measure {
	public class text_report {
		private top_level_object tlo1;

		public text_report(top_level_object p_god) {
			tlo1 = p_god;
		}

		public void save_to_simple_text_file(string run_number, List<string> report_lines, out string file_name) {
			this.get_simple_report_file_name(out file_name, run_number);
			// This StreamWriter constructor replaces any existing file with the same name.
			StreamWriter txt_file = new System.IO.StreamWriter(file_name);
			foreach (string s in report_lines) {
				txt_file.Write(s);
			}
			txt_file.Close();
		}

		/// <summary>
		/// Builds report&lt;run&gt;.txt in the startup folder. save_to_simple_text_file uses
		/// simple_report&lt;run&gt;.txt instead.
		/// </summary>
		public void get_report_file_name(out string txt, string run_number) {
			txt = null;
			string report_file_name = Application.StartupPath + "\\report" + run_number + ".txt";
			txt = report_file_name;
		}
		public void get_simple_report_file_name(out string txt, string run_number) {
			txt = null;
			string report_file_name = Application.StartupPath + "\\simple_report" + run_number + ".txt";
			txt = report_file_name;
		}
	}
}
