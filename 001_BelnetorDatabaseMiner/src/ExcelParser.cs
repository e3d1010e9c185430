/*
 * Exports signal values per assay run to a spreadsheet. The constructor adds the columns it needs
 * to the supplied query adapter, runs a SignalParser over that adapter and then writes the file at
 * once. CreateFile walks the parsed rows in key order and starts a new sheet column whenever the
 * assay run changes. FillHeader writes the run details at the top of that column, and
 * FillChipSignals writes each chip's sample name and six signals further down.
 */
using System;
using System.Linq;
using System.Data;
using FlexCel.XlsAdapter;

namespace Belnetor.DatabaseMiner
{
    public class ExcelParser
    {
        private string fileName;        
        private SignalParser signalParser;

        public ExcelParser(string fileName, GEDatabaseAdapter assayAdapter, string connectionString)
        {
            this.fileName = fileName;
            // FillHeader and FillChipSignals read these three columns back by name, so they have
            // to be added before signalParser.Run executes the query.
            assayAdapter.AddColumn("chip_data.sample_name");
            assayAdapter.AddColumn("assay_run.run_number");
            assayAdapter.AddColumn("assay_run.instrument_name");

            //execute query
            signalParser = new SignalParser();
            signalParser.Run(assayAdapter, connectionString);

            CreateFile();
        }

        private void FillHeader(DataRow row, XlsFile file, int colIndex)
        {
            file.SetCellValue(5, colIndex, row["instrument_serial_number"]);
            file.SetCellValue(6, colIndex, row["lot_id"]);
            file.SetCellValue(7, colIndex, "**********");
            file.SetCellValue(8, colIndex, row["run_number"]);
            file.SetCellValue(9, colIndex, row["instrument_name"]);
            file.SetCellValue(10, colIndex, "**********");
        }

        private void FillChipSignals(DataRow row, double[] signals, XlsFile file, int colIndex)
        {
            // chipPos is zero-based, and each chip owns a block of six rows that starts at row 11.
            // For example, Chi 2 gives chipPos 1, so the sample name goes in row 2 and the signals
            // go in rows 17 to 22.
            int chipPos = (int)row["Chi"]-1;
            // Row i of the block takes signals[signalOrder[i]]. With Chi 2, row 17 gets
            // signals[4], row 18 gets signals[5] and row 21 gets signals[0], so signals must hold
            // at least six values.
            int[] signalOrder = new int[] { 4, 5, 2, 3, 0, 1 };

            file.SetCellValue(chipPos + 1, colIndex, row["sample_name"]);
            
            for (int i = 0; i < 6; i++)
                file.SetCellValue(i + 11 + 6 * chipPos, colIndex, signals[signalOrder[i]]);
        }

        private void CreateFile()
        {
            XlsFile file = new XlsFile("empty.xls", true);
            int colIndex = 0;

            for (int i = 0, count = signalParser.parsedSignals.Keys.Count; i < count; i++)
            {
                DataRow row = signalParser.parsedSignals.Keys.ElementAt(i);

                // Rows of one run share a column only while they are adjacent in key order.
                // colIndex starts at 0 and is incremented before its first use, so the first
                // column written is 1.
                if (i == 0 || (Guid)row["assay_run_id"] != (Guid)signalParser.parsedSignals.Keys.ElementAt(i-1)["assay_run_id"])
                {
                    colIndex++;
                    FillHeader(row, file, colIndex);
                }

                FillChipSignals(row, signalParser.parsedSignals[row], file, colIndex);
            }

            // ".xls" is appended unless the name already contains that text anywhere.
            file.Save(fileName + (fileName.Contains(".xls") ? "" : ".xls"));
        }
    }
}
