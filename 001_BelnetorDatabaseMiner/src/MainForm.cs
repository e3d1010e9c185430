/*
 * Provides the main window. The user picks a SQL Server Compact database file, its connection
 * string is stored in Program.connectionString, and query results are dumped as text into
 * textBox1. It also holds static helpers that copy a DataTable into a spreadsheet built from the
 * "empty.xls" template.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlServerCe;

using FlexCel.XlsAdapter;
using Microsoft.Win32;

namespace Belnetor.DatabaseMiner
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }

        public static void CreateExcel(DataTable dataTable, string fileName)
        {
            // Values start at cell (1,1) with no header row, so column names are not written.
            // Spreadsheet rows and columns are one-based, which is why both indexes have +1.
            XlsFile file = new XlsFile("empty.xls", true);

            // fill data
            for (int row = 0; row < dataTable.Rows.Count; row++)
            {
                for (int col = 0; col < dataTable.Columns.Count; col++)
                {
                    file.SetCellValue(row + 1, col + 1, dataTable.Rows[row][col]);
                }
            }

            // fit cols to text
            for (int colIndex = 0; colIndex < dataTable.Columns.Count; colIndex++)
            {
                file.AutofitCol(colIndex + 1, false, 1.5F);
            }

            //save
            file.Save(fileName + (fileName.Contains(".xls") ? "" : ".xls"));
        }

        /// <summary>
        /// Writes the same cell layout and column fitting as CreateExcel.
        /// </summary>
        public static void CreateExcel2(DataTable dataTable, string fileName)
        {
            XlsFile file = new XlsFile("empty.xls", true);
                        
            // fill data
            for (int row = 0; row < dataTable.Rows.Count; row++)
            {
                for (int col = 0; col < dataTable.Columns.Count; col++)
                {
                    file.SetCellValue(row + 1, col + 1, dataTable.Rows[row][col]);
                }
            }

            // fit cols to text
            for (int colIndex = 0; colIndex < dataTable.Columns.Count; colIndex++)
            {
                file.AutofitCol(colIndex + 1, false, 1.5F);
            }

            //save
            file.Save(fileName + (fileName.Contains(".xls") ? "" : ".xls"));
        }

        private void selectSourceButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();

            // If the dialog is cancelled, the existing connection string is kept.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // hard coded password...
                sourceTextBox.Text = dialog.FileName;
                // The connection string lives in a static field so that later handlers, and the
                // adapters they create, can read it without holding a reference to this form.
                Program.connectionString = "Data Source = " + dialog.FileName + " ; Password = YOUR_DATABASE_PASSWORD";
            }
        }

        private List<string> splitTextBox(TextBox tb)
        {
            // Splits on spaces, commas and semicolons and drops empty entries; for example, "a,
            // b;;c" gives a, b and c.
            return tb.Text.Split(new string[] { " ", ",", ";" }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private string convert(object o)
        {
            // Doubles are rendered with one decimal, so 3.14159 becomes "3.1". Every result is
            // padded to at least six characters and followed by a space, which gives rough columns
            // in a monospaced box.
            string s = o.ToString();
            double d = 0;

            // format real numbers
            if (o is double && double.TryParse(s, out d))
                s = d.ToString("f" + 1);

            // format date times
            if (o is DateTime)
                s = ((DateTime)o).ToString("HH.mm.sss-dd.MM.yyyy");

			return s.PadRight(6, ' ') + " ";
        }

        private void AppendDataTable(DataTable dataTable)
        {
            // Each row's values are joined with "|" on their own line. The text is collected in a
            // StringBuilder and appended once, so the TextBox is updated a single time for the
            // whole table.
            textBox1.AppendText("ROW COUNT: " + dataTable.Rows.Count.ToString() + "\r\n");
            StringBuilder builder = new StringBuilder();
            foreach (DataRow row in dataTable.Rows)
            {
                 builder.Append(String.Join("|", row.ItemArray.ToList().ConvertAll(r => r.ToString()).ToArray()) + "\r\n");    
            }
            textBox1.AppendText(builder.ToString());
        }

        private void Test5()
        {
            GEDatabaseAdapter adapter = new GEDatabaseAdapter();

            // Restricts results to the analyte name "MRSA/SA" on chips 2 or 3. Selecting
            // assay_run_data.data_id below makes RawCommandString include the assay_run_data join.
            adapter.AddAnalyteNames(new string[] { "MRSA/SA" });
            adapter.AddChipPositions(new short[] { 2, 3 });
            adapter.AddColumn("assay_run.run_number");
            adapter.AddColumn("chip_data.chip_result_id");
            adapter.AddColumn("assay_run_result.result_id");
            adapter.AddColumn("assay_run_data.data_id");
            adapter.AddColumn("chip_data.chip_position");
            adapter.AddColumn("assay_run_result.analyte1_name");

            AppendDataTable(adapter.GetTable(Program.connectionString));
        }

        private void testButton_Click(object sender, EventArgs e)
        {
            // test sig extracting values
            SignalParser p = new SignalParser();
            GEDatabaseAdapter assayAdapter = new GEDatabaseAdapter();
            // Only the first 600 joined rows are fetched.
            assayAdapter.SetTopRowCount(600);
            assayAdapter.AddColumn("assay_run.run_number");
            p.Run(assayAdapter, Program.connectionString);
            AppendDataTable(p.GetResultTable(new string[] { "run_number", "chip_result_id" }));
        }
    }
}
