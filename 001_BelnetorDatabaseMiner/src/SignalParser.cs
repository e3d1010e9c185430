/*
 * Reads assay signal rows from a database through a GEDatabaseAdapter, splits them into runs and
 * chips, and computes corrected signals and ratio-minus-cutoff values for each chip. Run first
 * adds the columns and sort order the parser reads, then ParseSignals loads leak factors per
 * instrument and cutoffs per lot and fetches the sorted main table. Consecutive rows sharing
 * assay_run_id form a run, and rows sharing Chi within it form a chip. A chip of six rows yields
 * an 11-value array in parsedSignals, while any other chip goes to invalidChips. GetResultTable
 * reads these results, so it needs Run to have been called first.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Belnetor.DatabaseMiner
{
	public class SignalParser
	{
		public GEDatabaseAdapter assayAdapter;
		public string connectionString;
		
		public DataTable mainTable;
		
		
		
		/// <summary>
		/// Keyed by device serial number and looked up by each row's instrument_serial_number; a
		/// serial that is absent throws out of HandleSingleRun, which stops the whole parse.
		/// </summary>
		public Dictionary<string, double> leakFactors;
		/// <summary>
		/// Keyed by lot_id, with three HD cutoffs in label order; HandleSingleChip picks one by a
		/// row's Lab value minus one.
		/// </summary>
		public Dictionary<string, double[]> cutoffs;
		
		/// <summary>
		/// Keyed by the DataRow object of each chip's first row.
		/// </summary>
		public Dictionary<DataRow, double[]> parsedSignals;
		
		public List<DataRow[]> invalidChips;
		
		/// <summary>
		/// Same order as the 11-element array built in HandleSingleChip, and appended after the
		/// caller's columns in GetResultTable.
		/// </summary>
		public readonly string[] parsedSignalTitles = new string[]{
			"eu_hyb",
			"eu_den",
			"fam_hyb",
			"fam_den",
			"tb_hyb",
			"tb_den",
			"eu_hyb_uncorr",
			"eu_den_uncorr",
			"eu_cutoff_hd",
			"fam_cutoff_hd",
			"tb_cutoff_hd"
		};
		
		public DataTable ParsedSignalTable {
			get {
				throw new ApplicationException("Old version.");
			}
		}
		
		public List<List<string>> GetResults(string[] columns) {
			throw new ApplicationException("UNTESTED");
		}
		
		public DataTable GetResultTable(string[] columns) {
			DataTable result = new DataTable();
			// Caller's columns come first and are read from each chip's first row by the same
			// names.
			columns.ToList().ForEach(s => result.Columns.Add(s));
			parsedSignalTitles.ToList().ForEach(s => result.Columns.Add(s));
			
			var stringColumnList = columns.ToList();

			for (int i = 0; i < parsedSignals.Count; i ++) {
				List<object> newRow = new List<object>();
				var row = parsedSignals.Keys.ElementAt(i);
				
				stringColumnList.ForEach(s => newRow.Add(row[s]));
				parsedSignals[row].ToList().ForEach(d => newRow.Add(d));
				
				result.Rows.Add(newRow.ToArray());
			}
			
			return result;
		}
		
		public void Run(string connectionString) {
			Run(new GEDatabaseAdapter(), connectionString);
		}
		
		public void Run(GEDatabaseAdapter assayAdapter, string connectionString) {
			this.assayAdapter = assayAdapter;
			assayAdapter.AddColumn("assay_run.run_started");
			assayAdapter.AddColumn("assay_run.assay_run_id");
			assayAdapter.AddColumn("assay_run.instrument_serial_number");
			assayAdapter.AddColumn("chip_data.chip_result_id");
			assayAdapter.AddColumn("chip_data.lot_id");
			assayAdapter.AddColumn("assay_run_data.Signal");
			assayAdapter.AddColumn("assay_run_data.Chi");
			assayAdapter.AddColumn("assay_run_data.Lab");
			assayAdapter.AddColumn("assay_run_data.Cycle");
			assayAdapter.AddColumn("assay_run_data.label_name");
			// Rows must arrive grouped by run, then chip, then label and cycle, because
			// ParseSignals and HandleSingleRun split only where neighbouring rows differ.
			assayAdapter.SetOrderBy(new string[]{
				"assay_run.run_started",
				"assay_run_data.assay_run_id",
				"assay_run_data.Chi",
				"assay_run_data.label_name",
				"assay_run_data.Cycle"
			}, false);
			this.connectionString = connectionString;
			ParseSignals();
		}
		
		/// <summary>
		/// Only HD cutoffs are returned
		/// </summary>
		/// <returns>
		/// Dictionary of lot number - array of 3 hd cutoffs
		/// </returns>
		Dictionary<string, double[]> GetCutoffs() {
			string commandText = "SELECT lot_id, label1_hl_value, label2_hl_value, label3_hl_value FROM lot";
			DataTable table = TableUtils.GetDataTable(connectionString, commandText);
			
			Dictionary<string, double[]> result = new Dictionary<string, double[]>();
			
			foreach (DataRow row in table.Rows) {
				// A duplicate lot_id or an empty cutoff value makes this throw, and nothing here
				// catches it.
				result.Add(
					row["lot_id"].ToString(),
					new double[] {
						double.Parse(row["label1_hl_value"]?.ToString()??""),
						double.Parse(row["label2_hl_value"]?.ToString()??""),
						double.Parse(row["label3_hl_value"]?.ToString()??"")
					}
				);
			}
			
			return result;
		}
		
		/// <summary>
		/// Leakage factors of all the devices that are known to this database.
		/// </summary>
		/// <returns>
		/// Dictionary of serial number - leakage factors as 
		/// LeakageTbEu value scaled by nr of flashes of Eu divided by nr of flashes of Tb for this device.
		/// </returns>
		Dictionary<string, double> GetLeakFactors() {
			string commandText = "SELECT serial_number, params FROM device";
			DataTable table = TableUtils.GetDataTable(connectionString, commandText);
			
			Dictionary<string, double> result = new Dictionary<string, double>();
			
			foreach (DataRow row in table.Rows) {
				result.Add(
					row["serial_number"].ToString(),
					GetInstrumentTbLeakFactor(row["params"].ToString()));
			}
			
			return result;
		}
		
		double GetInstrumentTbLeakFactor(string paramsInXML) {
			// read/get instrument params
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(paramsInXML);
			
			var flashcountEu = int.Parse(doc["InstrumentParameters"]["FlashCount"].Attributes["FlashcountEu"].Value);
			var flashcountTb = int.Parse(doc["InstrumentParameters"]["FlashCount"].Attributes["FlashcountTb"].Value);
			double LeakageTbEu = int.Parse(doc["InstrumentParameters"]["LeakageTbEu"].Attributes["value"].Value);

			// LeakageTbEu is a double, so no integer division occurs; e.g. 655, FlashcountEu 1000
			// and FlashcountTb 500 give 655/65535*1000/500 ≈ 0.01999.
			return LeakageTbEu/65535*flashcountEu/flashcountTb;
		}
		
		void HandleSingleChip(double leakFactor, double[] cutoffArray, List<DataRow> rows) {
			// Chips with any row count other than six are kept whole in invalidChips instead of
			// being parsed.
			if (rows.Count != 6) {
				invalidChips.Add(rows.ToArray());
				return;
			}
			
			
			try {
				double[] signals = new double[11];
				
				for (int i = 0; i < 6; i ++) {
					if (i < 2) {
						// Rows 0 and 1 are Eu; rows 4 and 5 are the matching Tb rows. E.g. 10000 −
						// 0.02 × 50000 = 9000, truncated to an int. The raw Eu value also goes to
						// slots 6 and 7.
						signals[i] = (int)((double)rows[i]["Signal"] - leakFactor * (double)rows[i+4]["Signal"]);
						signals[i+6] = (int)(double)rows[i]["Signal"];
					}
					if (i > 1) {
						signals[i] = (int)(double)rows[i]["Signal"];
					}
					
					if (i % 2 != 0) {
						int calculatedArrayIndex = i/2+8;
						// For i = 1, 3, 5 this fills slots 8, 9, 10. E.g. 9000/6000 = 1.5 minus a
						// cutoff of 120 × 0.01 gives 0.3, rounded to three decimals.
						signals[calculatedArrayIndex] = signals[i - 1]/signals[i] - cutoffArray[((int)rows[i]["Lab"])-1]*0.01;
						signals[calculatedArrayIndex] = Math.Round(signals[calculatedArrayIndex], 3);
					}
				}
				
				parsedSignals.Add(rows[0], signals);
				/// here we get:
				/// euHyb (corr), euDen(corr), fam hyb, fam den, tb hyb, tb den, euhyb (uncorr), eu den (uncorr)
			} catch (Exception) {
				invalidChips.Add(rows.ToArray());
			}
		}
		
		/// <param name="firstRunRow">assuming this is the first row of the run...</param>
		public int GetChipCount(DataRow firstRunRow) {
			// Scans forward while assay_run_id matches; e.g. 18 rows give 3 chips, and 17 rows
			// throw.
			int startIndex = mainTable.Rows.IndexOf(firstRunRow);
			int curIndex = startIndex;
			
			if (startIndex != 0 && (Guid)mainTable.Rows[startIndex]["assay_run_id"] == (Guid)mainTable.Rows[startIndex-1]["assay_run_id"])
				throw new ApplicationException("Not first row of the run: " + startIndex);
			
			while (
				curIndex != mainTable.Rows.Count - 1 && 
				(Guid)mainTable.Rows[startIndex]["assay_run_id"] == (Guid)mainTable.Rows[curIndex+1]["assay_run_id"]
			) {
				curIndex ++;
			}
			
			// Each chip has six rows (three labels, two cycles each). A remainder means the run is
			// malformed.
			if ((curIndex - startIndex + 1) % 6 != 0)
				throw new ApplicationException("Illegal run: "+curIndex);
			
			return (curIndex - startIndex + 1) / 6;
		}
		
		void HandleSingleRun(List<DataRow> rows) {
			// This throw is not caught by ParseSignals, so one short run ends the parse.
			if (rows.Count < 6)
				throw new ApplicationException("Empty run?");
			
			List<DataRow> chipList = new List<DataRow>();
			
			int limit = rows.Count;
			for (int i = 0; i < limit; i ++) {
				DataRow curRow = rows[i];
				chipList.Add(curRow);
				
				bool isLastSignal = (
					(i == limit - 1) || 
					((int)rows[i]["Chi"] != (int)rows[i+1]["Chi"])
				);
				
				if (isLastSignal) {
					// The leak factor and the cutoffs are taken from the chip's last row.
					HandleSingleChip(
						leakFactors[(string)curRow["instrument_serial_number"]],
						cutoffs[(string)curRow["lot_id"]],
						chipList
					);
					// Clearing is safe because HandleSingleChip keeps only its own array, the
					// first row and a ToArray copy, never the list itself.
					chipList.Clear();
				}
			}
		}
		
		void ParseSignals() {
			leakFactors = GetLeakFactors();
			cutoffs = GetCutoffs();
			
			mainTable = assayAdapter.GetTable(connectionString);
			
			// Reset on each call, so a second Run replaces the earlier results instead of adding
			// to them.
			parsedSignals = new Dictionary<DataRow, double[]>();
			invalidChips = new List<DataRow[]>();
			
			List<DataRow> runList = new List<DataRow>();
			
			int limit = mainTable.Rows.Count;
			for (int i = 0; i < limit; i ++) {
				DataRow curRow = mainTable.Rows[i];
				runList.Add(curRow);
				
				bool isLastRunSignal = (
					(i == limit - 1) || 
					((Guid)mainTable.Rows[i]["assay_run_id"] != (Guid)mainTable.Rows[i+1]["assay_run_id"])
				);
				
				if (isLastRunSignal) {
					HandleSingleRun(runList);
					runList.Clear();
				}
			}
		}
		
	}
}
