/*
 * Fills the text cells of Excel report templates with strings for the current language. The static
 * constructor reads template_cell_mapping.txt once into cellMaps, keyed by template file name.
 * LocaliseCells writes the mapped strings into the Report sheet, then LocaliseCharts writes the
 * chart labels. ListTemplateTexts and Main are standalone helpers that dump template texts and
 * chart objects.
 */
using System;
using System.Linq;
using System.IO;
using FlexCel.Core;
using System.Collections.Generic;
using System.Windows.Forms;
using FlexCel.XlsAdapter;

namespace measure.Localisation
{
    public class ReportLocalisator
    {
        /// <summary>
        /// Each element is an object array of boxed row int, column int and resource key string, in
        /// file order.
        /// </summary>
        private static Dictionary<string, List<Object[]>> cellMaps;
        private static void ParseLocalisationCellMaps()
        {
            cellMaps = new Dictionary<string, List<Object[]>>();
            string[] lines = File.ReadAllLines(directories.localisation_path + "\\template_cell_mapping.txt");

            string file_id = "";
            for (int i = 0; i < lines.Length; i++)
            {
                // New file starts.
                if (lines[i].StartsWith("FILE:", StringComparison.Ordinal))
                {
                    // This line format is:
                    // FILE:<filename>
                    file_id = lines[i].Split(new char[] { '\t' })[0].Replace("FILE:", "");
                    // Dictionary.Add throws on a repeated FILE: name; because this runs from the
                    // static constructor, any exception here surfaces as a
                    // TypeInitializationException on first use of the class.
                    cellMaps.Add(file_id, new List<object[]>());
                }
                else
                {
                    // This line format is:
                    // <cell row>\t<cell column>\t<DEFAULT_CELL>\t<Localisation Map>
                    string[] elements = lines[i].Split(new char[] { '\t' });
                    // Lines without exactly four tab-separated fields, and mappings marked -, are
                    // skipped; the third field is never used, so the fields 5, 3, Title, key give
                    // {5, 3, "key"}.
                    if (elements.Length != 4 || elements[3] == "-") continue;
                    // Rows go to the last list in the dictionary's values rather than a lookup by
                    // file_id, and a mapping line before any FILE: line makes Last() throw.
                    cellMaps.Values.Last().Add(new Object[] { int.Parse(elements[0]), int.Parse(elements[1]), elements[3] });
                }
            }
        }

        /// <summary>
        /// Written in this order to column 17, rows 16 to 22, so graph_result_value lands in row 16
        /// and borderline_note in row 22.
        /// </summary>
        private static readonly string[] chartLabels = new string[] { "graph_result_value", "graph_unknown_sample", "graph_positive_control", "graph_negative_control", "graph_failed_control", "graph_borderline_result", "borderline_note" };
        private static readonly string[] noChartsList = new string[] { "oc_automatic", "oc_qc", "ec_automatic", "ec_qc", "raw_data_template" };
        private static readonly string[] graphSheetList = new string[] { "qc_template", "archives_template" };

        static ReportLocalisator()
        {
            ParseLocalisationCellMaps();
        }

        /// <summary>
        /// Scans rows 1 to 99 and columns 1 to 49 of each template's first sheet, writing FILE:
        /// headers and row||column||value lines to report_cells.txt.
        /// </summary>
        private static void ListTemplateTexts()
        {
            string[] templateFiles = Directory.GetFiles("Report templates", "*.xls");
            List<string> lines = new List<string>();

            templateFiles.ToList<string>().ForEach(delegate(string f)
            {
                lines.Add("FILE:" + Path.GetFileName(f));

                ExcelFile file = new XlsFile(f);
                file.ActiveSheet = 1;

                for (int y = 1; y < 100; y++)
                {
                    for (int x = 1; x < 50; x++)
                    {
                        object cellValue = file.GetCellValue(y, x);
                        if (cellValue != null)
                        {
                            lines.Add(y.ToString() + "||" + x.ToString() + "||" + (cellValue != null ? cellValue.ToString() : null));
                        }
                    }
                }
            });

            File.Delete("report_cells.txt");
            File.WriteAllLines("report_cells.txt", lines.ToArray());
        }
        private static void LocaliseCharts(ExcelFile file)
        {
            // No charts to localise.
            if (noChartsList.ToList<string>().Find(delegate(string s) { return file.ActiveFileName.Contains(s); }) != null) return;

            // Both lists are matched by substring against the full ActiveFileName; templates in
            // graphSheetList take their labels on the Graph sheet, the others on Report.
            if (graphSheetList.ToList<string>().Find(delegate(string s) { return file.ActiveFileName.Contains(s); }) != null)
            {
                file.ActiveSheetByName = "Graph";
            } else file.ActiveSheetByName = "Report";

            for (int i = 0; i < chartLabels.Length; i++)
            {
                file.SetCellValue(16 + i, 17, LanguageResource.GetString(chartLabels[i]));
            }

        }
        public static void LocaliseCells(ExcelFile file)
        {
            file.ActiveSheetByName = "Report";
            // Looked up by bare file name, so a template missing from the mapping file throws
            // KeyNotFoundException.
            List<Object[]> localisationMap = cellMaps[Path.GetFileName(file.ActiveFileName)];
            for (int i = 0; i < localisationMap.Count; i++)
            {
                file.SetCellValue((int)localisationMap[i][0], (int)localisationMap[i][1], LanguageResource.GetString((string)localisationMap[i][2]));
            }

            // Called last because it may switch the active sheet to Graph, which leaves that sheet
            // active when this method returns.
            LocaliseCharts(file);
        }

        private static void TestCellMaps()
        {
        }

        public static void Main()
        {

            // Prints the type of each object on the Graph sheet and of its children, plus, for
            // chart children, the first label value of the first axis caption.
            ExcelFile file = new XlsFile("Report templates\\multiplex_independent_archives_template.xls");
            file.ActiveSheetByName = "Graph";

            // Loop through all objects on this sheet.
            for (int i = 1; i <= file.ObjectCount; i++)
            {
                TShapeProperties objProps = file.GetObjectProperties(i, false);
                Console.WriteLine(objProps.ObjectType);

                // Loop through any children that this object has.
                for (int j = 1; j <= objProps.ChildrenCount; j++)
                {
                    TShapeProperties childProps = objProps.Children(j);
                    
                    Console.WriteLine(objProps.Children(j).ObjectType);

                    // Found a chart.
                    if (childProps.ObjectType == TObjectType.Chart)
                    {
                        // Find and print the Chart.
                        ExcelChart chart = file.GetChart(i, childProps.ObjectPath);
                        var axis = chart.GetChartAxis()[0];

                        Console.WriteLine("Chart: " + chart.ToString());
                        Console.WriteLine("Label: " + ((object[])axis.ValueAxis.Caption.LabelValues)[0]);
                    }

                }

            }

            return;
        }
    }
}
