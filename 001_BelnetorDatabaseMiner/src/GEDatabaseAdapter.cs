/*
 * Builds and runs a parameterised SQL Server Compact query over assay runs joined to their chip
 * data, lot, first analyte and result rows. The SQL is held as text fragments containing
 * placeholder tags that begin with '#'. AddColumn and the Add/Exclude filter methods splice text
 * in next to a tag while leaving the tag in place, and each filter value is stored as a numbered
 * parameter in sqlParameters. FinalCommandString fills in or strips the remaining tags, and
 * GetTable sends the text together with copies of the collected parameters. No shown method
 * removes a column or filter, so state only accumulates on an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlServerCe;
using System.Data;

namespace Belnetor.DatabaseMiner
{
    public class GEDatabaseAdapter
    {
        //sql commands
        private List<SqlCeParameter> sqlParameters = new List<SqlCeParameter>();
        /// <summary>
        /// Keeps column expressions in the order they were added. Besides blocking duplicates, it
        /// decides whether the assay_run_data join is emitted and whether FinalCommandString
        /// throws.
        /// </summary>
        private List<string> addedColumns = new List<string>();

        // fixed parts of command string
        private string selectAssayRun = "SELECT #TopRowCount #Columns FROM #AssayRunTable";
        /// <summary>
        /// Every chip and run filter is inserted at #ChipData, so each becomes an extra AND
        /// condition of this inner join's ON clause and drops rows that fail it. FinalCommandString
        /// fills #RunFinished with "AND run_finished = 1" while SelectFinishedAssaysOnly is true.
        /// </summary>
        private string joinChipData = @"
      INNER JOIN chip_data ON
      assay_run.assay_run_id = chip_data.assay_run_id #RunFinished
      #ChipData
    ";

        private string joinLot = @"
      INNER JOIN lot ON
      chip_data.lot_id = lot.lot_id
    ";
        
        private string joinAnalyte1 = @"
      INNER JOIN analyte AS analyte1 ON
      lot.analyte_id1 = analyte1.analyte_id
    ";
        private string joinAnalyte2 = @"
      INNER JOIN analyte AS analyte2 ON
      lot.analyte_id2 = analyte2.analyte_id OR lot.analyte_id2 = ''
    ";
        private string joinAnalyte3 = @"
      INNER JOIN analyte AS analyte3 ON
      lot.analyte_id3 = analyte3.analyte_id OR lot.analyte_id3 = ''
    ";
        private string joinAnalyte4 = @"
      INNER JOIN analyte AS analyte4 ON
      lot.analyte_id4 = analyte4.analyte_id OR lot.analyte_id4 = ''
    ";
        private string joinAnalyte5 = @"
      INNER JOIN analyte AS analyte5 ON
      lot.analyte_id5 = analyte5.analyte_id OR lot.analyte_id5 = ''
    ";
        private string joinAnalyte6 = @"
      INNER JOIN analyte AS analyte6 ON
      lot.analyte_id6 = analyte6.analyte_id OR lot.analyte_id6 = ''
    ";

        /// <summary>
        /// This join is on chip_result_id, so a chip with no matching assay_run_result row is
        /// dropped. Analyte name filters go in at #AssayRunResult.
        /// </summary>
        private string joinAssayRunResult = @"
      INNER JOIN assay_run_result ON
      chip_data.chip_result_id = assay_run_result.result_id
      #AssayRunResult
    ";

        /// <summary>
        /// Joins each result row to the data row with the same id. No shown method inserts text at
        /// #AssayRunData, and FinalCommandString removes the tag.
        /// </summary>
        private string joinAssayRunData = @"
      INNER JOIN assay_run_data ON
      assay_run_result.result_id = assay_run_data.data_id
      #AssayRunData
    ";

        /// <summary>
        /// Replaces #AssayRunTable when a top assay count is set. It selects the newest assay runs
        /// by run_number and aliases them back to assay_run, so the joins and column names
        /// elsewhere still resolve.
        /// </summary>
        private string topAssayCountString = "(SELECT TOP(#TopAssayCountValue) * FROM assay_run #TopAssayCountWhere ORDER BY run_number DESC) AS assay_run";
        /// <summary>
        /// Raw SQL text that is placed after WHERE in that subquery. Unlike the filter values, it
        /// is not turned into parameters.
        /// </summary>
        private string topAssaysWhereCondition = "";
        
        // dynamical parts of command string
        private int topRowCount = 0;
        /// <summary>
        /// For both this and topRowCount, zero (the default) or a negative value means no limit,
        /// because FinalCommandString only acts when the value is greater than 0.
        /// </summary>
        private int topAssayCount = 0;
        /// <summary>
        /// A single counter numbers every parameter, from AddParameter and GetSearchClause alike,
        /// so tags stay unique even when a name is reused. For example, AddLotIds with two ids and
        /// then again with one id gives lotIds0, lotIds1 and lotIds2.
        /// </summary>
        private int parameterCount = 0;

        /// <summary>
        /// Stays empty until SetOrderBy is called, and is always the last fragment in
        /// RawCommandString.
        /// </summary>
        private string orderBy = "";

        /// <summary>
        /// Read only when the final command is built, so it can be changed at any point before
        /// then.
        /// </summary>
        public bool SelectFinishedAssaysOnly = true;

        // properties
        private string RawCommandString
        {
            get 
            {
                // The fragments are concatenated in this fixed order whatever order the filters
                // were added in. The assay_run_data join appears only if some added column starts
                // with "assay_run_data".
                return selectAssayRun + " " + joinChipData + " " + joinLot + " " + joinAnalyte1 + " " + joinAssayRunResult + " " + (addedColumns.Exists(c => c.StartsWith("assay_run_data")) ? joinAssayRunData + " " : "") + orderBy;
            }
        }

        /// <summary>
        /// ToArray returns a new array, so callers cannot change the added columns through it.
        /// </summary>
        public string[] Columns { get { return addedColumns.ToArray(); } }
        public bool HasColumns { get { return addedColumns.Count > 0; } }
        public bool HasColumn(string column) { return addedColumns.Contains(column); }

        // set methods

        public void SetTopAssysWhere(string whereConditions)
        {
            topAssaysWhereCondition = whereConditions;
        }

        public void SetOrderBy(string[] columns, bool allDesc)
        {
            // A second call overwrites the previous ordering. " DESC" is appended once, after the
            // whole list: {"a","b"} with allDesc gives "ORDER BY a, b DESC".
            orderBy = "ORDER BY " + String.Join(", ", columns) + (allDesc ? " DESC" : "");
        }

        public void SetOrderBy(string[] columns)
        {
            SetOrderBy(columns, false);
        }
        
        public void SetTopRowCount(int topRowCount)
        {
            // Becomes TOP(n) on the outer SELECT, so it limits the joined result rows rather than
            // the assay runs.
            this.topRowCount = topRowCount;
        }

        public void SetTopAssayCount(int topAssayCount)
        {
            // Limits the assay_run rows fed into the joins to the newest n by run_number, through
            // topAssayCountString.
            this.topAssayCount = topAssayCount;
        }

        public int GetTopAssayCount()
        {
            return topAssayCount;
        }

        // ADD COLUMN METHODS
        
        public void AddColumn(string columnName)
        {
            // Duplicate names are ignored, so a column is never selected twice.
            if (HasColumn(columnName))
                return;

            // The new name goes right after the tag, ahead of the earlier names. The comma is
            // decided before the Add below, so adding "a", "b" and "c" yields "#Columns c, b, a".
            selectAssayRun = selectAssayRun.Replace("#Columns",
                        "#Columns " + columnName + (HasColumns ? "," : ""));

            addedColumns.Add(columnName);
        }

        public void AddColumns(string[] columnNames)
        {
            columnNames.ToList().ForEach(s => AddColumn(s));
        }
        
        // ADD SEARCH TERM METHODS

        public void AddMinMaxRunDate(DateTime date, bool isMin)
        {
            // isMin picks an inclusive lower bound (>=) or an inclusive upper bound (<=) on
            // run_ended. Calling it once for each gives a date range, because separate terms are
            // ANDed.
            joinChipData = AddSearchTerms(joinChipData,
                            "#ChipData",
                            new string[] { "assay_run.run_ended" },
                            isMin ? ">=" : "<=",
                            isMin ? "minRunDate" : "maxRunDate",
                            new object[] { date });
        }

        public void AddMinMaxRunNumber(string runNumber, bool isMin)
        {
            joinChipData = AddSearchTerms(joinChipData,
                            "#ChipData",
                            new string[] { "assay_run.run_number" },
                            isMin ? ">=" : "<=",
                            isMin ? "minRunNumber" : "maxRunNumber",
                            new object[] { runNumber });
        }
        
        public void AddAnalyteNames(string[] analyteNames)
        {
            // Each name gets one parameter, which is compared against all six analyte name columns
            // with OR. A result therefore matches if any of its analyte slots holds any of the
            // names.
            joinAssayRunResult = AddSearchTerms(joinAssayRunResult,
                            "#AssayRunResult",
                            new string[] { "assay_run_result.analyte1_name", "assay_run_result.analyte2_name", "assay_run_result.analyte3_name", "assay_run_result.analyte4_name", "assay_run_result.analyte5_name", "assay_run_result.analyte6_name" },
                            "=",
                            "analyteNames",
                            analyteNames);
        }

        public void AddLotIds(string[] lotIds)
        {
            joinChipData = AddSearchTerms(joinChipData,
                            "#ChipData",
                            new string[] { "chip_data.lot_id" },
                            "=",
                            "lotIds",
                            lotIds);
        }

        public void AddOperatorNames(string[] operatorNames)
        {
            joinChipData = AddSearchTerms(joinChipData,
                            "#ChipData",
                            new string[] { "assay_run.operator_name" },
                            "=",
                            "operatorNames",
                            operatorNames);
        }

        public void AddSampleNames(string[] sampleNames)
        {
            // add % character at both ends
            sampleNames = sampleNames.ToList().ConvertAll(s => "%" + s + "%").ToArray();

            // The % wrapping makes LIKE match the text anywhere in the sample name; for example,
            // "PTC" becomes "%PTC%". Multiple names are ORed.
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
                new string[] { "chip_data.sample_name"},
                "LIKE",
                "sampleNames",
                sampleNames);
        }

        public void AddFullRunSampleNames(string[] sampleNames)
        {
            // Each name becomes its own LIKE test with its own parameter. For example, {"A","B"}
            // gives "(sample_name LIKE @fullRunSampleNames0) OR (sample_name LIKE
            // @fullRunSampleNames1)".
            sampleNames = sampleNames.ToList().ConvertAll(s => "(sample_name LIKE @" + AddParameter("fullRunSampleNames", "%" + s + "%") + ")").ToArray();

            // Because the test is on assay_run_id through a subquery, this keeps every chip of a
            // run once any chip in that run matches. AddSampleNames, by contrast, keeps only the
            // matching chips.
            joinChipData = joinChipData.Replace("#ChipData",
                "#ChipData AND (assay_run.assay_run_id IN (SELECT DISTINCT assay_run_id FROM chip_data WHERE " + String.Join(" OR ", sampleNames) + "))\r\n      ");
        }

        public void AddInstrumentNames(string[] instrumentNames)
        {
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
                new string[] { "assay_run.instrument_name" },
                "=",
                "instrumentNames",
                instrumentNames);
        }

        public void AddAssayTypes(short[] assayTypes)
        {
            // The short values are boxed to object so they fit the shared object[] parameter of
            // AddSearchTerms.
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
                new string[] { "chip_data.assay_type" },
                "=",
                "assayTypes",
                assayTypes.Cast<object>().ToArray());
        }

        public void AddInstrumentSerials(string[] instrumentSerials)
        {
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
                new string[] { "assay_run.instrument_serial_number" },
                "=",
                "instrumentSerials",
                instrumentSerials);
        }

        public void AddChipPositions(short[] chipPositions)
        {
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
                new string[] { "chip_data.chip_position" },
                "=",
                "chipPositions",
                chipPositions.Cast<object>().ToArray());
        }

        public void AddChipResult1Types(short[] resultTypes)
        {
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
                new string[] { "chip_data.result" },
                "=",
                "result1Types",
                resultTypes.Cast<object>().ToArray());
        }

        public void AddRunNumbers(string[] runNumbers)
        {
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
                new string[] { "assay_run.run_number" },
                "=",
                "runNumbers",
                runNumbers);
        }

        public void AddUserSampleTypes(short[] userSampleTypes)
        {
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
                new string[] { "chip_data.user_sample_type", "chip_data.user_sample_type2", "chip_data.user_sample_type3", "chip_data.user_sample_type4", "chip_data.user_sample_type5", "chip_data.user_sample_type6" },
                "=",
                "userSampleTypes",
                userSampleTypes.Cast<object>().ToArray());
        }

        public void ExcludeUserSampleTypes(short[] excludedUserSampleTypes)
        {
            // With "<>", GetSearchClause joins terms with AND, so a chip is kept only if none of
            // its six type slots holds any excluded value.
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
               new string[] { "chip_data.user_sample_type", "chip_data.user_sample_type2", "chip_data.user_sample_type3", "chip_data.user_sample_type4", "chip_data.user_sample_type5", "chip_data.user_sample_type6" },
                "<>",
                "excludedUserSampleTypes",
                excludedUserSampleTypes.Cast<object>().ToArray());
        }

        public void ExcludeAssayIds(string[] excludedAssayIds)
        {
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
                new string[] { "assay_run.assay_id" },
                "<>",
                "excludedAssayIds",
                excludedAssayIds.Cast<object>().ToArray());
        }

        public void AddConclusions(short[] includedConclusions)
        {
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
                new string[] { "chip_data.result", "chip_data.result2", "chip_data.result3", "chip_data.result4", "chip_data.result5", "chip_data.result6" },
                "=",
                "includedConclusions",
                includedConclusions.Cast<object>().ToArray());
        }

        public void ExcludeConclusions(short[] excludedConclusions)
        {
            joinChipData = AddSearchTerms(joinChipData,
                "#ChipData",
               new string[] { "chip_data.result", "chip_data.result2", "chip_data.result3", "chip_data.result4", "chip_data.result5", "chip_data.result6" },
                "<>",
                "excludedConclusions",
                excludedConclusions.Cast<object>().ToArray());
        }
        
        // get table

        public string FinalCommandString
        {
            get
            {
                // With no columns the command would read "SELECT FROM", so building it is refused.
                if (!HasColumns)
                    throw new ApplicationException("No columns added");

                // RawCommandString is recomposed from the current fragments on every read, so
                // filters added after an earlier read still appear.
                string command = RawCommandString;

                // replace top row count value
                if (topRowCount > 0)
                    command = command.Replace("#TopRowCount", "TOP(" + topRowCount.ToString() + ")");
                
                // replace top assay count value
                if (topAssayCount > 0)
                {
                    // The WHERE text is inserted only when it is non-empty; otherwise the leftover
                    // #TopAssayCountWhere tag is removed further down.
                    if (topAssaysWhereCondition != "")
                    {
                        topAssayCountString = topAssayCountString.Replace("#TopAssayCountWhere", "WHERE " + topAssaysWhereCondition);
                    }

                    // This must run before #TopAssayCountValue is replaced and before the cleanup
                    // below. That tag only exists inside the substituted subquery text, and the
                    // cleanup would otherwise turn #AssayRunTable into plain assay_run.
                    command = command.Replace("#AssayRunTable", topAssayCountString);
                    command = command.Replace("#TopAssayCountValue", topAssayCount.ToString() ?? "");
                }

                // remove ending and unused tags
                command = command.Replace("#Columns", "");
                // The cleanup must come after the substitutions above. Any tag still present here
                // was either unused or left open for more filters, and is dropped. The defaults
                // are no TOP and the plain assay_run table.
                command = command.Replace("#TopRowCount", "");
                command = command.Replace("#AssayRunTable", "assay_run");
                command = command.Replace("#TopAssayCountWhere", "");
                command = command.Replace("#ChipData", "");
                command = command.Replace("#AssayRunResult", "");
                command = command.Replace("#AssayRunData", "");

                // add finished requirement
                command = command.Replace("#RunFinished", 
                    SelectFinishedAssaysOnly ? "AND run_finished = 1 " : "");

                return command;
            }
        }

        public DataTable GetTable(string connectionString)
        {
            SqlCeCommand command = new SqlCeCommand(FinalCommandString);

            // New parameter objects are created from each stored name and value on every call,
            // which leaves sqlParameters itself as it is.
            command.Parameters.AddRange(sqlParameters.Select(p => new SqlCeParameter(p.ParameterName, p.Value)).ToArray());
            
            return TableUtils.GetDataTable(connectionString,
                command);
        }

        private string AddParameter(string parameterName, object value)
        {
            // Post-increment means the tag uses the current count and then the counter advances; a
            // count of 3 gives "fullRunSampleNames3". The tag is returned without "@", and the
            // caller adds the prefix.
            string parameterTag = parameterName + parameterCount++;
            sqlParameters.Add(new SqlCeParameter(parameterTag, value));
            return parameterTag;
        }

        private string GetSearchClause(string[] columns, string comparator, string parameterName, object[] values)
        {
            // An exclusion must hold for every column and value, so "<>" terms are ANDed. All
            // other comparators used here (=, LIKE, >=, <=) are ORed.
            string separator = comparator == "<>" ? " AND " : " OR ";
            string clause = "(";

            for (int i = 0; i < values.Length; i++)
            {
                // Each value gets one tag, shared by every column. With columns {c1,c2},
                // comparator "=", values {x,y}, name p and count 0, the clause is "(c1 = @p0 OR c2
                // = @p0 OR c1 = @p1 OR c2 = @p1)".
                string parameterTag = parameterName + parameterCount++;

                for (int j = 0; j < columns.Length; j++)
                {
                    clause += columns[j] + " " + comparator + " @" + parameterTag + (j == columns.Length - 1 ? "" : separator);
                }
                // No separator is added after the last value, so the closing parenthesis follows
                // the final term directly.
                clause += (i == values.Length - 1 ? "" : separator);

                sqlParameters.Add(new SqlCeParameter(parameterTag, values[i]));
            }

            clause += ")";

            return clause;
        }

        private string AddSearchTerms(string joinClause, string tag, string[] columns, string comparator, string parameterName, object[] values)
        {
            // The tag is put back in front of the new term so later calls can keep appending. Each
            // call's group is ANDed to what is already there, and newer groups end up in the text
            // before older ones.
            return joinClause.Replace(tag, 
                tag + " AND "
                + GetSearchClause(columns, comparator, parameterName, values) + "\r\n      ");
        }

        /// <summary>
        /// Builds a sample query with several kinds of filter and prints the SQL text. No
        /// connection is opened, so the parameter values themselves are not shown.
        /// </summary>
        public static void Main()
        {
            // test methods
            GEDatabaseAdapter adapter = new GEDatabaseAdapter();
            adapter.AddAnalyteNames(new string[]{"MRSA", "Mec"});
            adapter.AddLotIds(new string[] { "21332", "12211" });
            adapter.AddOperatorNames(new string[] { "operator1", "operator2", "operator3" });
            adapter.AddSampleNames(new string[] { "PTC" });
            adapter.AddChipPositions(new short[] { 2, 3 });
            adapter.AddUserSampleTypes(new short[] { 5, 10 });
            adapter.AddMinMaxRunDate(new DateTime(2011, 05, 12), true);
            adapter.AddMinMaxRunDate(DateTime.Now, false);
            adapter.AddColumn("*");

            Console.WriteLine(adapter.FinalCommandString);
        }
    }
}
