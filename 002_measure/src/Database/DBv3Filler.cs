/*
 * Reads chip and assay-run records from a SQL Server Compact database and rebuilds per-cycle
 * signal lists. It corrects them with RealTimeAssayResultParser, computes Ct values with
 * CtCalculator, and puts corrected signals and PCR cycles back into tables or entities.
 * GetNonSignalData returns one row per chip. That row's chip_result_id selects the chip's
 * per-cycle rows in assay_run_data, fetched by GetChipInfo, SetChipId or GetAssayRunData.
 * ReconstructResultList turns those rows into result objects, and FillCorrectedSignals copies a
 * corrected single-label list back into the same DataTable. The private Fill methods and
 * UpdateCorrectedSignalsAndPCRCycles chain these steps over finished runs of chip assay type 10.
 */
using measure;
using measure.conclusions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.SqlServerCe;
using System.Linq;

namespace measure.Database
{
    public class DBv3Filler
    {
        /// <summary>
        /// Columns selected by GetNonSignalData, in this order. Fill reads the resulting columns by
        /// their bare names, such as "chip_result_id", "lot_id", "label1_conclusion" and "ct1".
        /// </summary>
        public static readonly string[] chipDataCols = new string[]
        {
            "assay_run.run_number",
            "assay_run.assay_id",
            "assay_run.run_finished",
            "chip_data.assay_type",
            "chip_data.lot_id",
            "chip_data.chip_position",
            "chip_data.chip_result_id",
            "assay_run_result.label1_conclusion",
            "assay_run_result.label2_conclusion",
            "assay_run_result.label3_conclusion",
            "assay_run_result.label4_conclusion",
            "assay_run_result.label5_conclusion",
            "assay_run_result.label6_conclusion",
            "assay_run_result.ct1",
            "assay_run_result.ct2",
            "assay_run_result.ct3",
            "assay_run_result.ct4",
            "assay_run_result.ct5",
            "assay_run_result.ct6",
            "lot.analyte_id1",
            "lot.analyte_id2",
            "lot.analyte_id3",
            "lot.analyte_id4",
            "lot.analyte_id5",
            "lot.analyte_id6"
        };
        /// <summary>
        /// Each whereAndList entry is wrapped in parentheses and the entries are joined with AND;
        /// for {"x = 1", "y = 2"} the query ends " WHERE ((x = 1) AND (y = 2))". A null or empty
        /// list gives no WHERE clause. The entries go into the SQL text as written, and rows come
        /// back newest run_ended first.
        /// </summary>
        public static DataTable GetNonSignalData(string[] whereAndList, SqlCeConnection connection)
        {
            DataTable chip_results = new DataTable();

            string whereAndStr = whereAndList == null ? "" :
                string.Join<string>(" AND ", (from a in whereAndList
                                              select "(" + a + ")").ToList());

            SqlCeDataAdapter ada = new SqlCeDataAdapter(
                      "SELECT " + string.Join<string>(",", chipDataCols) + @" FROM assay_run
        INNER JOIN chip_data 
        ON assay_run.assay_run_id = chip_data.assay_run_id
        INNER JOIN assay_run_result
        ON chip_data.chip_result_id = assay_run_result.result_id
        INNER JOIN lot
        ON chip_data.lot_id = lot.lot_id" + (whereAndStr == "" ? "" : " WHERE (" + whereAndStr + ")") + " ORDER BY assay_run.run_ended DESC", connection);
            ada.Fill(chip_results);

            return chip_results;
        }
        /// <summary>
        /// Loads one chip's per-cycle rows ordered by Lab, then Cycle, with a null id sent as an
        /// empty string. Pcr_cycle comes before Corrected_signal here, unlike the other two
        /// queries. The first six columns, which ReconstructResultList reads by position, match in
        /// all three.
        /// </summary>
        public static DataTable GetChipInfo(SqlCeConnection c, string chipResultId)
        {
            DataTable assayRunData = new DataTable();
            SqlCeDataAdapter adapter = new SqlCeDataAdapter(
                    @"SELECT 
          assay_run_data.Signal,
          assay_run_data.Cycle,
          assay_run_data.Lab,
          assay_run_data.Label_name,
          assay_run_data.Chi,
          assay_run_data.Valid_result,
          assay_run_data.Pcr_cycle,
          assay_run_data.Corrected_signal
          FROM assay_run_data 
          WHERE assay_run_data.data_id = @dataId ORDER BY assay_run_data.Lab, assay_run_data.Cycle", c);
            adapter.SelectCommand.Parameters.AddWithValue("@dataId", chipResultId ?? "");

            adapter.Fill(assayRunData);

            return assayRunData;
        }
        /// <summary>
        /// Only replaces the adapter's SelectCommand, so one adapter can be refilled chip after
        /// chip. Nothing runs until the caller calls Fill.
        /// </summary>
        public static void SetChipId(SqlCeConnection connection, SqlCeDataAdapter adapter, string chipResultId)
        {
            adapter.SelectCommand = new SqlCeCommand(
                    @"SELECT 
          assay_run_data.Signal,
          assay_run_data.Cycle,
          assay_run_data.Lab,
          assay_run_data.Label_name,
          assay_run_data.Chi,
          assay_run_data.Valid_result,
          assay_run_data.Corrected_signal,
          assay_run_data.Pcr_cycle
          FROM assay_run_data 
          WHERE assay_run_data.data_id = @dataId ORDER BY assay_run_data.Lab, assay_run_data.Cycle", connection);
            adapter.SelectCommand.Parameters.AddWithValue("@dataId", chipResultId ?? "");
        }
        /// <summary>
        /// Returns a two-element array: index 0 is the filled DataTable and index 1 is the adapter
        /// that filled it. The caller must cast both.
        /// </summary>
        public static object[] GetAssayRunData(SqlCeConnection openConnection, string chipResultId)
        {
            DataTable assayRunData = new DataTable();
            SqlCeDataAdapter adapter = new SqlCeDataAdapter(
                    @"SELECT 
          assay_run_data.Signal,
          assay_run_data.Cycle,
          assay_run_data.Lab,
          assay_run_data.Label_name,
          assay_run_data.Chi,
          assay_run_data.Valid_result,
          assay_run_data.Corrected_signal,
          assay_run_data.Pcr_cycle
          FROM assay_run_data 
          WHERE assay_run_data.data_id = @dataId ORDER BY assay_run_data.Lab, assay_run_data.Cycle", openConnection);
            adapter.SelectCommand.Parameters.AddWithValue("@dataId", chipResultId ?? "");

            adapter.Fill(assayRunData);

            return new object[] { assayRunData, adapter };
        }
        /// <summary>
        /// Reads columns by position 0 to 5 (Signal, Cycle, Lab, Label_name, Chi, Valid_result), so
        /// it depends on the select order above. A DBNull in any of these except Label_name makes
        /// its unboxing cast throw. valid_result is true only when the stored value is exactly 1.
        /// </summary>
        public static List<result> ReconstructResultList(DataTable assayRunData)
        {
            return assayRunData.Rows.Cast<DataRow>().ToList()
                .Select(a => new result
                {
                    signal = (double)a[0],
                    cycle = (int)a[1],
                    label = (int)a[2],
                    label_name = a[3]?.ToString() ?? "",
                    chip = (int)a[4],
                    valid_result = (int)a[5] == 1
                }).ToList();
        }
        /// <summary>
        /// Same mapping as the DataTable overload, but for Assay_run_data entities. label_name is
        /// copied as is, so it can stay null where the other overload yields a string.
        /// </summary>
        public static List<result> ReconstructResultList(List<Assay_run_data> assayRunData)
        {
            return assayRunData.Select(a => new result
            {
                signal = (double)a.Signal,
                cycle = (int)a.Cycle,
                label = (int)a.Lab,
                label_name = a.Label_name,
                chip = (int)a.Chi,
                valid_result = (int)a.Valid_result == 1
            }).ToList();
        }
        /// <summary>
        /// Writes a corrected single-label list into the matching rows of assayRunData, pairing
        /// them by position. Rows are chosen by comparing the Lab value's string form with
        /// LabelIndex, and they keep the table's Lab-then-Cycle order. For a label with cycles 1 to
        /// 40, the list must have 40 entries in the same cycle order. Only the in-memory DataTable
        /// changes here.
        /// </summary>
        public static void FillCorrectedSignals(DataTable assayRunData, RealTimeAssayResultParser.OrderedSingleLabelResultList correctedResultList, string assayId)
        {
            List<DataRow> labSignals = assayRunData.Rows.Cast<DataRow>().ToList().Where(row => (row["Lab"]?.ToString() ?? "") == (correctedResultList.LabelIndex.ToString() ?? "")).ToList();
            if(labSignals.Count != correctedResultList.List.Count)
            {
                throw new Exception("Signal count mismatch");
            }
            // Every cycle is checked before anything is written, so a count or cycle mismatch
            // leaves the table unchanged.
            for (int i = 0; i < labSignals.Count; i++)
            {
                if ((int)labSignals[i]["Cycle"] != correctedResultList.List[i].cycle)
                {
                    throw new Exception("Cycle mismatch");
                }
            }
            for (int i = 0; i < labSignals.Count; i++)
            {
                labSignals[i]["Corrected_signal"] = correctedResultList.List[i].signal;
                // The PCR cycle is looked up per position i for this assay id, so the same index
                // must refer to the same cycle in both lists.
                labSignals[i]["Pcr_cycle"] = PCRCycleTable.GetPCRCycle(correctedResultList, i, assayId);
            }
        }
        /// <summary>
        /// Loads the first matching chip's rows, sets row 0's Corrected_signal to 10 and pushes it
        /// through adapter.Update. First throws if no chip matches.
        /// </summary>
        private static void Fill3()
        {
            List<Chip_data> chips = DatabaseConfig.GetNewContext().Chip_datas
                .Where(a => a.Assay_type == 10 && a.Assay_run.Run_finished == true && (a.Assay_run.Assay_id == "31" || a.Assay_run.Assay_id == "32")).ToList();
            SqlCeConnection connection = new SqlCeConnection(DatabaseConfig.db_connection_string);
            connection.Open();
            Guid chipResultId = chips.First().Chip_result_id;
            DataTable assayRunData = new DataTable();
            SqlCeDataAdapter adapter = new SqlCeDataAdapter(
                    @"SELECT 
          assay_run_data.Signal,
          assay_run_data.Cycle,
          assay_run_data.Lab,
          assay_run_data.Label_name,
          assay_run_data.Chi,
          assay_run_data.Valid_result,
          assay_run_data.Corrected_signal,
          assay_run_data.Pcr_cycle
          FROM assay_run_data 
          WHERE assay_run_data.data_id = '" + chipResultId.ToString() + "'" + @" ORDER BY assay_run_data.Lab, assay_run_data.Cycle", connection);
            adapter.Fill(assayRunData);
            assayRunData.Select()[0]["Corrected_signal"] = 10;
            // Update runs this command once for each modified row. Its WHERE matches on data_id
            // alone, so the single changed row's value reaches every row of that chip.
            adapter.UpdateCommand = new SqlCeCommand(
                "UPDATE assay_run_data SET Corrected_signal = @cs WHERE data_id = '" + chipResultId.ToString() + "'", connection);
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@cs", SqlDbType.Float, 8) { SourceColumn = "Corrected_signal" });
            adapter.Update(assayRunData);
            connection.Close();
        }
        /// <summary>
        /// Resets Corrected_signal and Pcr_cycle to 0 on every data row of each finished type-10
        /// chip of assay 31 or 32. All changes go through one shared context.
        /// </summary>
        private static void Fill2()
        {
            DatabaseContext context = DatabaseConfig.GetNewContext();
            List<Chip_data> chips = context.Chip_datas
                .Where(a => a.Assay_type == 10 && a.Assay_run.Run_finished == true && (a.Assay_run.Assay_id == "31" || a.Assay_run.Assay_id == "32")).ToList();
            int i = 0;
            chips.ForEach(chip =>
            {
                context.Assay_run_datas.Where(a => a.Data_id == chip.Chip_result_id).ToList().ForEach(a =>
                {
                    a.Corrected_signal = 0;
                    a.Pcr_cycle = 0;
                });

                // Post-increment tests the old value, so changes are submitted after chips 0, 100,
                // 200 and so on. The final SubmitChanges after the loop saves the remainder.
                if (i++ % 100 == 0)
                {
                    context.SubmitChanges();
                }
            });
            context.SubmitChanges();
        }
        /// <summary>
        /// For each finished type-10 chip of assays 31 to 33, the chip's signals are reloaded and
        /// corrected, and a Ct is computed per analyte label. Results go onto the in-memory rows of
        /// nsdTable and assayRunData, and a trace is written to CycleTestOut.txt with one line per
        /// chip.
        /// </summary>
        private static void Fill()
        {
            DatabaseContext c = DatabaseConfig.GetNewContext();
            SqlCeConnection nsdConnection = new SqlCeConnection(DatabaseConfig.db_connection_string);
            // nsdConnection is never opened here: the data adapter opens a closed connection for
            // Fill and closes it again.
            DataTable nsdTable = DBv3Filler.GetNonSignalData(new string[] {
                "chip_data.assay_type = " + 10.ToString(),
                "assay_run.run_finished = 'true'",
                "(assay_run.assay_id = '31' OR assay_run.assay_id = '32' OR assay_run.assay_id = '33')"
            },
            nsdConnection);
            nsdConnection.Close();
            SqlCeConnection connection = new SqlCeConnection(DatabaseConfig.db_connection_string);
            connection.Open();
            // The log is recreated on each run. File.Delete does nothing if the file is absent.
            System.IO.File.Delete("CycleTestOut.txt");
            SqlCeDataAdapter ardAdapter = new SqlCeDataAdapter();
            DataTable assayRunData = new DataTable();
            nsdTable.Rows.Cast<DataRow>().ToList().ForEach(chipRow =>
            {
                // The adapter and table are shared across chips. Clear drops the previous chip's
                // rows, otherwise Fill would append them to this chip's rows.
                DBv3Filler.SetChipId(connection, ardAdapter, chipRow["chip_result_id"]?.ToString() ?? "");
                assayRunData.Clear();
                ardAdapter.Fill(assayRunData);
                List<result> rList = ReconstructResultList(assayRunData);
                // The lot is matched on the string form of lot_id. When none matches,
                // FirstOrDefault passes null to GetAnalyteMap.
                RealTimeAssayResultParser.AnalyteMap aMap = RealTimeAssayResultParser.GetAnalyteMap(c.Lots.Where(b => b.Lot_id == "" + chipRow["lot_id"]).FirstOrDefault());
                var labelCount = rList.ConvertAll<int>(a => a.label).Distinct().Count();
                // Assay 32 with exactly three distinct labels is handled as "30" in all later
                // corrections, PCR cycles and Ct; for example, labels {1,2,3} give "30" while four
                // labels keep "32".
                string assayId = 
                    ((chipRow["assay_id"]?.ToString() ?? "") == "32" && labelCount == 3) ? "30"
                    : chipRow["assay_id"]?.ToString() ?? "";
                System.IO.File.AppendAllText(
                    "CycleTestOut.txt",
                    assayId + " UNCORRECTED: " +
                    String.Join(" ", rList.ConvertAll<string>(a => a.label +":" + a.cycle + ":" + a.signal))
                    + " CORRECRED: "
                    );
                // Saturation correction runs on the whole chip list before it is split per label,
                // so every label sees the corrected signals.
                RealTimeAssayResultParser.CorrectPromptSaturation(rList);
                aMap.labelIndexList.ToList().ForEach(labelIndex =>
                {
                    RealTimeAssayResultParser.OrderedSingleLabelResultList oList = new RealTimeAssayResultParser.OrderedSingleLabelResultList(rList, labelIndex);
                    // An exception ends work on this label only; later labels and chips still run.
                    try
                    {
                        RealTimeAssayResultParser.CorrectPromptLinearDrop(oList, aMap, (s) => { }, assayId);
                        System.IO.File.AppendAllText(
                            "CycleTestOut.txt",
                            String.Join(" ", oList.List.Select((x, i) => labelIndex + ":" +  measure.conclusions.PCRCycleTable.GetPCRCycle(oList, i, assayId) + ":"+  x.signal)) + " "
                            );
                        double ct = 0;
                        // A Ct is computed only when the label's conclusion reads "1"; any other
                        // value, including DBNull, stores 0.
                        if ((chipRow["label" + labelIndex + "_conclusion"]?.ToString() ?? "") == "1")
                            ct = CtCalculator.CalculateSlopeCt(oList, assayId);
                        else
                            ct = 0;
                        // The column name is built from the label, so label 3 writes "ct3".
                        chipRow["ct" + labelIndex.ToString()] = ct;
                        System.IO.File.AppendAllText(
                            "CycleTestOut.txt",
                            "Ct" + labelIndex + ":" + ct + " "
                            );
                        FillCorrectedSignals(assayRunData, oList, assayId);
                    }
                    catch (Exception)
                    {

                    }
                });
                // CRLF closes this chip's trace line, which holds the uncorrected and corrected
                // values.
                System.IO.File.AppendAllText(
                    "CycleTestOut.txt",
                    "\r\n"
                    );
            });
            connection.Close();
        }
        /// <summary>
        /// Runs two passes over finished type-10 chips of assays 31 to 33. The first uses
        /// ChipDataParserV2 rows to collect Ct values into cts and to count failures. The second
        /// loads Chip_data entities and saves corrected signals, PCR cycles and Ct through
        /// RealTimeAssayResultParser and DatabaseUtils.
        /// </summary>
        private static void UpdateCorrectedSignalsAndPCRCycles()
        {
            DatabaseContext c = DatabaseConfig.GetNewContext();

            ChipDataParserV2 parser = new ChipDataParserV2();
            parser.AddWhereCondition("chip_data.assay_type = " + 10.ToString());
            parser.AddWhereCondition("assay_run.run_finished = 'true'");
            parser.AddWhereCondition("(assay_run.assay_id = '31' OR assay_run.assay_id = '32' OR assay_run.assay_id = '33')");

            DataTable nsdTable = parser.GetNonSignalData();
            nsdTable.Rows.Cast<DataRow>().ToList().ConvertAll<string>(a => a["chip_result_id"]?.ToString() ?? "");


            List<string> assayIDs = nsdTable.Rows.Cast<DataRow>().ToList().ConvertAll<string>(a => a["assay_id"]?.ToString() ?? "");

            SqlCeConnection connection = new SqlCeConnection(DatabaseConfig.db_connection_string);
            connection.Open();

            // resultLists, analyteMaps, assayIDs and nsdTable rows are all in nsdTable order. chipIndex
            // relies on that to pair them.
            List<List<result>> resultLists = nsdTable.Rows.Cast<DataRow>().ToList().ConvertAll<List<result>>(
                a => DatabaseUtils.ReconstructResultList(connection, a["chip_result_id"]?.ToString() ?? "")
                );

            List<RealTimeAssayResultParser.AnalyteMap> analyteMaps = nsdTable.Rows.Cast<DataRow>().ToList().ConvertAll<RealTimeAssayResultParser.AnalyteMap>(
                a => RealTimeAssayResultParser.GetAnalyteMap(c.Lots.Where(b => b.Lot_id == "" + a["lot_id"]).FirstOrDefault()));

            // Saturation is corrected for every chip up front, before labels are split out below.
            resultLists.ForEach(a => RealTimeAssayResultParser.CorrectPromptSaturation(a));

            // channelIndex counts every distinct label visited across all chips, including labels
            // that the analyte map skips.
            int channelIndex = 0;
            int chipIndex = 0;
            RealTimeAssayResultParser.OrderedSingleLabelResultList labelResults = null;
            int failCount = 0;
            List<double> cts = new List<double>();

            resultLists.ForEach(a =>
            {
                // Labels are taken in the order they first appear in the chip's result list.
                a.ConvertAll<int>(b => b.label).Distinct().ToList().ForEach(labelIndex =>
                {
                    channelIndex++;

                    // Labels missing from the lot's analyte map add nothing to cts or failCount.
                    if (analyteMaps[chipIndex].labelIndexList.Contains(labelIndex))
                    {
                        try
                        {
                            labelResults = new RealTimeAssayResultParser.OrderedSingleLabelResultList(a, labelIndex);
                            RealTimeAssayResultParser.CorrectPromptLinearDrop(labelResults, analyteMaps[chipIndex], (s) => { }, assayIDs[chipIndex]);

                            int analyteIndex = analyteMaps[chipIndex].GetAnalyteIndex(labelIndex);
                            // The conclusion is unboxed as int?, so a DBNull throws, is caught and
                            // counts as a failure. A value of 1 adds a slope Ct, and any other
                            // number adds 0.
                            if ((int?)nsdTable.Rows[chipIndex]["label" + labelIndex + "_conclusion"] == 1)
                                cts.Add(CtCalculator.CalculateSlopeCt(labelResults, assayIDs[chipIndex]));
                            else
                                cts.Add(0);
                        }
                        catch (Exception)
                        {
                            failCount++;
                        }
                    }
                });
                // chipIndex advances once per chip, after all of its labels, keeping it aligned
                // with analyteMaps, assayIDs and nsdTable rows.
                chipIndex++;
            });

            // A null Run_finished is treated as not finished.
            var chips = c.Chip_datas.Where(a => (a.Assay_run.Run_finished ?? false) && a.Assay_type == 10 &&
                (a.Assay_run.Assay_id == "31" || a.Assay_run.Assay_id == "32" || a.Assay_run.Assay_id == "33")).ToList();
            chips.ConvertAll<RealTimeAssayResultParser.AnalyteMap>(a => RealTimeAssayResultParser.GetAnalyteMap(c.Lots.Where(b => b.Lot_id == a.Lot_id).FirstOrDefault()));
            chips.ConvertAll<Assay_run_result>(a => a.Assay_run_results.FirstOrDefault());
            c.Assay_runs.Where(a => (a.Run_finished ?? false) && (a.Assay_id == "31" || a.Assay_id == "32" || a.Assay_id == "33")).ToList().ConvertAll<EntitySet<Chip_data>>(a => a.Chip_datas).ConvertAll<List<result>>(a => DatabaseUtils.ReconstructResultList(a.FirstOrDefault(), null, c));
            int chipCount = chips.Count();

            // An exception skips the rest of that chip, but labels already saved for it keep their
            // new values.
            foreach (Chip_data chip in chips)
            {
                try
                {
                    Assay_run assayRun = chip.Assay_run;
                    List<result> resultList = DatabaseUtils.ReconstructResultList(chip);
                    RealTimeAssayResultParser.CorrectPromptSaturation(resultList);
                    // Unlike the first pass, every distinct label is processed here, and the lot's
                    // analyte map is queried again for each label.
                    resultList.ConvertAll<int>(a => a.label).Distinct().ToList().ForEach(labelIndex =>
                    {
                        RealTimeAssayResultParser.OrderedSingleLabelResultList oList = 
                            new RealTimeAssayResultParser.OrderedSingleLabelResultList(resultList, labelIndex);
                        RealTimeAssayResultParser.CorrectPromptLinearDrop(oList,
                            RealTimeAssayResultParser.GetAnalyteMap(c.Lots.Where(l => l.Lot_id == chip.Lot_id).FirstOrDefault()),
                            (s) => { }, assayRun.Assay_id);
                        RealTimeAssayResultParser.SaveCorrectedSignalsAndPCRCycles(oList, chip, assayRun.Assay_id);

                        // Ct is set only when the chip has at least one run result, and only on
                        // the first one. It goes through DatabaseUtils.SetColumn with the label
                        // index and "Ct#".
                        if (chip.Assay_run_results.FirstOrDefault() != null)
                            DatabaseUtils.SetColumn(chip.Assay_run_results.FirstOrDefault(), labelIndex, "Ct#", CtCalculator.CalculateSlopeCt(oList, assayRun.Assay_id));
                    });
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }
        /// <summary>
        /// Main only calls SixChannelUpdate.Update; none of the private methods above run from it.
        /// </summary>
        public static void Main()
        {
             SixChannelUpdate.Update();
        }
    }
}
