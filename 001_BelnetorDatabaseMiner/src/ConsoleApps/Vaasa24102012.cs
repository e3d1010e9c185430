/*
 * Builds a GEDatabaseAdapter with the run, lot and chip columns to report and passes it to
 * SignalParser.Run against a fixed SQL Server Compact file. It then prints each row of the
 * combined result table with cells joined by "|", and waits for a key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlServerCe;

using Belnetor.DatabaseMiner;

using System.Windows.Forms;

namespace Belnetor.DatabaseMiner.ConsoleApps {
	public class Vaasa24102012 {
		string connectionString = @"Data Source = C:\GenomEra CDX\db.sdb; Password = <password>";
		
		string[] resultColumns = {
			"assay_run.run_number",
			"chip_data.lot_id",
			"chip_data.chip_position",
			"chip_data.chip_serial_number",
			"chip_data.result"
		};
		
		public Vaasa24102012() {
			GEDatabaseAdapter gea = new GEDatabaseAdapter();
			gea.SelectFinishedAssaysOnly = false;
			gea.AddColumns(resultColumns);
			
			SignalParser sp = new SignalParser();
			Console.WriteLine("Running...");
			sp.Run(gea, connectionString);
			DataTable resultTable = sp.GetResultTable(resultColumns);
			
			// The result table's columns are added by name only, so they are string-typed and
			// every cell can be cast to string here, including the parsed signal numbers.
			resultTable.Rows.Cast<DataRow>().ToList().ForEach(r => Console.WriteLine(string.Join("|", r.ItemArray.Cast<string>().ToArray())));
			
			// Waits for a key before the process exits; the key is not echoed.
			Console.ReadKey(true);
		}
		
		public List<string[]> GetResultLines(SignalParser p) {
			List<string[]> result = new List<string[]>();
			p.ParsedSignalTable.Rows.Cast<DataRow>().ToList()
			                   .ForEach(r => result.Add(r.ItemArray.Cast<string>().ToArray()));
			return result;
		}
		
		public static void Main() {
			new Vaasa24102012();
		}
		
	}
}
