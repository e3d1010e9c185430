/*
 * Upgrades an existing database's schema and data to version currentDbVersion. Update backs up the
 * database file, adds any missing numbered columns described by the stub arrays, and changes
 * chip.lot_id's type. It then converts old noro lots, analytes and chip data, clears duplicated
 * analyte ids, and finally stamps the version in the configuration table. Column stubs have the
 * form name/type or name/type/default, with '#' in the name replaced by each channel index up to
 * 6. The reflection helpers read and write entity properties by column name, converting to the
 * property's non-nullable type.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Reflection;

namespace measure.Database
{
    public class SixChannelUpdate
    {
        /// <summary>
        /// Written to configuration.db_version last in Update, and compared in MakeABackup to
        /// decide whether a pre-upgrade copy is made.
        /// </summary>
        public static readonly short currentDbVersion = 3;

        private static readonly string[] AssayRunResultColumns = new string[]{
            "label#_value/float",
            "label#_expression/ntext",
            "label#_conclusion/int",
            "analyte#_name/nvarchar(40)"
        };

        private static readonly string[] AssayRunResultCtColumns = new string[]{
            "ct#/float"
        };

        private static readonly string[] ChipDataColumns = new string[] {
            "result#/smallint",
            "qc_result#/smallint",
            "user_sample_type#/smallint",
            "oc_noise_qc_result#/smallint",
            "oc_signal_qc_result#/smallint",
            "pallura#/nvarchar(10)"
        };

        private static readonly string[] LotColumns = new string[] {
            "label#_hl_value/float",
            "label#_high_failure_limit/float",
            "label#_low_failure_limit/float",
            "label#_failed_limit/float",
            "oc_signal_label#/float",
            "analyte_id#/nvarchar(30)/''"
        };

        /// <summary>
        /// This name has no '#', so Update checks the same db_version column on each pass of its
        /// index loop.
        /// </summary>
        private static readonly string[] ConfigurationColumns = new string[]{
            "db_version/smallint/2"
        };

        private static readonly string[] AssayRunDataColumns = new string[]{
            "Corrected_signal/float",
            "Pcr_cycle/smallint"
        };

        /// <summary>
        /// Converts a barcode's lot row in memory only and submits nothing. Unlike the database
        /// pass, all three failed limits are set to 21/20/21 whatever their old values.
        /// </summary>
        public static void ConvertOldNoro(lot_barcode b) {
            if (b.LotRow.Analyte_id1 == "029" && b.LotRow.Analyte_id2 == "028" && b.LotRow.Lot_type == (int)lot_barcode.e_lot_type.six_channel) {
                b.LotRow.Lot_type = (short)lot_barcode.e_lot_type.six_channel_2;

                ConvertOldNoroCutoffs(b.LotRow);

                if (b.LotRow.Assay_id == "30") {
                    b.LotRow.Assay_id = "32";
                }

                b.LotRow.Label1_failed_limit = 21;
                b.LotRow.Label2_failed_limit = 20;
                b.LotRow.Label3_failed_limit = 21;
            }
        }

        public static void ConvertOldNoro() {
            var c = new DatabaseContext(DatabaseConfig.db_connection_string);

            // Noro5 reagent lots
            c.Lots.Where(l=>l.Analyte_id1 == "029" && l.Analyte_id2 == "028" && l.Lot_type == (int)lot_barcode.e_lot_type.six_channel).ToList().ForEach(l => {
                Program.LogInfo("Converting to new noro, lot id: " + l.Lot_id);

                // After changes are submitted, the new type keeps the six_channel filter from
                // selecting this lot again, so the cutoff scaling runs once per lot.
                l.Lot_type = (short)lot_barcode.e_lot_type.six_channel_2;

                ConvertOldNoroCutoffs(l);
     
                if (l.Assay_id == "30") {
                    Program.LogInfo("Converting assay id 30 -> 32.");
                    l.Assay_id = "32";
                }
            });

            // Noro5 & Sapo5 kit lots
            var noroLots = c.Lots.Where(l => l.Analyte_id1 == "029" && l.Analyte_id2 == "028");
            // Covers every lot with these analyte ids, whatever its type. Limits are replaced only
            // while they still hold the old values 29/27/29, so a second run leaves them
            // unchanged.
            noroLots.ToList().ForEach(l => {
                Program.LogInfo("Converting lot result cycles, lot id: " + l.Lot_id);

                if (l.Label1_failed_limit == 29)
                    l.Label1_failed_limit = 21;

                if (l.Label2_failed_limit == 27)
                    l.Label2_failed_limit = 20;

                if (l.Label3_failed_limit == 29)
                    l.Label3_failed_limit = 21;
            });

            // Noro & Sapo analytes
            c.Analytes.Where(a => a.Analyte_id == "028").ToList().ForEach(a => {
                AssayTypeToRealTime(a);
            }); ;
            
            c.Analytes.Where(a => a.Analyte_id == "029").ToList().ForEach(a => {
                AssayTypeToRealTime(a);
            }); ;

            // Runs before SubmitChanges, so the chip data changes are saved in the same submit as
            // the lot and analyte changes.
            ConvertOldNoroChipDataAssayTypes(c, noroLots);

            c.SubmitChanges();
        }

        private static void ConvertOldNoroChipDataAssayTypes(DatabaseContext c, IQueryable<Lot> noroLots)
        {
            var start = DateTime.Now;
            int i = 0;
            // Materializes the lot ids into a local list that the chip data filter checks against.
            var idList = noroLots.ToList().ConvertAll(l=>l.Lot_id);
            c.Chip_datas.Where(d => d.Assay_type == (int)assay_params.assay_type.multiplex && 
                                    idList.Contains(d.Lot_id)).ToList().ForEach(d => {
                d.Assay_type = (short)assay_params.assay_type.real_time;
                i++;
            });
            Program.LogInfo("Converted " + i + " noro 'chip_data.assay_types' from 'multiplex' to 'real_time' in " + (DateTime.Now - start).TotalMilliseconds.ToString("f1") + " ms");
        }

        private static void ConvertOldNoroCutoffs(Lot lot)
        {
            Program.LogInfo("Converting lot cutoffs. Lot id: " + lot.Lot_id + ", old cutoffs: " + lot.Label1_hl_value + "|" + lot.Label2_hl_value + "|" + lot.Label3_hl_value);
            // Scales each cutoff by 0.1, rounded to three decimals; for example, 35 becomes 3.5. A
            // null cutoff throws from .Value.
            lot.Label1_hl_value = Math.Round(lot.Label1_hl_value.Value * 0.1, 3);
            lot.Label2_hl_value = Math.Round(lot.Label2_hl_value.Value * 0.1, 3);
            lot.Label3_hl_value = Math.Round(lot.Label3_hl_value.Value * 0.1, 3);
        }

        private static void AssayTypeToRealTime(Analyte a) {
            if (a.Assay_type != (int)assay_params.assay_type.real_time) {
                Program.LogInfo("Convering analyte's assay type to 'real time'. Analyte id: " + a.Analyte_id + ", old assay type: " + ((assay_params.assay_type)a.Assay_type.Value).ToString());
                a.Assay_type = (short)assay_params.assay_type.real_time;
            }
        }

        // Clears analyte ids 2 and 3 where they duplicate analyte id 1
        public static void RemoveMultipleAnalyteIDs()
        {
            var c = new DatabaseContext(DatabaseConfig.db_connection_string);

            // Id 3 is cleared before id 2, so a lot with all three ids equal ends with only id 1
            // set; lots whose ids are already both empty also match and are rewritten to empty.
            c.Lots.Where(l => l.Analyte_id1 == l.Analyte_id3).ToList().ForEach(l => {
                l.Analyte_id3 = "";
            });

            c.Lots.Where(l => l.Analyte_id1 == l.Analyte_id2).ToList().ForEach(l => {
                l.Analyte_id2 = "";
            });

            c.SubmitChanges();
        }

        public static void SetDBField(object dbObject, string column, object value)
        {
            // The property name must match exactly; an unknown name leaves p null and the next
            // line throws.
            var p = dbObject.GetType().GetProperty(column);
            var type = Nullable.GetUnderlyingType(p.PropertyType);
            // Converts to the underlying type of a nullable property; for example, an int 3
            // written to a short? property is stored as short 3.
            p.SetValue(dbObject, Convert.ChangeType(value, type == null ? p.PropertyType : type), null);            
        }

        public static object GetDbParameter(object dbObject, string column)
        {
            var p = dbObject.GetType().GetProperty(column);
            object value = p.GetValue(dbObject, null);
            // A null value returns null before any conversion; otherwise a short? holding 3 comes
            // back as a boxed short.
            if (value == null) return null;
            var type = Nullable.GetUnderlyingType(p.PropertyType);
            return Convert.ChangeType(value, type == null ? p.PropertyType : type);
        }

        private static void Update(string table, string[] columnStubs, int startIndex)
        {
            columnStubs.ToList().ForEach(c =>
            {
                // Each stub expands to indices startIndex through 6; for example,
                // "analyte_id#/nvarchar(30)/''" with start 3 gives analyte_id3 to analyte_id6.
                for (int i = startIndex; i < 7; i++)
                {
                    var p = c.Split('/');
                    p[0] = p[0].Replace("#", i.ToString());
                    if (!DatabaseUtils.ColumnExists(table, p[0]))
                    {
                        // The flag is true only for two-part stubs, and the third part, if any, is
                        // passed as the default, such as "''" or "2". Existing columns are
                        // skipped, so reruns add nothing.
                        DatabaseUtils.AddColumn(table, p[0], p[1], p.Length == 2, p.Length == 2 ? "" : p[2]);
                    }
                }
            });
        }

        private static void Update(string table, string[] columnStubs)
        {
            Update(table, columnStubs, 3);
        }

        private static void MakeABackup()
        {
            try
            {
                if (!DatabaseUtils.ColumnExists("configuration", "db_version"))
                {
                    // A missing db_version column means a version 1 database, copied as
                    // <db_path>.<ddMMyyyy>.v1_backup.
                    System.IO.File.Copy(DatabaseConfig.db_path, DatabaseConfig.db_path + "." + DateTime.Now.ToString("ddMMyyyy") + ".v1_backup");
                }
                else
                {
                    var v = DatabaseConfig.GetNewContext().Configurations.First().Db_version;
                    if (v != currentDbVersion)
                    {
                        // For example, version 2 is copied to <db_path>.<ddMMyyyy>.v2_backup.
                        // File.Copy does not overwrite, so a second attempt on the same day throws
                        // and is only logged.
                        System.IO.File.Copy(DatabaseConfig.db_path, DatabaseConfig.db_path + "." + DateTime.Now.ToString("ddMMyyyy") + ".v" + v + "_backup");
                    }
                }
            }
            catch (Exception e)
            {
                // Backup failures are logged and the upgrade still goes on.
                Program.LogError("Version database backup failed.");
                Program.LogError(e);
            }
        }

        private static void UpdateDbVersion()
        {
            var c = DatabaseConfig.GetNewContext();
            // Runs last in Update, so the version is stamped only if every earlier step finished
            // without throwing.
            if (c.Configurations.First().Db_version != currentDbVersion)
            {
                c.Configurations.First().Db_version = currentDbVersion;
                c.SubmitChanges();
            }
        }

        private static void UpdateChipLotIdType() {
            DatabaseUtils.ChangeDataType("chip", "lot_id", "nvarchar(10)");
        }

        public static void Update()
        {
            // The backup runs before any schema change because it reads db_version to name the
            // copy, and adding that column first would hide a version 1 database.
            MakeABackup();

            // Configuration columns come first so db_version exists before UpdateDbVersion reads
            // it.
            Update("configuration", ConfigurationColumns);
            Update("lot", LotColumns);
            Update("chip_data", ChipDataColumns);
            Update("assay_run_result", AssayRunResultColumns);
            Update("assay_run_data", AssayRunDataColumns);
            // The ct columns start at index 1, giving ct1 to ct6; the other tables start at 3.
            Update("assay_run_result", AssayRunResultCtColumns, 1);
            UpdateChipLotIdType();
            // Data conversions follow the column additions because they use the numbered lot
            // columns added above.
            ConvertOldNoro();
            RemoveMultipleAnalyteIDs();

            UpdateDbVersion();
        }

        public static void Main()
        {
        }
    }
}
