/*
 * Holds the parameters for one chip: lot and sample identity, status flags, lot coefficients, and
 * up to six numbered sets of per-label (per-channel) limits, analyte data and user sample types,
 * all as public fields. Per-label values are reached by reflection. A LabelParamType and a 1-based
 * label index become a field or database column name by filling the "#" in a template, so callers
 * loop over DatabaseConfig.channelCount instead of naming each field. ImportLot fills limits and
 * analyte data from the database, and ImportBarcodeData and Import fill identity from a barcode or
 * a stored Chip_data row. The Export methods copy values back into Chip_data and Assay_run_result
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using measure.Database;
using log4net;
using measure.conclusions;


namespace measure
{
    public class chip_params
    {
        /// <summary>
        /// Field name templates, indexed by the ordinal of LabelParamType. The nine entries here,
        /// in dbFieldNames and in the enum must stay in the same order. GetFieldName puts the label
        /// index in place of "#".
        /// </summary>
        public static readonly string[] fieldNames = { "label#_long_name", "raw_data_low_limit_label#", "raw_data_high_limit_label#", "label#_failed_limit", "higher_limit_label#", "user_sample_type#",
                                    "analyte_type#", "analyte_id#", "expr#" };

        /// <summary>
        /// Database column templates for the same parameter kinds, used by GetDbFieldName. Several
        /// differ from the field names: HigherLimit maps to label#_hl_value, RawDataLowLimit to
        /// label#_low_failure_limit and AnalyteType to analyte#_name.
        /// </summary>
        public static readonly string[] dbFieldNames = { "label#_long_name", "label#_low_failure_limit", "label#_high_failure_limit", "label#_failed_limit", "label#_hl_value", "user_sample_type#",
                                    "analyte#_name", "analyte_id#", "calculation_equation" };

        public enum LabelParamType { LongName, RawDataLowLimit, RawDataHighLimit, FailedLimit, HigherLimit, UserSampleType, AnalyteType, AnalyteId, LabelExpression };

        /// <summary>
        /// The numbered fields below are found by their exact names through reflection, so each
        /// name must match what GetFieldName builds from fieldNames for that label.
        /// </summary>
        public double higher_limit_label1;
        public double higher_limit_label2;
        public double higher_limit_label3;
        public double higher_limit_label4;
        public double higher_limit_label5;
        public double higher_limit_label6;
        public double raw_data_low_limit_label1;
        public double raw_data_low_limit_label2;
        public double raw_data_low_limit_label3;
        public double raw_data_low_limit_label4;
        public double raw_data_low_limit_label5;
        public double raw_data_low_limit_label6;
        public double raw_data_high_limit_label1;
        public double raw_data_high_limit_label2;
        public double raw_data_high_limit_label3;
        public double raw_data_high_limit_label4;
        public double raw_data_high_limit_label5;
        public double raw_data_high_limit_label6;
        public double label1_failed_limit;
        public double label2_failed_limit;
        public double label3_failed_limit;
        public double label4_failed_limit;
        public double label5_failed_limit;
        public double label6_failed_limit;
        public double a1;
        public double a2;
        public double c1;
        public double c2;
        public string analyte_id1 = "";
        public string analyte_id2 = "";
        public string analyte_id3 = "";
        public string analyte_id4 = "";
        public string analyte_id5 = "";
        public string analyte_id6 = "";
        public string assay_id = "";
        public string lot_id = "";
        public e_sample_type sample_type = e_sample_type.unknown;
        public string sample_name = "";
        public string chip_serial_number = "0";
        /// <summary>
        /// Label 1's user sample type has no digit in its name, and GetFieldName drops the index
        /// for that one case.
        /// </summary>
        public e_user_sample_type user_sample_type;
        public e_user_sample_type user_sample_type2;
        public e_user_sample_type user_sample_type3;
        public e_user_sample_type user_sample_type4;
        public e_user_sample_type user_sample_type5;
        public e_user_sample_type user_sample_type6;
        public string analyte_type1 = "";
        public string analyte_type2 = "";
        public string analyte_type3 = "";
        public string analyte_type4 = "";
        public string analyte_type5 = "";
        public string analyte_type6 = "";
        public string expr1 = "";
        public string expr2 = "";
        public string expr3 = "";
        public string expr4 = "";
        public string expr5 = "";
        public string expr6 = "";
        public bool manual_sample_info = false;
        public bool automatically_named_sample = false;
        public bool missing_barcode = false;
        public bool defined = false;
        public bool expired_chip = false;
        public int days_since_last_qc = 0;
        public string param1 = "";
        public string param2 = "";
        /// <summary>
        /// Only three long-name fields exist, and ImportLot fills all three from the first
        /// channel's analyte.
        /// </summary>
        public string label1_long_name = "";
        public string label2_long_name = "";
        public string label3_long_name = "";
        public short chip_position = 0;
        public assay_params.assay_type assay_type;
        public assay.e_multiplex_assay_interpretation ma_interpretation;
        /// <summary>
        /// Set true by Import and ImportLot. ImportBarcodeData copies it from the barcode.
        /// </summary>
        public bool exists = false;
        /// <summary>
        /// The Chip_data row last passed to Import, stored as given.
        /// </summary>
        public Database.Chip_data importedChipData = null;

        /// <summary>
        /// Each row starts with an assay type. The entries after it are the lot types
        /// AssayLotCompatibilityCheck accepts for that assay, so real_time accepts two lot types.
        /// </summary>
        private static readonly object[][] assayLotCompatibilityList = {
            new object[] {assay_params.assay_type.not_defined, null},
            new object[] {assay_params.assay_type.qualitative, lot_barcode.e_lot_type.qualitative},
            new object[] {assay_params.assay_type.quantitative, null},
            new object[] {assay_params.assay_type.allelic_discrimination, lot_barcode.e_lot_type.ad},
            new object[] {assay_params.assay_type.multiplex, lot_barcode.e_lot_type.multiplexed},
            new object[] {assay_params.assay_type.standby, null},
            new object[] {assay_params.assay_type.electronic_check, null},
            new object[] {assay_params.assay_type.optical_check, lot_barcode.e_lot_type.optical_check},
            new object[] {assay_params.assay_type.cleaning, lot_barcode.e_lot_type.cleaning},
            new object[] {assay_params.assay_type.qualitative_special, lot_barcode.e_lot_type.qualitative_special},
            new object[] {assay_params.assay_type.real_time, lot_barcode.e_lot_type.six_channel, lot_barcode.e_lot_type.six_channel_2}
        };
        /// <summary>
        /// Gives the user sample type SetUserSampleType stores for a label of each assay type.
        /// Several assay types share unknown_qualitative or not_defined.
        /// </summary>
        private static readonly object[][] assayToUserSampleType = {
                                                                       new object[] {assay_params.assay_type.not_defined, e_user_sample_type.not_defined },
                                                                       new object[] {assay_params.assay_type.qualitative, e_user_sample_type.unknown_qualitative },
                                                                       new object[] {assay_params.assay_type.quantitative, e_user_sample_type.not_defined },
                                                                       new object[] {assay_params.assay_type.allelic_discrimination, e_user_sample_type.unknown_ad },
                                                                       new object[] {assay_params.assay_type.multiplex, e_user_sample_type.unknown_qualitative },
                                                                       new object[] {assay_params.assay_type.standby, e_user_sample_type.not_defined },
                                                                       new object[] {assay_params.assay_type.electronic_check, e_user_sample_type.not_defined },
                                                                       new object[] {assay_params.assay_type.optical_check, e_user_sample_type.optical_check },
                                                                       new object[] {
                                                                           assay_params.assay_type.cleaning,
                                                                           e_user_sample_type.cleaning
                                                                       },
                                                                       new object[] {
                                                                           assay_params.assay_type.qualitative_special,
                                                                           e_user_sample_type.unknown_qualitative
                                                                       },
                                                                       new object[] {
                                                                           assay_params.assay_type.real_time,
                                                                           e_user_sample_type.unknown_qualitative
                                                                       }
                                                                   };

        /// <summary>
        /// True when at least one chip has at least one label whose user sample type passes
        /// conclusion.is_qc_type; an empty array gives false. The Cast works because
        /// GetLabelParamList returns the enum values boxed.
        /// </summary>
        public static bool IsAnyChipQC(chip_params[] chipParams)
        {
            return chipParams.ToList().Exists(c => c.GetLabelParamList(LabelParamType.UserSampleType).Cast<e_user_sample_type>().ToList().Exists(p => conclusion.is_qc_type(p)));
        }

        public object GetLabelParameter(int labelIndex, LabelParamType paramType)
        {
            // Reads the named public field by reflection and returns it boxed, for example a
            // double limit or an e_user_sample_type.
            return GetType().GetField(GetFieldName(labelIndex, paramType)).GetValue(this);
        }
        public void SetLabelParameter(int labelIndex, LabelParamType paramType, object value)
        {
            // The value must fit the field's type, or FieldInfo.SetValue throws.
            GetType().GetField(GetFieldName(labelIndex, paramType)).SetValue(this, value);
        }
        public List<object> GetLabelParamList(LabelParamType paramType)
        {
            var list = new List<object>();
            // Labels run from 1 to DatabaseConfig.channelCount inclusive. Null values are left
            // out, so the list can be shorter than the channel count, and its positions then no
            // longer match label indexes.
            for (int i = 1; i < DatabaseConfig.channelCount + 1; i++)
            {
                object value = GetLabelParameter(i, paramType);
                if (value != null)
                {
                    list.Add(value);
                }
            }
            return list;
        }

        /// <summary>
        /// Same walk as the instance overload, but it reads the capitalised column names of a
        /// database entity through SixChannelUpdate.GetDbParameter.
        /// </summary>
        public static List<object> GetLabelParamList(chip_params.LabelParamType paramType, object dbObject)
        {
            var list = new List<object>();
            for (int i = 1; i < DatabaseConfig.channelCount + 1; i++)
            {
                object value = SixChannelUpdate.GetDbParameter(dbObject, GetDbFieldName(i, paramType, true));
                if (value != null)
                {
                    list.Add(value);
                }
            }
            return list;
        }

        /// <summary>
        /// Copies chip identity, flags and assay type into a Chip_data row, with enums stored as
        /// short. It then writes each label's user sample type into that label's numbered column.
        /// </summary>
        public void Export(Chip_data chipData)
        {
            chipData.Sample_name = this.sample_name;
            chipData.Sample_type = (short)this.sample_type;
            chipData.Manual_sample_info = manual_sample_info;
            chipData.Missing_barcode = missing_barcode;
            chipData.Defined = defined;
            chipData.Expired_chip = expired_chip;
            chipData.Days_since_last_qc = days_since_last_qc;
            chipData.Automatically_named_sample = automatically_named_sample;
            chipData.Assay_type = (short)assay_type;
            chipData.Chip_serial_number = chip_serial_number;
            chipData.Lot_id = lot_id;
            chipData.Chip_position = chip_position;

            for (int i = 0; i < DatabaseConfig.channelCount; i++)
            {
                SixChannelUpdate.SetDBField(chipData, GetDbFieldName(i + 1, LabelParamType.UserSampleType, true), GetLabelParameter(i + 1, LabelParamType.UserSampleType));
            }
        }


        /// <summary>
        /// Writes only the sample-naming fields, chip position and user sample types. The row's
        /// lot, serial number, barcode flags and assay type are left as they were.
        /// </summary>
        public void ExportSampleInfo(Chip_data chipData)
        {
            chipData.Sample_name = this.sample_name;
            chipData.Manual_sample_info = manual_sample_info;
            chipData.Automatically_named_sample = automatically_named_sample;
            chipData.Chip_position = chip_position;

            for (int i = 0; i < DatabaseConfig.channelCount; i++)
            {
                SixChannelUpdate.SetDBField(chipData, GetDbFieldName(i + 1, LabelParamType.UserSampleType, true), GetLabelParameter(i + 1, LabelParamType.UserSampleType));
            }
        }


        /// <summary>
        /// Reverse of Export(Chip_data). Nullable columns become false or 0 when null, and exists
        /// is set true because a stored row was supplied.
        /// </summary>
        public void Import(Chip_data chipData)
        {
            sample_name = chipData.Sample_name;
            sample_type = (e_sample_type)chipData.Sample_type;
            manual_sample_info = chipData.Manual_sample_info .GetValueOrDefault();
            missing_barcode = chipData.Missing_barcode .GetValueOrDefault();
            defined = chipData.Defined .GetValueOrDefault();
            exists = true;
            expired_chip = chipData.Expired_chip .GetValueOrDefault();
            days_since_last_qc = chipData.Days_since_last_qc .GetValueOrDefault();
            automatically_named_sample = chipData.Automatically_named_sample .GetValueOrDefault();
            // A null Assay_type becomes 0 before the cast to the enum.
            assay_type = (assay_params.assay_type)chipData.Assay_type .GetValueOrDefault();
            chip_serial_number = chipData.Chip_serial_number;
            lot_id = chipData.Lot_id;
            chip_position = chipData.Chip_position;

            for (int i = 0; i < DatabaseConfig.channelCount; i++)
            {
                object label = SixChannelUpdate.GetDbParameter(chipData, GetDbFieldName(i + 1, LabelParamType.UserSampleType, true));
                // A null column is passed on as not_defined rather than null.
                SetLabelParameter(i + 1, LabelParamType.UserSampleType, label == null ? e_user_sample_type.not_defined : label);
            }
            importedChipData = chipData;

        }

        public static string GetFieldName(int labelIndex, LabelParamType paramType)
        {
            // Examples: (1, UserSampleType) gives user_sample_type, (2, UserSampleType) gives
            // user_sample_type2, and (3, RawDataLowLimit) gives raw_data_low_limit_label3.
            bool isFirstUserSampleType = paramType == LabelParamType.UserSampleType && labelIndex == 1;
            return fieldNames[(int)paramType].Replace("#", isFirstUserSampleType ? "" : labelIndex.ToString());
        }

        public static string GetDbFieldName(int labelIndex, LabelParamType paramType, bool upperFirst)
        {
            bool isFirstUserSampleType = paramType == LabelParamType.UserSampleType && labelIndex == 1;
            string fieldName = dbFieldNames[(int)paramType].Replace("#", isFirstUserSampleType ? "" : labelIndex.ToString());
            if (upperFirst)
            {
                // Only the first character is upper-cased, so (2, HigherLimit, true) gives
                // Label2_hl_value, the form used for entity column names in this file.
                return fieldName.Substring(0, 1).ToUpper() + fieldName.Substring(1, fieldName.Length - 1);
            }
            return fieldName;
        }

        /// <summary>
        /// Copies one column of a database entity into the matching field for a label, using the
        /// capitalised column name.
        /// </summary>
        private void SetLabelParameter(object bdObject, int labelIndex, LabelParamType paramtype)
        {
            object value = SixChannelUpdate.GetDbParameter(bdObject, chip_params.GetDbFieldName(labelIndex, paramtype, true));
            SetLabelParameter(labelIndex, paramtype, value);
        }

        /// <summary>
        /// Finds the row for assayType and returns as soon as any later entry equals lotType; for
        /// example, real_time passes with six_channel or six_channel_2. If no row exists, Find
        /// returns null and Skip throws. A null entry fails the enum unboxing. The catch rewraps
        /// both errors with "Assay-Lot cross check failed". A row with no matching lot type falls
        /// through to the NotFoundException.
        /// </summary>
        private void AssayLotCompatibilityCheck(assay_params.assay_type assayType, lot_barcode.e_lot_type lotType)
        {
            try
            {
                if (assayLotCompatibilityList.ToList().Find(o => (assay_params.assay_type)o[0] == assayType).Skip(1).ToList().Any(b => (lot_barcode.e_lot_type)b == lotType))
                    return;
            }
            catch (Exception e)
            {
                throw new Exception("Assay-Lot cross check failed: " + e.Message);
            }

            throw new NotFoundException(typeof(lot_barcode.e_lot_type), "Lot not compatible with assay. Assay type: " + assayType.ToString() + ", Lot type: " + lotType.ToString());
        }

        public void ImportBarcodeData(chip_barcode barcode, short chipPosition)
        {
            lot_id = barcode.lot_number;
            defined = barcode.defined;
            exists = barcode.exists;
            sample_type = barcode.sample_type;
            chip_serial_number = barcode.chip_serial_number;
            chip_position = chipPosition;
            // A chip whose barcode is not defined is flagged as missing its barcode.
            missing_barcode = !defined;
        }

        /// <summary>
        /// Loads a lot and its analytes from the database into this object. It throws if the lot,
        /// its assay or any referenced analyte is missing, if the first channel has no analyte id,
        /// or if an analyte fails the lot compatibility check. Fields already written before a
        /// throw keep their new values.
        /// </summary>
        public void ImportLot(string databaseLotId)
        {
            // All queries below go through this one context, built from
            // DatabaseConfig.db_connection_string.
            DatabaseContext db = new DatabaseContext(DatabaseConfig.db_connection_string);
            
            var lot = db.Lots.FirstOrDefault(l => l.Lot_id == databaseLotId);
            if (lot == null)
            {
                throw new NotFoundException(typeof(Lot), "Lot not found in database with lot id: " + databaseLotId);
            }

            // This only checks that the assay exists; none of its columns are read.
            if (db.Assays.FirstOrDefault(a => a.Assay_id == lot.Assay_id) == null)
            {
                throw new NotFoundException(typeof(Assay), "Assay not found in database with assay id: " + lot.Assay_id);
            }
            
            
            
            exists = true;

            lot_id = lot.Lot_id;
            assay_id = lot.Assay_id;

            // Null coefficients on the lot become 0.
            a1 = lot.A1 .GetValueOrDefault();
            a2 = lot.A2 .GetValueOrDefault();
            c1 = lot.C1 .GetValueOrDefault();
            c2 = lot.C2 .GetValueOrDefault();
            DateTime expiration = lot.Expiration_date .GetValueOrDefault();
            DateTime now = DateTime.Now;
            // Only year and month count, so a lot expiring in the current month is not yet
            // expired, while one from the previous month is. A null date becomes DateTime.MinValue
            // and so counts as expired.
            expired_chip = (expiration.Year < now.Year || (expiration.Year == now.Year && expiration.Month < now.Month));

            // Analyte ids already handled, so an analyte shared by several channels is looked up
            // and checked only once.
            List<string> analytesLoaded = new List<string>();
            for (int i = 0; i < DatabaseConfig.channelCount; i++)
            {
                // The four limits are copied for every channel, including channels with no
                // analyte.
                SetLabelParameter(lot, i + 1, LabelParamType.FailedLimit);
                SetLabelParameter(lot, i + 1, LabelParamType.HigherLimit);
                SetLabelParameter(lot, i + 1, LabelParamType.RawDataHighLimit);
                SetLabelParameter(lot, i + 1, LabelParamType.RawDataLowLimit);
                // Read by literal column name. GetDbFieldName with AnalyteId would build the same
                // Analyte_idN form.
                var analyteIdObject = SixChannelUpdate.GetDbParameter(lot, "Analyte_id" + (i + 1).ToString());
                //analyte_id1, analyte_id2, analyte_id3, analyte_id4, analyte_id5, analyte_id6
                string analyteId = analyteIdObject == null ? null : analyteIdObject.ToString();
                // An empty id is an error only on the first channel. Later empty channels are
                // skipped and keep their previous analyte fields.
                if (analyteId == null || analyteId == "") //empty
                {
                    if (i == 0)
                    {
                        throw new Exception("Analyte_id1 is empty for lot: " + lot_id);
                    }
                }
                else if (!analytesLoaded.Contains(analyteId))
                {
                    // Reached only for an id not seen on an earlier channel. A channel repeating
                    // an earlier id keeps its previous expression, analyte type, analyte id and
                    // user sample type.
                    var analyte = db.Analytes.FirstOrDefault(a => a.Analyte_id == analyteId);
                    if (analyte == null)
                    {
                        throw new NotFoundException(typeof(Analyte), "Analyte not found in database: " + analyteId);
                    }
                    
                    SetLabelParameter(i + 1, LabelParamType.LabelExpression, analyte.Calculation_equation);
                    SetLabelParameter(i + 1, LabelParamType.AnalyteType, analyte.Name);
                    SetLabelParameter(i + 1, LabelParamType.AnalyteId, analyte.Analyte_id);

                    SetUserSampleType(i + 1, (assay_params.assay_type)analyte.Assay_type);
                    // The first channel's analyte also sets the chip-wide assay type,
                    // interpretation, params and long names.
                    if (i == 0)
                    {
                        param1 = analyte.Param1;
                        param2 = analyte.Param2;
                        label1_long_name = analyte.Label1_long_name;
                        label2_long_name = analyte.Label2_long_name;
                        label3_long_name = analyte.Label3_long_name;
                        assay_type = (assay_params.assay_type)analyte.Assay_type;
                        ma_interpretation = (assay.e_multiplex_assay_interpretation)analyte.Interpretation;
                    }

                    // Checked once per distinct analyte, so each analyte's own assay type must
                    // suit the lot's type.
                    AssayLotCompatibilityCheck((assay_params.assay_type)analyte.Assay_type, (lot_barcode.e_lot_type)lot.Lot_type);
                    analytesLoaded.Add(analyteId);
                }
            }
        }

        public void SetUserSampleType(int labelIndex, assay_params.assay_type assayType)
        {
            // Example: an allelic_discrimination assay gives unknown_ad. If an assay type is
            // missing from the table, Find returns null and the [1] index throws.
            SetLabelParameter(labelIndex, LabelParamType.UserSampleType, assayToUserSampleType.ToList().Find(a => (assay_params.assay_type)a[0] == assayType)[1]);
        }


        /// <summary>
        /// Writes the chip position and, for each label, the analyte type name and calculation
        /// expression into the run result's columns.
        /// </summary>
        public void Export(Assay_run_result assayRunResult)
        {
            assayRunResult.Chip_number = chip_position;
            for (int i = 0; i < DatabaseConfig.channelCount; i++)
            {
                SixChannelUpdate.SetDBField(assayRunResult, GetDbFieldName(i + 1, LabelParamType.AnalyteType, true), GetLabelParameter(i + 1, LabelParamType.AnalyteType));
                SixChannelUpdate.SetDBField(assayRunResult, GetDbFieldName(i + 1, LabelParamType.LabelExpression, true), GetLabelParameter(i + 1, LabelParamType.LabelExpression));
            }
        }



        /// <summary>
        /// Loads fixed assay and lot ids against the configured database. ImportLot throws if that
        /// lot, its assay or its analytes are not present.
        /// </summary>
        public static void Main()
        {
            assay_params ap = new assay_params();
            chip_params cp = new chip_params();

            ap.oc_params.Load("10010", null);
            cp.ImportLot("77003");
        }

    }
}
