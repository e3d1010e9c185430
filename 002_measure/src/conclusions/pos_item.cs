/*
 * Holds the results for one sample across six labels in parallel numbered public fields, and
 * copies them to and from two database entities, Chip_data and Assay_run_result. Each parameter
 * kind in PosItemParamType indexes both fieldNames (this object's fields) and dbFieldNames (entity
 * properties). The '#' in a pattern becomes the label number, or is dropped for label 1 on some
 * kinds, and the resulting name is resolved by reflection. Import and Export loop over labels 1 to
 * 6 and apply ChipDataParams to the Chip_data row and AssayRunResultsParams to the
 * Assay_run_result row. The Guid overloads load both rows through a DatabaseContext, and only
 * Export submits changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using measure.conclusions;
using measure.Database;
using measure.Localisation;
using System.Data.Linq;

namespace measure.conclusions
{
    #region "conclusions"

    public class pos_item
    {
        /// <summary>
        /// Each group has one slot per label, 1 to 6. GetParameter and SetParameter find these
        /// fields by building their names from strings, so renaming any of them breaks the mapping
        /// without a compile error.
        /// </summary>
        public e_positivity pos_label1;
        public e_positivity pos_label2;
        public e_positivity pos_label3;
        public e_positivity pos_label4;
        public e_positivity pos_label5;
        public e_positivity pos_label6;

        /// <summary>
        /// The first slot has no number, as do conclusion and pallura below, which matches
        /// OmitIndex for label 1.
        /// </summary>
        public e_user_sample_type user_sample_type;
        public e_user_sample_type user_sample_type2;
        public e_user_sample_type user_sample_type3;
        public e_user_sample_type user_sample_type4;
        public e_user_sample_type user_sample_type5;
        public e_user_sample_type user_sample_type6;

        public e_conclusion conclusion;
        public e_conclusion conclusion2;
        public e_conclusion conclusion3;
        public e_conclusion conclusion4;
        public e_conclusion conclusion5;
        public e_conclusion conclusion6;

        public String expr1 = "";
        public String expr2 = "";
        public String expr3 = "";
        public String expr4 = "";
        public String expr5 = "";
        public String expr6 = "";

        public e_qc_result qc_result1 = e_qc_result.QC_no_result;
        public e_qc_result qc_result2 = e_qc_result.QC_no_result;
        public e_qc_result qc_result3 = e_qc_result.QC_no_result;
        public e_qc_result qc_result4 = e_qc_result.QC_no_result;
        public e_qc_result qc_result5 = e_qc_result.QC_no_result;
        public e_qc_result qc_result6 = e_qc_result.QC_no_result;

        public double label1_value;
        public double label2_value;
        public double label3_value;
        public double label4_value;
        public double label5_value;
        public double label6_value;

        /// <summary>
        /// No fieldNames pattern produces these names, so reflection-based import and export never
        /// read or write them.
        /// </summary>
        public double label1_value_unmodified;
        public double label2_value_unmodified;
        public double label3_value_unmodified;
        public double label4_value_unmodified;
        public double label5_value_unmodified;
        public double label6_value_unmodified;

        public String analyte_type1 = "";
        public String analyte_type2 = "";
        public String analyte_type3 = "";
        public String analyte_type4 = "";
        public String analyte_type5 = "";
        public String analyte_type6 = "";

        public e_oc_result oc_noise_result1;
        public e_oc_result oc_noise_result2;
        public e_oc_result oc_noise_result3;
        public e_oc_result oc_noise_result4;
        public e_oc_result oc_noise_result5;
        public e_oc_result oc_noise_result6;

        public e_oc_result oc_signal_result1;
        public e_oc_result oc_signal_result2;
        public e_oc_result oc_signal_result3;
        public e_oc_result oc_signal_result4;
        public e_oc_result oc_signal_result5;
        public e_oc_result oc_signal_result6;

        public String pallura = "";
        public String pallura2 = "";
        public String pallura3 = "";
        public String pallura4 = "";
        public String pallura5 = "";
        public String pallura6 = "";

        /// <summary>
        /// These are not reachable through PosItemParamType, so Import and Export leave them
        /// untouched.
        /// </summary>
        public double s1 = 0, s2 = 0, s3 = 0;
        public double n1 = 0, n2 = 0, n3 = 0;

        private pos_item() { }
        /// <summary>
        /// The numeric value of each member indexes fieldNames and dbFieldNames, so all three lists
        /// must keep the same order and length.
        /// </summary>
        public enum PosItemParamType
        {
            pos_label,
            conclusion,
            label_value,
            qc_result,
            analyte_type,
            pallura,
            user_sample_type,
            expr,
            oc_noise_result,
            oc_signal_result
        };
        /// <summary>
        /// For example, label_value with label 4 gives "label4_value", and pallura with label 1
        /// gives "pallura".
        /// </summary>
        private static string[] fieldNames = new string[]
        {
            "pos_label#",
            "conclusion#",
            "label#_value",
            "qc_result#",
            "analyte_type#",
            "pallura#",
            "user_sample_type#",
            "expr#",
            "oc_noise_result#",
            "oc_signal_result#"
        };
        /// <summary>
        /// The entity names differ from the field names: pos_label is stored in "Label#_conclusion"
        /// and conclusion in "Result#". qc_result for label 1 maps to "Qc_result", without a
        /// number.
        /// </summary>
        private static string[] dbFieldNames = new string[]
        {
            "Label#_conclusion",
            "Result#",
            "Label#_value",
            "Qc_result#",
            "Analyte#_name",
            "Pallura#",
            "User_sample_type#",
            "Label#_expression",
            "Oc_noise_qc_result#",
            "Oc_signal_qc_result#"
        };
        /// <summary>
        /// Kinds copied to and from a Chip_data row. The two sets share no kind, so importing both
        /// rows never writes the same field twice.
        /// </summary>
        public static readonly PosItemParamType[] ChipDataParams = new PosItemParamType[]
        {
            PosItemParamType.conclusion,
            PosItemParamType.qc_result,
            PosItemParamType.pallura,
            PosItemParamType.user_sample_type,
            PosItemParamType.oc_noise_result,
            PosItemParamType.oc_signal_result
        };
        /// <summary>
        /// Kinds copied to and from an Assay_run_result row.
        /// </summary>
        public static readonly PosItemParamType[] AssayRunResultsParams = new PosItemParamType[]
        {
            PosItemParamType.pos_label,
            PosItemParamType.label_value,
            PosItemParamType.analyte_type,
            PosItemParamType.expr
        };

        /// <summary>
        /// The loops in this class use this bound, while the array constructor uses
        /// DatabaseConfig.channelCount instead.
        /// </summary>
        public static readonly int channelCount = 6;

        /// <summary>
        /// sampleTypes needs at least DatabaseConfig.channelCount entries. Only labels 1 to 6 have
        /// matching fields.
        /// </summary>
        public pos_item(e_user_sample_type[] sampleTypes) 
        {
            for (int labelIndex = 0; labelIndex < DatabaseConfig.channelCount; labelIndex++)
            {
                SetParameter(labelIndex + 1, PosItemParamType.user_sample_type, sampleTypes[labelIndex]);
            }
        }
        /// <summary>
        /// Sets only labels 1 to 3 and the first sample type. The other slots keep their type
        /// defaults or initializers.
        /// </summary>
        public pos_item(e_user_sample_type p_user_sample_type)
        {
            pos_label1 = e_positivity.failed;
            pos_label2 = e_positivity.failed;
            pos_label3 = e_positivity.failed;
            user_sample_type = p_user_sample_type;
            this.conclusion = e_conclusion.failed;
            conclusion2 = e_conclusion.failed;
            qc_result1 = e_qc_result.QC_failed;
            qc_result2 = e_qc_result.QC_failed;
            qc_result3 = e_qc_result.QC_no_result;
        }
        public pos_item(e_user_sample_type p_user_sample_type,
                        e_positivity p_pos_label1,
                        e_positivity p_pos_label2,
                        e_conclusion p_conclusion,
                        e_qc_result p_qc_result,
                        string p_pallura)
        {
            pos_label1 = p_pos_label1;
            pos_label2 = p_pos_label2;
            user_sample_type = p_user_sample_type;
            this.conclusion = p_conclusion;
            qc_result1 = p_qc_result;
            qc_result2 = e_qc_result.QC_no_result;
            qc_result3 = e_qc_result.QC_no_result;
            analyte_type1 = "";
            analyte_type2 = "";
            pallura = p_pallura;
            pallura2 = "";
        }

        /// <summary>
        /// The sample type is fixed to unknown_qualitative, and labels 4 to 6 are left at their
        /// defaults.
        /// </summary>
        public pos_item(e_positivity p_pos_label1,
                     e_positivity p_pos_label2,
                     e_positivity p_pos_label3,
                     e_conclusion p_conclusion,
                     e_conclusion p_conclusion2,
                     e_qc_result p_qc_result1,
                     e_qc_result p_qc_result2,
                     string p_pallura,
                     string p_pallura2
           )
        {
            pos_label1 = p_pos_label1;
            pos_label2 = p_pos_label2;
            pos_label3 = p_pos_label3;
            user_sample_type = e_user_sample_type.unknown_qualitative;
            this.conclusion = p_conclusion;
            conclusion2 = p_conclusion2;
            qc_result1 = p_qc_result1;
            qc_result2 = p_qc_result2;
            analyte_type1 = "";
            analyte_type2 = "";
            pallura = p_pallura;
            pallura2 = p_pallura2;
        }
        public pos_item(String p_analyte_type1,
                        String p_analyte_type2)
        {
            pos_label1 = e_positivity.negative;
            pos_label2 = e_positivity.negative;
            pos_label3 = e_positivity.negative;
            user_sample_type = e_user_sample_type.unknown_qualitative;
            this.conclusion = e_conclusion.failed;
            analyte_type1 = p_analyte_type1;
            analyte_type2 = p_analyte_type2;
            qc_result3 = e_qc_result.QC_no_result;
            pallura = "";
            pallura2 = "";
        }

        /// <summary>
        /// Values come back boxed, in label order. Null entries are skipped, so the list can be
        /// shorter than six and its positions then no longer line up with label numbers.
        /// </summary>
        public List<object> GetLabelParamList(PosItemParamType paramType)
        {
            List<object> list = new List<object>();
            for (int labelIndex = 1; labelIndex < channelCount + 1; labelIndex++)
            {
                if (GetParameter(labelIndex, paramType) != null)
                {
                    list.Add(GetParameter(labelIndex, paramType));
                }
            }
            return list;
        }

        /// <summary>
        /// Returns true only for label 1 of user_sample_type, conclusion and pallura. For qc_result
        /// it also returns true, but only on the database side. Example: qc_result with label 1
        /// gives field "qc_result1" but column "Qc_result".
        /// </summary>
        static bool OmitIndex(int labelIndex, PosItemParamType paramType, bool isDatabase)
        {
            if (labelIndex == 1 &&
                (paramType == PosItemParamType.user_sample_type ||
                paramType == PosItemParamType.conclusion ||
                paramType == PosItemParamType.pallura ||
                isDatabase && paramType == PosItemParamType.qc_result))
            {
                return true;
            }
            return false;
        }

        public object GetParameter(int labelIndex, PosItemParamType paramType)
        {
            Type posItemClass = this.GetType();
            // Example: label 2 with conclusion builds "conclusion2". A label outside 1 to 6 gives
            // a name with no field, so GetField returns null and GetValue throws.
            return posItemClass.GetField(fieldNames[(int)paramType].Replace("#", OmitIndex(labelIndex, paramType, false) ? "" : labelIndex.ToString())).GetValue(this);
        }

        public void SetParameter(int labelIndex, PosItemParamType paramType, object value)
        {
            Type posItemClass = this.GetType();
            // value must be assignable to the field's type, otherwise FieldInfo.SetValue throws.
            posItemClass.GetField(fieldNames[(int)paramType].Replace("#", OmitIndex(labelIndex, paramType, false) ? "" : labelIndex.ToString())).SetValue(this, value);
        }

        public static object GetDbParameter(int labelIndex, PosItemParamType paramType, Object dbObject)
        {
            // Example: label 3 with expr gives "Label3_expression". Reading the value is left to
            // SixChannelUpdate.GetDbParameter.
            String paramName = dbFieldNames[(int)paramType].Replace("#", OmitIndex(labelIndex, paramType, true) ? "" : labelIndex.ToString());
            return SixChannelUpdate.GetDbParameter(dbObject, paramName);
        }

        public void ImportDbParameter(int labelIndex, PosItemParamType paramType, object dbObject)
        {
            object importParameter = GetDbParameter(labelIndex, paramType, dbObject);

            String paramName = fieldNames[(int)paramType].Replace("#", OmitIndex(labelIndex, paramType, false) ? "" : labelIndex.ToString());
            System.Reflection.FieldInfo fieldInfo = GetType().GetField(paramName);

            // A missing value for a primitive field such as a double is replaced by that type's
            // default, 0.0, before it is assigned. Enum and string fields are not primitive, so
            // they get null passed through unchanged.
            if (importParameter == null && fieldInfo.FieldType.IsPrimitive)
            {
                importParameter = Activator.CreateInstance(fieldInfo.FieldType);
            }

            SetParameter(labelIndex, paramType, importParameter);
        }

        public void ExportDbParameter(int labelIndex, PosItemParamType paramType, Object dbObject)
        {
            object value = GetParameter(labelIndex, paramType);
            String paramName = dbFieldNames[(int)paramType].Replace("#", OmitIndex(labelIndex, paramType, true) ? "" : labelIndex.ToString());

            System.Reflection.PropertyInfo propertyInfo = dbObject.GetType().GetProperty(paramName);
            // For a Nullable<T> property the value is converted to T, because Convert.ChangeType
            // cannot target a Nullable type directly. Assigning the boxed T then fits the nullable
            // property.
            Type elementType = Nullable.GetUnderlyingType(propertyInfo.PropertyType);
            propertyInfo.SetValue(dbObject, Convert.ChangeType(value, elementType == null ? propertyInfo.PropertyType : elementType), null);
        }

        public void Import(Chip_data chipData)
        {
            // Labels run from 1 to 6. For each label every chip parameter is copied before the
            // next label starts.
            for (int labelIndex = 1; labelIndex < channelCount + 1; labelIndex++)
            {
                ChipDataParams.ToList().ForEach(p => ImportDbParameter(labelIndex, p, chipData));
            }
        }

        public void Import(Assay_run_result assayRunResult)
        {
            for (int labelIndex = 1; labelIndex < channelCount + 1; labelIndex++)
            {
                AssayRunResultsParams.ToList().ForEach(p => ImportDbParameter(labelIndex, p, assayRunResult));
            }
        }
        public void Import(Guid chipResultId)
        {
            DatabaseContext ctx = new DatabaseContext(DatabaseConfig.db_connection_string);
            // FirstOrDefault yields null when no row has this id.
            Assay_run_result assayRunResult = ctx.Assay_run_results.FirstOrDefault(a => a.Result_id == chipResultId);
            Chip_data chipData = ctx.Chip_datas.FirstOrDefault(d => d.Chip_result_id == chipResultId);
            // The two parameter sets are disjoint, so the import order does not change the result.
            Import(assayRunResult);
            Import(chipData);
        }
        public void Export(Assay_run_result assayRunResult)
        {
            for (int labelIndex = 1; labelIndex < channelCount + 1; labelIndex++)
            {
                AssayRunResultsParams.ToList().ForEach(p => ExportDbParameter(labelIndex, p, assayRunResult));
            }
        }
        public void Export(Chip_data chipData)
        {
            for (int labelIndex = 1; labelIndex < channelCount + 1; labelIndex++)
            {
                ChipDataParams.ToList().ForEach(p => ExportDbParameter(labelIndex, p, chipData));
            }
        }
        /// <summary>
        /// Values are written to the entity objects fetched here and then submitted through the
        /// context.
        /// </summary>
        public void Export(Guid chipResultId)
        {
            // Both entities must be loaded from this same context so that its change tracking sees
            // the property writes made by Export.
            DatabaseContext ctx = new DatabaseContext(DatabaseConfig.db_connection_string);
            Assay_run_result assayRunResult = ctx.Assay_run_results.FirstOrDefault(a => a.Result_id == chipResultId);
            Chip_data chipData = ctx.Chip_datas.FirstOrDefault(d => d.Chip_result_id == chipResultId);

            Export(assayRunResult);
            Export(chipData);
            // One SubmitChanges call writes the changes to both rows.
            ctx.SubmitChanges();
        }

        /// <summary>
        /// Maps the four known positivity values to localized strings. Any other value falls back
        /// to the error text.
        /// </summary>
        public String to_string(e_positivity pos)
        {
            if (pos == e_positivity.positive)
                return LanguageResource.GetString("positive_conclusion");
            if (pos == e_positivity.negative)
                return LanguageResource.GetString("negative_conclusion");
            if (pos == e_positivity.borderline)
                return LanguageResource.GetString("borderline_conclusion");
            if (pos == e_positivity.failed)
                return LanguageResource.GetString("failed_conclusion");
            return LanguageResource.GetString("error_conclusion");
        }

        /// <summary>
        /// Inserts one Assay_run row filled with current timestamps and empty strings, then submits
        /// it. Each DateTime.Now is read separately, so the four timestamps can differ slightly.
        /// </summary>
        public static void Main()
        {
            DatabaseContext ctx = new DatabaseContext(DatabaseConfig.db_connection_string);

            Assay_run assayRun = new Assay_run();
            assayRun.Created_date = DateTime.Now;
            assayRun.Updated_date = DateTime.Now;
            assayRun.Run_ended = DateTime.Now;
            assayRun.Run_started = DateTime.Now;
            assayRun.Run_number = "";
            assayRun.Instrument_name = "";
            assayRun.Operator_name = "";
            assayRun.Updated_by = "";

            // InsertOnSubmit only queues the row. Nothing reaches the database until SubmitChanges
            // runs.
            ctx.Assay_runs.InsertOnSubmit(assayRun);
            ctx.SubmitChanges();
        }
    }

    #endregion
}
