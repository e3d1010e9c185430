/*
 * Debug window for simulated hardware: it loads named test rows from a chosen database file and
 * hands the rows picked in its list to every present device so the next run uses them. It can also
 * reset devices to default parameters and delete all chip records from the main database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace measure {
    public partial class simulator : Form {
        public simulator(top_level_object tlo) {
            tlo1 = tlo;
            InitializeComponent();
        }

        private void bt_open_Click(object sender, EventArgs e) {
            OpenFileDialog opf1 = new OpenFileDialog();

            string str1 = Application.StartupPath;
            opf1.InitialDirectory = str1 + @"\test_data";
            opf1.AddExtension = true;
            opf1.DefaultExt = "dbf";
            opf1.FileName = "test_db.dbf";
            if (opf1.ShowDialog() != DialogResult.OK) {
                return;
            }
            string file_path = opf1.FileName;

            measure.test_dsTableAdapters.testTableAdapter ta1 = new measure.test_dsTableAdapters.testTableAdapter();
            // Points the adapter at the chosen file instead of its built-in connection, then loads
            // every test row into the table field that the selection handler searches.
            ta1.Connection.ConnectionString = "Data Source=" + file_path;
            table = ta1.GetData();

            // An empty filter keeps all rows; they are sorted by test_name so the list shows names
            // alphabetically.
            test_ds.testRow[] trs = (test_ds.testRow[])table.Select(
                "", "test_name");

            this.lb_test.Items.Clear();
            foreach (test_ds.testRow tr in trs) {
                lb_test.Items.Add(tr.test_name);
            }
        }

        private void lb_test_SelectedIndexChanged(object sender, EventArgs e) {
            List<test_ds.testRow> trs = new List<test_ds.testRow>();
            foreach (int idx in lb_test.SelectedIndices) {
                string test_name = lb_test.Items[idx].ToString();
                // Rows are matched by name, so when several rows share a selected name all of them
                // are passed on.
                foreach (test_ds.testRow tr in table) {
                    if (tr.test_name == test_name) {
                        trs.Add(tr);
                    }
                }
            }
            // Tries device slots 0 to 7 and skips any slot for which get_device returns null;
            // every present device receives the same list.
            for (int i = 0; i < 8; i++) {
                Device2 dev1 = tlo1.device_tab1.get_device(i);
                if (dev1 != null) {
                    dev1.set_test_row(trs);
                }
            }
        }

        private void bt_clear_Click(object sender, EventArgs e) {
            lb_test.ClearSelected();
            for (int i = 0; i < 8; i++) {
                Device2 dev1 = tlo1.device_tab1.get_device(i);
                if (dev1 != null) {
                    dev1.set_test_row(null);
                }
            }
        }

        private void bt_clear_chips_Click(object sender, EventArgs e) {
            SqlCeConnection conn = null;
            SqlCeDataReader reader = null;
            try {
                conn = new SqlCeConnection(DatabaseConfig.db_connection_string);
                if (conn.State == ConnectionState.Closed) {
                    conn.Open();
                }
                SqlCeCommand comm = new System.Data.SqlServerCe.SqlCeCommand("", conn);
                // Removes every row of the chip table in the main database; the returned count
                // goes into the on-screen message and an audit entry is written.
                comm.CommandText = "DELETE FROM chip; ";
                int ret = comm.ExecuteNonQuery();
                tlo1.main_form1.show_main_win_message(ret.ToString() + " " +
                    measure.Localisation.LanguageResource.GetString("records_deleted"));
                tlo1.audit1.Info(measure.Localisation.LanguageResource.GetString("audit_clear_database"));
            } catch (Exception ex) {
                string str1 = measure.Localisation.LanguageResource.GetString("exception");
                string str2 = "Exception: " + ex.ToString();
                tlo1.main_form1.show_main_win_message(str1);
                tlo1.log.Error(str2);
            } finally {
                if (reader != null) { reader.Close(); }
                if (conn != null) { conn.Close(); }
            }
        }
    }
}
