using System;
using System.Drawing;
using System.Windows.Forms;

namespace measure.conclusions.Text
{
    /// <summary>
    /// Two lines of result text with their colours: line 0 for the second analyte of a triplex
    /// chip (label 3), line 1 for the first (label 1), as the reports write them.
    /// </summary>
    public class TextPair
    {
        public string text0 = "";
        public string text1 = "";
        public Color color0 = conclusion.NAColor;
        public Color color1 = conclusion.NAColor;

        public void ConvertToLabels(Label label0, Label label1)
        {
            label0.Text = text0;
            label0.ForeColor = color0;
            label1.Text = text1;
            label1.ForeColor = color1;
        }
    }

    /// <summary>
    /// The plot symbols of one triplex analyte on the report graph: "D" an unknown sample, "-" a
    /// negative control (a positive control has neither), "C" a borderline result, "F" a failed
    /// control.
    /// </summary>
    public class PlotSymbols : ConclusionString
    {
        public PlotSymbols(string symbols) : base(new char[] { 'D', '-', 'C', 'F' }, 0)
        {
            s = symbols;
            CheckString();
        }
    }

    /// <summary>
    /// Conclusions and texts of a triplex chip: labels 1 and 3 are its two analytes, each
    /// concluded from its own label's positivity; label 2 is shown but decides nothing.
    /// </summary>
    public class ConclusionWrapper
    {
        e_positivity[] positivity = new e_positivity[3];
        double[] values = new double[3];
        e_conclusion[] conclusions = new e_conclusion[2];
        e_qc_result[] qcResults = new e_qc_result[2];
        e_user_sample_type[] sampleTypes = new e_user_sample_type[2];
        string[] parameters = new string[2];
        string analyteName;
        bool missingBarcode;

        /// <summary>
        /// From a report row (assay_run joined with chip_data, lot, analyte and assay_run_result).
        /// </summary>
        public ConclusionWrapper(System.Data.SqlServerCe.SqlCeResultSet reader)
        {
            for (int i = 0; i < 3; i++)
            {
                positivity[i] = (e_positivity)Convert.ToInt32(reader["label" + (i + 1) + "_conclusion"]);
                values[i] = reader["label" + (i + 1) + "_value"] == DBNull.Value ? 0 : Convert.ToDouble(reader["label" + (i + 1) + "_value"]);
            }
            conclusions[0] = (e_conclusion)Convert.ToInt32(reader["result"]);
            conclusions[1] = (e_conclusion)Convert.ToInt32(reader["result2"]);
            qcResults[0] = (e_qc_result)Convert.ToInt32(reader["qc_result"]);
            qcResults[1] = (e_qc_result)Convert.ToInt32(reader["qc_result2"]);
            sampleTypes[0] = reader["user_sample_type"] == DBNull.Value ? e_user_sample_type.unknown_qualitative : (e_user_sample_type)Convert.ToInt32(reader["user_sample_type"]);
            sampleTypes[1] = reader["user_sample_type2"] == DBNull.Value ? e_user_sample_type.unknown_qualitative : (e_user_sample_type)Convert.ToInt32(reader["user_sample_type2"]);
            parameters[0] = reader["param1"].ToString();
            parameters[1] = reader["param2"].ToString();
            analyteName = reader["name"].ToString();
            missingBarcode = Convert.ToBoolean(reader["missing_barcode"]);
        }

        /// <summary>
        /// From the conclusions of a chip just run.
        /// </summary>
        public ConclusionWrapper(pos_item pos, chip_params cp)
        {
            positivity = new e_positivity[] { pos.pos_label1, pos.pos_label2, pos.pos_label3 };
            values = new double[] { pos.label1_value, pos.label2_value, pos.label3_value };
            conclusions = new e_conclusion[] { pos.conclusion, pos.conclusion2 };
            qcResults = new e_qc_result[] { pos.qc_result1, pos.qc_result2 };
            sampleTypes = new e_user_sample_type[] { cp.user_sample_type, cp.user_sample_type2 };
            parameters = new string[] { cp.param1, cp.param2 };
            analyteName = pos.analyte_type1;
            missingBarcode = cp.missing_barcode;
        }

        static e_conclusion Conclude(e_positivity p)
        {
            switch (p)
            {
                case e_positivity.positive: return e_conclusion.positive;
                case e_positivity.negative: return e_conclusion.negative;
                case e_positivity.borderline: return e_conclusion.borderline;
                default: return e_conclusion.failed;
            }
        }

        static e_qc_result QCResult(e_user_sample_type type, e_conclusion c)
        {
            if (type == e_user_sample_type.positive_ctrl) return c == e_conclusion.positive ? e_qc_result.QC_passed : e_qc_result.QC_failed;
            if (type == e_user_sample_type.negative_ctrl) return c == e_conclusion.negative ? e_qc_result.QC_passed : e_qc_result.QC_failed;
            return e_qc_result.QC_no_result;
        }

        static string Symbols(e_user_sample_type type, e_conclusion c, e_qc_result qc)
        {
            string s = type == e_user_sample_type.negative_ctrl ? "-" : (type == e_user_sample_type.positive_ctrl ? "" : "D");
            if (c == e_conclusion.borderline) s += "C";
            if (qc == e_qc_result.QC_failed) s += "F";
            return new PlotSymbols(s).ToString();
        }

        /// <summary>
        /// Sets the two triplex conclusions (label 1 and label 3), their QC results and plot
        /// symbols; a label without a positivity fails the chip by throwing.
        /// </summary>
        public static void CopyConclusionsTo(pos_item pos, e_user_sample_type[] sampleTypes)
        {
            if (sampleTypes.Length != 2)
            {
                throw new ArgumentException("A triplex chip has two sample types, not " + sampleTypes.Length);
            }
            e_positivity[] p = { pos.pos_label1, pos.pos_label2, pos.pos_label3 };
            if (Array.IndexOf(p, e_positivity.not_defined) >= 0)
            {
                throw new ArgumentException("Triplex label positivity not defined: " + string.Join(", ", p));
            }
            pos.conclusion = Conclude(pos.pos_label1);
            pos.conclusion2 = Conclude(pos.pos_label3);
            pos.qc_result1 = QCResult(sampleTypes[0], pos.conclusion);
            pos.qc_result2 = QCResult(sampleTypes[1], pos.conclusion2);
            pos.pallura = Symbols(sampleTypes[0], pos.conclusion, pos.qc_result1);
            pos.pallura2 = Symbols(sampleTypes[1], pos.conclusion2, pos.qc_result2);
        }

        /// <summary>
        /// A triplex analyte is named after its two analytes, "first/second"; any other name
        /// throws.
        /// </summary>
        public static void CheckAnalyteName(string name)
        {
            string[] parts = (name ?? "").Split('/');
            if (parts.Length != 2 || parts[0].Trim() == "" || parts[1].Trim() == "")
            {
                throw new ArgumentException("Illegal triplex analyte name: \"" + name + "\"; the form is \"first/second\".");
            }
        }

        public bool IsChipBorderline
        {
            get { return conclusions[0] == e_conclusion.borderline || conclusions[1] == e_conclusion.borderline; }
        }

        public string GetReportSampleType()
        {
            return device.sample_type_str(((int)sampleTypes[0]).ToString(), parameters[0], parameters[1], true);
        }

        public string GetReportAnalyteName()
        {
            return analyteName;
        }

        string AnalyteText(int analyte, out Color color)
        {
            string[] names = analyteName.Split('/');
            string name = names.Length == 2 ? names[analyte].Trim() + " " : "";
            return name + conclusion.get_report_text(conclusions[analyte], parameters[0], parameters[1], out color, true, missingBarcode);
        }

        /// <summary>
        /// Line 0 the second analyte, line 1 the first.
        /// </summary>
        public TextPair GetReportText()
        {
            TextPair pair = new TextPair();
            pair.text0 = AnalyteText(1, out pair.color0);
            pair.text1 = AnalyteText(0, out pair.color1);
            return pair;
        }

        public TextPair GetDisplayText()
        {
            return GetReportText();
        }

        /// <summary>
        /// The value of label labelIndex + 1, signed and rounded as the other reports show it.
        /// </summary>
        public string GetReportHD(int labelIndex)
        {
            int v = (int)Math.Round(values[labelIndex]);
            return (v >= 0 ? "+" : "") + v;
        }

        public string GetReportParam(int index)
        {
            return parameters[index];
        }

        /// <summary>
        /// The QC evaluation of the chip: failed when either analyte's QC failed, passed when one
        /// passed, else no result.
        /// </summary>
        public Label GetQCResultText()
        {
            e_qc_result qc = e_qc_result.QC_no_result;
            if (qcResults[0] == e_qc_result.QC_failed || qcResults[1] == e_qc_result.QC_failed) qc = e_qc_result.QC_failed;
            else if (qcResults[0] == e_qc_result.QC_passed || qcResults[1] == e_qc_result.QC_passed) qc = e_qc_result.QC_passed;
            Color color;
            Label label = new Label();
            label.Text = conclusion.get_report_qc_text(qc, sampleTypes[0], out color);
            label.ForeColor = color;
            return label;
        }

        /// <summary>
        /// The hint for a failed, inhibited or borderline result, in that priority.
        /// </summary>
        public void AddExtraTextTo(RichTextBox extra)
        {
            e_conclusion[] conc = { e_conclusion.failed, e_conclusion.pcr_inhibition, e_conclusion.borderline };
            string[] extraResource = { "assay_failed_extra", "pcr_inhibition_extra", "borderline_extra" };
            for (int i = 0; i < conc.Length; i++)
            {
                if (conclusions[0] == conc[i] || conclusions[1] == conc[i])
                {
                    extra.AppendText(Localisation.LanguageResource.GetString(extraResource[i]));
                    extra.ForeColor = conclusion.GetColor(conc[i]);
                    return;
                }
            }
        }
    }
}
