// Stand-in for FlexCel (TMS FlexCel Studio for .NET: FlexCel.Core, FlexCel.XlsAdapter, FlexCel.Render,
// FlexCel.Pdf), a commercial spreadsheet engine that can't be had here.
// XlsFile reads and writes real .xls files through NPOI (HSSF); FlexCelPdfExport writes a real PDF
// of the active sheet's cells through PDFsharp (fonts: Debian's DejaVu files); FlexCelPrintDocument
// is a PrintDocument drawing the same pages. Only the members the projects call are here; all
// row and column numbers are 1-based as in FlexCel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using NPOI.HSSF.Record;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace FlexCel.Core
{
    /// <summary>
    /// Imitates the parts of FlexCel the projects use, built on NPOI's HSSF workbook model and on
    /// PDFsharp. XlsFile holds the workbook and a 1-based active sheet index that most members go
    /// through, turning FlexCel's 1-based rows, columns and sheets into NPOI's 0-based ones. A
    /// TFlxFormat is read from an existing cell style by GetFormat and written back by AddFormat as
    /// a copy of that style. SheetPainter lays out the active sheet's used cells on A4 pages and
    /// paints them through an ISurface. The PDF export draws those pages with PDFsharp and the
    /// print document draws them with GDI+.
    /// </summary>
    [Flags]
    public enum TFlxFontStyles { None = 0, Bold = 1, Italic = 2, StrikeOut = 4 }

    public enum TFlxBorderStyle { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair }

    public enum TXlsSheetVisible { Visible, Hidden }

    public enum TObjectType { Undefined, Group, Rectangle, Chart, Text, Picture, Polygon, Comment }

    public class TFlxFont
    {
        public string Name = "Arial";
        public int Size20 = 200;
        public Color Color = Color.Black;
        public TFlxFontStyles Style = TFlxFontStyles.None;
    }

    public class TFlxOneBorder
    {
        public TFlxBorderStyle Style;
        public Color Color;

        public TFlxOneBorder(TFlxBorderStyle style, Color color)
        {
            Style = style;
            Color = color;
        }
    }

    public class TFlxBorders
    {
        public TFlxOneBorder Left = new TFlxOneBorder(TFlxBorderStyle.None, Color.Black);
        public TFlxOneBorder Right = new TFlxOneBorder(TFlxBorderStyle.None, Color.Black);
        public TFlxOneBorder Top = new TFlxOneBorder(TFlxBorderStyle.None, Color.Black);
        public TFlxOneBorder Bottom = new TFlxOneBorder(TFlxBorderStyle.None, Color.Black);
    }

    /// <summary>A cell format; AddFormat registers it in the workbook (built on the format it was read from).</summary>
    public class TFlxFormat
    {
        public TFlxFont Font = new TFlxFont();
        public TFlxBorders Borders = new TFlxBorders();
        public bool WrapText;
        /// <summary>
        /// This format carries only font, wrap and borders. AddFormat copies every other property,
        /// such as fill, alignment and number format, from the style at this index, so a TFlxFormat
        /// made with new starts from XF 0. FlexCel instead adds the format exactly as it is given.
        /// </summary>
        internal int BaseIndex;
    }

    public class TFormula
    {
        public string Text;

        public TFormula(string text)
        {
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>A cell address such as "AA1" (Col 27, Row 1).</summary>
    public class TCellAddress
    {
        public int Row;
        public int Col;

        public TCellAddress(string address)
        {
            CellReference r = new CellReference(address.Replace("$", ""));
            Row = r.Row + 1;
            Col = r.Col + 1;
        }
    }

    public class TXlsNamedRange
    {
        public string Name;
        public string RangeFormula;
        /// <summary>0 for a workbook name, else the 1-based sheet the name is local to.</summary>
        public int NameSheetIndex;
    }

    public class TShapeProperties
    {
        internal List<TShapeProperties> children = new List<TShapeProperties>();
        public string ObjectPath;
        public TObjectType ObjectType;

        public int ChildrenCount
        {
            get { return children.Count; }
        }

        public TShapeProperties Children(int index)
        {
            return children[index - 1];
        }
    }

    public class TSheetProtectionOptions
    {
        public bool Contents;
    }

    public class TWorkbookProtectionOptions
    {
        public bool Window;
        public bool Structure;

        public TWorkbookProtectionOptions(bool window, bool structure)
        {
            Window = window;
            Structure = structure;
        }
    }

    public class TChartCaption
    {
        public object LabelValues;
    }

    public class TValueAxis
    {
        public TChartCaption Caption = new TChartCaption();
    }

    public class TChartAxis
    {
        public TValueAxis ValueAxis = new TValueAxis();
    }

    public class ChartSeries
    {
        public string DataDefinition;
    }

    /// <summary>Charts are not read from .xls files by this stand-in; GetChart throws.</summary>
    public abstract class ExcelChart
    {
        public abstract int SeriesCount { get; }
        public abstract ChartSeries GetSeries(int index, bool getDefinition, bool getValues, bool getOptions);
        public abstract void SetSeries(int index, ChartSeries series);
        public abstract TChartAxis[] GetChartAxis();
    }

    public class TProtection
    {
        readonly ExcelFile file;

        internal TProtection(ExcelFile file)
        {
            this.file = file;
        }

        /// <summary>Protects the active sheet.</summary>
        public void SetSheetProtection(string password, TSheetProtectionOptions options)
        {
            file.ProtectActiveSheet(options.Contents ? password : null);
        }

        public void SetWorkbookProtection(string password, TWorkbookProtectionOptions options)
        {
            file.ProtectWorkbook(password, options.Window, options.Structure);
        }
    }

    /// <summary>The spreadsheet as the code sees it; XlsFile is the one implementation.</summary>
    public abstract class ExcelFile
    {
        public abstract int ActiveSheet { get; set; }
        public abstract string ActiveSheetByName { get; set; }
        public abstract string SheetName { get; set; }
        public abstract string ActiveFileName { get; }
        public abstract TXlsSheetVisible SheetVisible { set; }
        public abstract TProtection Protection { get; }

        public abstract void SetCellValue(int row, int col, object value);
        public abstract object GetCellValue(int row, int col);
        public abstract int GetCellFormat(int row, int col);
        public abstract void SetCellFormat(int row, int col, int xf);
        public abstract void SetCellFormat(int row1, int col1, int row2, int col2, int xf);
        public abstract TFlxFormat GetFormat(int xf);
        public abstract int AddFormat(TFlxFormat format);
        public abstract TFlxFormat GetDefaultFormat { get; }
        public abstract void AutofitRow(int row, bool forceAutofit, float paddingFactor);
        public abstract void AutofitCol(int col, bool keepSizesOnlyIfGrow, float adjustment);
        public abstract int GetColWidth(int col);
        public abstract void SetColWidth(int col, int width);
        public abstract TXlsNamedRange GetNamedRange(string name, int sheetIndex);
        public abstract void SetNamedRange(TXlsNamedRange range);
        public abstract int ObjectCount { get; }
        public abstract string GetObjectName(int index);
        public abstract TShapeProperties GetObjectProperties(int index, bool getShapeOptions);
        public abstract void DeleteObject(int index);
        public abstract ExcelChart GetChart(int index, string objectPath);
        public abstract int GetSheetIndex(string sheetName, bool throwIfNotFound);
        public abstract void SetComment(int row, int col, string text);
        public abstract void Save(string fileName);

        internal abstract void ProtectActiveSheet(string password);
        internal abstract void ProtectWorkbook(string password, bool window, bool structure);
    }
}

namespace FlexCel.XlsAdapter
{
    using FlexCel.Core;

    /// <summary>An .xls workbook read and written through NPOI's HSSF.</summary>
    public class XlsFile : ExcelFile
    {
        internal readonly HSSFWorkbook Workbook;
        string fileName;
        int activeSheet = 1;
        readonly Dictionary<string, int> addedFormats = new Dictionary<string, int>();

        /// <summary>Opens an existing .xls file; a missing file throws.</summary>
        public XlsFile(string fileName) : this(fileName, false)
        {
        }

        /// <summary>
        /// allowOverwritingFiles is ignored here, and Save replaces an existing file. FlexCel's
        /// XlsFile refuses to overwrite a file unless overwriting is allowed.
        /// </summary>
        public XlsFile(string fileName, bool allowOverwritingFiles)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Workbook = new HSSFWorkbook(fs);
            }
            this.fileName = fileName;
        }

        internal ISheet Sheet
        {
            get { return Workbook.GetSheetAt(activeSheet - 1); }
        }

        public override int ActiveSheet
        {
            get { return activeSheet; }
            set
            {
                if (value < 1 || value > Workbook.NumberOfSheets)
                {
                    throw new ArgumentOutOfRangeException("ActiveSheet", "Invalid sheet index: " + value);
                }
                activeSheet = value;
            }
        }

        public override string ActiveSheetByName
        {
            get { return Sheet.SheetName; }
            set { ActiveSheet = GetSheetIndex(value, true); }
        }

        public override string SheetName
        {
            get { return Sheet.SheetName; }
            set { Workbook.SetSheetName(activeSheet - 1, value); }
        }

        public override string ActiveFileName
        {
            get { return fileName; }
        }

        public override TXlsSheetVisible SheetVisible
        {
            set { Workbook.SetSheetHidden(activeSheet - 1, value == TXlsSheetVisible.Visible ? SheetState.Visible : SheetState.Hidden); }
        }

        public override TProtection Protection
        {
            get { return new TProtection(this); }
        }

        public override int GetSheetIndex(string sheetName, bool throwIfNotFound)
        {
            int index = Workbook.GetSheetIndex(sheetName);
            if (index < 0)
            {
                if (throwIfNotFound)
                {
                    throw new ArgumentException("Sheet \"" + sheetName + "\" not found in " + fileName);
                }
                return -1;
            }
            return index + 1;
        }

        ICell Cell(int row, int col, bool create)
        {
            IRow r = Sheet.GetRow(row - 1);
            if (r == null)
            {
                if (!create) return null;
                r = Sheet.CreateRow(row - 1);
            }
            ICell c = r.GetCell(col - 1);
            if (c == null && create)
            {
                c = r.CreateCell(col - 1);
                ICellStyle columnStyle = Sheet.GetColumnStyle(col - 1);
                if (columnStyle != null) c.CellStyle = columnStyle;
            }
            return c;
        }

        public override void SetCellValue(int row, int col, object value)
        {
            ICell c = Cell(row, col, true);
            // A value replaces a formula the cell held (NPOI would keep the formula).
            if (c.CellType == CellType.Formula) c.SetCellType(CellType.Blank);
            if (value == null || value is DBNull)
            {
                c.SetBlank();
            }
            else if (value is TFormula)
            {
                c.SetCellFormula(((TFormula)value).Text.TrimStart('='));
            }
            else if (value is string)
            {
                c.SetCellValue((string)value);
            }
            else if (value is bool)
            {
                c.SetCellValue((bool)value);
            }
            else if (value is DateTime)
            {
                c.SetCellValue((DateTime)value);
            }
            else if (value is IConvertible && !(value is char))
            {
                c.SetCellValue(Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                c.SetCellValue(value.ToString());
            }
        }

        public override object GetCellValue(int row, int col)
        {
            ICell c = Cell(row, col, false);
            if (c == null) return null;
            switch (c.CellType)
            {
                case CellType.String: return c.StringCellValue;
                case CellType.Numeric: return c.NumericCellValue;
                case CellType.Boolean: return c.BooleanCellValue;
                // A formula comes back as its text only, with no calculated result. FlexCel's
                // TFormula also carries the cached result.
                case CellType.Formula: return new TFormula("=" + c.CellFormula);
                // Error cells give null here, as blanks do. FlexCel gives an error value for a
                // cell holding an error.
                default: return null;
            }
        }

        public override int GetCellFormat(int row, int col)
        {
            ICell c = Cell(row, col, false);
            if (c != null) return c.CellStyle.Index;
            IRow r = Sheet.GetRow(row - 1);
            if (r != null && r.RowStyle != null) return r.RowStyle.Index;
            ICellStyle columnStyle = Sheet.GetColumnStyle(col - 1);
            return columnStyle != null ? columnStyle.Index : DefaultXf;
        }

        public override void SetCellFormat(int row, int col, int xf)
        {
            Cell(row, col, true).CellStyle = Workbook.GetCellStyleAt(xf);
        }

        public override void SetCellFormat(int row1, int col1, int row2, int col2, int xf)
        {
            for (int r = row1; r <= row2; r++)
            {
                for (int c = col1; c <= col2; c++)
                {
                    SetCellFormat(r, c, xf);
                }
            }
        }

        /// <summary>Index of the default cell format (XF 15 in a file with the standard 15 style XFs).</summary>
        int DefaultXf
        {
            get { return Workbook.NumCellStyles > 15 ? 15 : 0; }
        }

        internal static Color ToColor(HSSFWorkbook wb, short index)
        {
            HSSFColor color = wb.GetCustomPalette().GetColor(index);
            if (color == null || index == HSSFColor.Automatic.Index) return Color.Black;
            byte[] rgb = color.RGB;
            return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
        }

        short ToColorIndex(Color color)
        {
            HSSFPalette palette = Workbook.GetCustomPalette();
            HSSFColor found = palette.FindColor(color.R, color.G, color.B) ?? palette.FindSimilarColor(color.R, color.G, color.B);
            return found.Indexed;
        }

        static TFlxBorderStyle ToFlx(BorderStyle b)
        {
            switch (b)
            {
                case BorderStyle.None: return TFlxBorderStyle.None;
                case BorderStyle.Hair: return TFlxBorderStyle.Hair;
                case BorderStyle.Dotted: return TFlxBorderStyle.Dotted;
                case BorderStyle.Dashed: return TFlxBorderStyle.Dashed;
                case BorderStyle.Medium: return TFlxBorderStyle.Medium;
                case BorderStyle.Thick: return TFlxBorderStyle.Thick;
                case BorderStyle.Double: return TFlxBorderStyle.Double;
                default: return TFlxBorderStyle.Thin;
            }
        }

        static BorderStyle ToNpoi(TFlxBorderStyle b)
        {
            switch (b)
            {
                case TFlxBorderStyle.None: return BorderStyle.None;
                case TFlxBorderStyle.Hair: return BorderStyle.Hair;
                case TFlxBorderStyle.Dotted: return BorderStyle.Dotted;
                case TFlxBorderStyle.Dashed: return BorderStyle.Dashed;
                case TFlxBorderStyle.Medium: return BorderStyle.Medium;
                case TFlxBorderStyle.Thick: return BorderStyle.Thick;
                case TFlxBorderStyle.Double: return BorderStyle.Double;
                default: return BorderStyle.Thin;
            }
        }

        public override TFlxFormat GetFormat(int xf)
        {
            ICellStyle s = Workbook.GetCellStyleAt(xf);
            IFont f = s.GetFont(Workbook);
            TFlxFormat fmt = new TFlxFormat();
            fmt.BaseIndex = xf;
            fmt.Font.Name = f.FontName;
            fmt.Font.Size20 = (int)f.FontHeight;
            fmt.Font.Color = ToColor(Workbook, f.Color);
            fmt.Font.Style = (f.IsBold ? TFlxFontStyles.Bold : 0) | (f.IsItalic ? TFlxFontStyles.Italic : 0) | (f.IsStrikeout ? TFlxFontStyles.StrikeOut : 0);
            fmt.WrapText = s.WrapText;
            fmt.Borders.Left = new TFlxOneBorder(ToFlx(s.BorderLeft), ToColor(Workbook, s.LeftBorderColor));
            fmt.Borders.Right = new TFlxOneBorder(ToFlx(s.BorderRight), ToColor(Workbook, s.RightBorderColor));
            fmt.Borders.Top = new TFlxOneBorder(ToFlx(s.BorderTop), ToColor(Workbook, s.TopBorderColor));
            fmt.Borders.Bottom = new TFlxOneBorder(ToFlx(s.BorderBottom), ToColor(Workbook, s.BottomBorderColor));
            return fmt;
        }

        public override TFlxFormat GetDefaultFormat
        {
            get { return GetFormat(DefaultXf); }
        }

        /// <summary>
        /// Registers the format as a cell format built on the one it was read from; an equal format
        /// added before is reused, as the workbook's format table is limited.
        /// </summary>
        public override int AddFormat(TFlxFormat format)
        {
            bool bold = (format.Font.Style & TFlxFontStyles.Bold) != 0;
            bool italic = (format.Font.Style & TFlxFontStyles.Italic) != 0;
            bool strike = (format.Font.Style & TFlxFontStyles.StrikeOut) != 0;
            short fontColor = ToColorIndex(format.Font.Color);
            TFlxOneBorder[] borders = { format.Borders.Left, format.Borders.Right, format.Borders.Top, format.Borders.Bottom };
            string key = string.Join("|", format.BaseIndex, format.Font.Name, format.Font.Size20, fontColor, (int)format.Font.Style, format.WrapText,
                string.Join(",", borders.Select(b => (int)b.Style + ":" + ToColorIndex(b.Color))));
            int existing;
            if (addedFormats.TryGetValue(key, out existing)) return existing;

            IFont font = Workbook.FindFont(bold, fontColor, (short)format.Font.Size20, format.Font.Name, italic, strike, FontSuperScript.None, FontUnderlineType.None);
            if (font == null)
            {
                font = Workbook.CreateFont();
                font.FontName = format.Font.Name;
                font.FontHeight = format.Font.Size20;
                font.Color = fontColor;
                font.IsBold = bold;
                font.IsItalic = italic;
                font.IsStrikeout = strike;
            }
            ICellStyle s = Workbook.CreateCellStyle();
            s.CloneStyleFrom(Workbook.GetCellStyleAt(format.BaseIndex));
            s.SetFont(font);
            s.WrapText = format.WrapText;
            s.BorderLeft = ToNpoi(format.Borders.Left.Style);
            s.LeftBorderColor = ToColorIndex(format.Borders.Left.Color);
            s.BorderRight = ToNpoi(format.Borders.Right.Style);
            s.RightBorderColor = ToColorIndex(format.Borders.Right.Color);
            s.BorderTop = ToNpoi(format.Borders.Top.Style);
            s.TopBorderColor = ToColorIndex(format.Borders.Top.Color);
            s.BorderBottom = ToNpoi(format.Borders.Bottom.Style);
            s.BottomBorderColor = ToColorIndex(format.Borders.Bottom.Color);
            addedFormats[key] = s.Index;
            return s.Index;
        }

        /// <summary>Sets the row height to fit the wrapped text of its cells (never below the sheet's default).</summary>
        public override void AutofitRow(int row, bool forceAutofit, float paddingFactor)
        {
            // forceAutofit is not used. The height is estimated from character counts: a line is
            // 1.25 times the font size and a character is 0.75 of it. For example, 12 pt text in a
            // 70 pt wide column fits about 7 characters a line, so 20 characters take 3 lines, or
            // 45 pt. FlexCel measures the text with the fonts instead.
            IRow r = Sheet.GetRow(row - 1);
            if (r == null) return;
            float height = Sheet.DefaultRowHeightInPoints;
            foreach (ICell c in r.Cells)
            {
                string text = FlexCel.Render.SheetPainter.CellText(this, c);
                if (text.Length == 0) continue;
                IFont f = c.CellStyle.GetFont(Workbook);
                float lineHeight = (float)f.FontHeightInPoints * 1.25f;
                int lines = text.Split('\n').Length;
                if (c.CellStyle.WrapText)
                {
                    float width = Math.Max(1f, (float)Sheet.GetColumnWidth(c.ColumnIndex) / 256f * 7f);
                    float charsPerLine = Math.Max(1f, width / ((float)f.FontHeightInPoints * 0.75f));
                    lines = text.Split('\n').Sum(p => Math.Max(1, (int)Math.Ceiling(p.Length / charsPerLine)));
                }
                height = Math.Max(height, lines * lineHeight * paddingFactor);
            }
            r.HeightInPoints = height;
        }

        /// <summary>Fits the column to its cells' text, scaled by adjustment (1 = 100 %).</summary>
        public override void AutofitCol(int col, bool keepSizesOnlyIfGrow, float adjustment)
        {
            double oldWidth = Sheet.GetColumnWidth(col - 1);
            Sheet.AutoSizeColumn(col - 1);
            double width = Math.Min(Sheet.GetColumnWidth(col - 1) * adjustment, 255 * 256);
            Sheet.SetColumnWidth(col - 1, keepSizesOnlyIfGrow ? Math.Max(width, oldWidth) : width);
        }

        public override int GetColWidth(int col)
        {
            return (int)Sheet.GetColumnWidth(col - 1);
        }

        public override void SetColWidth(int col, int width)
        {
            Sheet.SetColumnWidth(col - 1, Math.Min(width, 255 * 256));
        }

        IName FindName(string name, int sheetIndex)
        {
            for (int i = 0; i < Workbook.NumberOfNames; i++)
            {
                IName n = Workbook.GetNameAt(i);
                if (string.Equals(n.NameName, name, StringComparison.OrdinalIgnoreCase) && n.SheetIndex == sheetIndex - 1)
                {
                    return n;
                }
            }
            return null;
        }

        /// <summary>sheetIndex 0 finds a workbook name, N a name local to sheet N; null when there is none.</summary>
        public override TXlsNamedRange GetNamedRange(string name, int sheetIndex)
        {
            IName n = FindName(name, sheetIndex);
            if (n == null) return null;
            TXlsNamedRange range = new TXlsNamedRange();
            range.Name = n.NameName;
            range.RangeFormula = "=" + n.RefersToFormula;
            range.NameSheetIndex = sheetIndex;
            return range;
        }

        public override void SetNamedRange(TXlsNamedRange range)
        {
            IName n = FindName(range.Name, range.NameSheetIndex);
            if (n == null)
            {
                n = Workbook.CreateName();
                n.NameName = range.Name;
                if (range.NameSheetIndex > 0) n.SheetIndex = range.NameSheetIndex - 1;
            }
            n.RefersToFormula = range.RangeFormula.TrimStart('=');
        }

        IList<HSSFShape> Shapes
        {
            get
            {
                HSSFPatriarch p = ((HSSFSheet)Sheet).DrawingPatriarch as HSSFPatriarch;
                return p == null ? (IList<HSSFShape>)new List<HSSFShape>() : p.Children;
            }
        }

        public override int ObjectCount
        {
            get { return Shapes.Count; }
        }

        public override string GetObjectName(int index)
        {
            return Shapes[index - 1].ShapeName ?? "";
        }

        static TShapeProperties Properties(HSSFShape shape, string path)
        {
            TShapeProperties p = new TShapeProperties();
            p.ObjectPath = path;
            p.ObjectType = shape is HSSFComment ? TObjectType.Comment
                : shape is HSSFTextbox ? TObjectType.Text
                : shape is HSSFPicture ? TObjectType.Picture
                : shape is HSSFShapeGroup ? TObjectType.Group
                : shape is HSSFPolygon ? TObjectType.Polygon
                : shape is HSSFSimpleShape ? TObjectType.Rectangle
                : TObjectType.Undefined;
            HSSFShapeGroup group = shape as HSSFShapeGroup;
            if (group != null)
            {
                for (int i = 0; i < group.Children.Count; i++)
                {
                    p.children.Add(Properties(group.Children[i], path + "\\" + (i + 1)));
                }
            }
            return p;
        }

        public override TShapeProperties GetObjectProperties(int index, bool getShapeOptions)
        {
            // getShapeOptions is ignored, and the properties hold only the path, type and
            // children. FlexCel can also load each shape's options.
            return Properties(Shapes[index - 1], "\\" + index);
        }

        public override void DeleteObject(int index)
        {
            HSSFShape shape = Shapes[index - 1];
            ((HSSFPatriarch)((HSSFSheet)Sheet).DrawingPatriarch).RemoveShape(shape);
        }

        public override ExcelChart GetChart(int index, string objectPath)
        {
            // FlexCel returns the chart stored at that object path.
            throw new NotSupportedException("The FlexCel stand-in does not read charts from .xls files.");
        }

        public override void SetComment(int row, int col, string text)
        {
            ICell c = Cell(row, col, true);
            IDrawing drawing = Sheet.DrawingPatriarch ?? Sheet.CreateDrawingPatriarch();
            IComment comment = c.CellComment;
            if (comment == null)
            {
                comment = drawing.CreateCellComment(new HSSFClientAnchor(0, 0, 0, 0, col, row - 1, col + 3, row + 3));
                c.CellComment = comment;
            }
            comment.String = new HSSFRichTextString(text);
        }

        internal override void ProtectActiveSheet(string password)
        {
            Sheet.ProtectSheet(password);
        }

        internal override void ProtectWorkbook(string password, bool window, bool structure)
        {
            foreach (Record r in Workbook.Workbook.Records)
            {
                if (r is WindowProtectRecord) ((WindowProtectRecord)r).Protect = window;
                else if (r is ProtectRecord) ((ProtectRecord)r).Protect = structure;
                else if (r is PasswordRecord) ((PasswordRecord)r).Password = NPOI.POIFS.Crypt.CryptoFunctions.CreateXorVerifier1(password);
            }
        }

        /// <summary>Writes the workbook; an existing file is replaced.</summary>
        public override void Save(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Workbook.Write(fs);
            }
            this.fileName = fileName;
        }
    }
}

namespace FlexCel.Pdf
{
    using PdfSharp.Fonts;

    /// <summary>Serves Debian's DejaVu Sans files (fonts-dejavu-core) for every font the sheets name.</summary>
    public class DejaVuFontResolver : IFontResolver
    {
        private static string FontFolder = "/usr/share/fonts/truetype/dejavu";

        static readonly object sync = new object();

        /// <summary>Sets this resolver as PDFsharp's font resolver once per process.</summary>
        public static void Register()
        {
            lock (sync)
            {
                if (!(GlobalFontSettings.FontResolver is DejaVuFontResolver))
                {
                    GlobalFontSettings.FontResolver = new DejaVuFontResolver();
                }
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            string face = "DejaVuSans" + (isBold && isItalic ? "-BoldOblique" : isBold ? "-Bold" : isItalic ? "-Oblique" : "");
            return new FontResolverInfo(face);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(Path.Combine(FontFolder, faceName + ".ttf"));
        }
    }
}

namespace FlexCel.Render
{
    using FlexCel.Core;
    using FlexCel.XlsAdapter;
    using PdfSharp.Drawing;
    using PdfSharp.Pdf;

    /// <summary>Lays out the used cells of a sheet in pages and paints them on a surface.</summary>
    internal class SheetPainter
    {
        public const double PageWidth = 595, PageHeight = 842, Margin = 36;

        internal interface ISurface
        {
            void Text(string text, string font, double size, bool bold, bool italic, Color color, double x, double y, double w, double h, HorizontalAlignment align, bool wrap);
            void Line(Color color, double width, double x1, double y1, double x2, double y2);
            void Fill(Color color, double x, double y, double w, double h);
            double Measure(string text, string font, double size, bool bold);
        }

        readonly XlsFile file;
        readonly ISheet sheet;
        readonly int lastRow, lastCol;
        readonly double[] colX;
        readonly double scale;
        public readonly List<int[]> Pages = new List<int[]>();

        public SheetPainter(XlsFile file)
        {
            this.file = file;
            sheet = file.Sheet;
            lastRow = -1;
            lastCol = -1;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                foreach (ICell c in row.Cells)
                {
                    if (CellText(file, c).Length > 0 || c.CellStyle.BorderBottom != BorderStyle.None || c.CellStyle.BorderTop != BorderStyle.None)
                    {
                        lastRow = Math.Max(lastRow, r);
                        lastCol = Math.Max(lastCol, c.ColumnIndex);
                    }
                }
            }
            colX = new double[lastCol + 2];
            for (int c = 0; c <= lastCol; c++)
            {
                colX[c + 1] = colX[c] + (sheet.IsColumnHidden(c) ? 0 : sheet.GetColumnWidth(c) / 256.0 * 5.25);
            }
            double width = colX[lastCol + 1];
            scale = width > PageWidth - 2 * Margin ? (PageWidth - 2 * Margin) / width : 1.0;

            int first = 0;
            double y = 0;
            for (int r = 0; r <= lastRow; r++)
            {
                double h = RowHeight(r) * scale;
                if (y + h > PageHeight - 2 * Margin && r > first)
                {
                    Pages.Add(new int[] { first, r - 1 });
                    first = r;
                    y = 0;
                }
                y += h;
            }
            if (lastRow >= 0) Pages.Add(new int[] { first, lastRow });
        }

        double RowHeight(int r)
        {
            IRow row = sheet.GetRow(r);
            if (row != null && row.ZeroHeight) return 0;
            return row != null ? row.HeightInPoints : sheet.DefaultRowHeightInPoints;
        }

        /// <summary>The text a cell shows: its value formatted with its number format; formulas evaluated where NPOI can.</summary>
        internal static string CellText(XlsFile file, ICell c)
        {
            try
            {
                if (c.CellType == CellType.Formula)
                {
                    if (c.CellFormula.StartsWith("CELL(\"filename\"", StringComparison.OrdinalIgnoreCase))
                    {
                        return file.ActiveFileName ?? "";
                    }
                    IFormulaEvaluator evaluator = file.Workbook.GetCreationHelper().CreateFormulaEvaluator();
                    return new DataFormatter(System.Globalization.CultureInfo.InvariantCulture).FormatCellValue(c, evaluator);
                }
                return new DataFormatter(System.Globalization.CultureInfo.InvariantCulture).FormatCellValue(c);
            }
            catch (Exception)
            {
                return "";
            }
        }

        static bool IsEmpty(XlsFile file, IRow row, int col)
        {
            ICell c = row.GetCell(col);
            return c == null || CellText(file, c).Length == 0;
        }

        public void Paint(int page, ISurface s)
        {
            int first = Pages[page][0], last = Pages[page][1];
            double y = Margin;
            for (int r = first; r <= last; r++)
            {
                double h = RowHeight(r) * scale;
                IRow row = sheet.GetRow(r);
                if (row != null && h > 0)
                {
                    foreach (ICell c in row.Cells)
                    {
                        if (c.ColumnIndex > lastCol) continue;
                        ICellStyle st = c.CellStyle;
                        double x = Margin + colX[c.ColumnIndex] * scale;
                        double w = (colX[c.ColumnIndex + 1] - colX[c.ColumnIndex]) * scale;
                        if (st.FillPattern == FillPattern.SolidForeground)
                        {
                            s.Fill(XlsFile.ToColor(file.Workbook, st.FillForegroundColor), x, y, w, h);
                        }
                        Border(s, st.BorderTop, st.TopBorderColor, x, y, x + w, y);
                        Border(s, st.BorderBottom, st.BottomBorderColor, x, y + h, x + w, y + h);
                        Border(s, st.BorderLeft, st.LeftBorderColor, x, y, x, y + h);
                        Border(s, st.BorderRight, st.RightBorderColor, x + w, y, x + w, y + h);

                        string text = CellText(file, c);
                        if (text.Length == 0) continue;
                        IFont f = st.GetFont(file.Workbook);
                        double size = f.FontHeightInPoints * scale;
                        HorizontalAlignment align = st.Alignment;
                        if (align == HorizontalAlignment.General)
                        {
                            align = c.CellType == CellType.Numeric ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                        }
                        // Text that does not wrap runs on over the empty cells to its right, as in Excel.
                        if (!st.WrapText && align == HorizontalAlignment.Left)
                        {
                            int next = c.ColumnIndex + 1;
                            double need = s.Measure(text, f.FontName, size, f.IsBold);
                            while (w < need && next <= lastCol && IsEmpty(file, row, next))
                            {
                                w += (colX[next + 1] - colX[next]) * scale;
                                next++;
                            }
                        }
                        s.Text(text, f.FontName, size, f.IsBold, f.IsItalic, XlsFile.ToColor(file.Workbook, f.Color), x + 1, y, w - 2, h, align, st.WrapText);
                    }
                }
                y += h;
            }
        }

        void Border(ISurface s, BorderStyle style, short color, double x1, double y1, double x2, double y2)
        {
            if (style == BorderStyle.None) return;
            double width = style == BorderStyle.Medium || style == BorderStyle.Thick ? 1.5 : style == BorderStyle.Hair ? 0.25 : 0.5;
            s.Line(XlsFile.ToColor(file.Workbook, color), width * scale, x1, y1, x2, y2);
        }
    }

    /// <summary>Exports sheets of a workbook as PDF pages (A4 portrait, scaled to the page width).</summary>
    public class FlexCelPdfExport
    {
        readonly XlsFile file;
        Stream stream;
        PdfDocument document;

        public FlexCelPdfExport(ExcelFile workbook)
        {
            file = (XlsFile)workbook;
            FlexCel.Pdf.DejaVuFontResolver.Register();
        }

        public void BeginExport(Stream outStream)
        {
            stream = outStream;
            document = new PdfDocument();
            // Under Mono PDFsharp's deflate streams end unfinished, which viewers report as damaged.
            document.Options.NoCompression = true;
            document.Options.CompressContentStreams = false;
            document.Info.Title = Path.GetFileName(file.ActiveFileName ?? "");
        }

        /// <summary>Adds the active sheet's pages.</summary>
        public void ExportSheet()
        {
            // Only cell text, fills and borders are drawn, on A4 portrait pages scaled to the page
            // width. The sheet's page setup, headers and footers, pictures and charts, which
            // FlexCel renders, are not used.
            SheetPainter painter = new SheetPainter(file);
            for (int i = 0; i < Math.Max(1, painter.Pages.Count); i++)
            {
                PdfPage page = document.AddPage();
                page.Width = XUnit.FromPoint(SheetPainter.PageWidth);
                page.Height = XUnit.FromPoint(SheetPainter.PageHeight);
                if (painter.Pages.Count == 0) continue;
                using (XGraphics g = XGraphics.FromPdfPage(page))
                {
                    painter.Paint(i, new PdfSurface(g));
                }
            }
        }

        public void EndExport()
        {
            document.Save(stream, false);
            document = null;
        }

        class PdfSurface : SheetPainter.ISurface
        {
            static readonly XPdfFontOptions options = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
            readonly XGraphics g;

            public PdfSurface(XGraphics g)
            {
                this.g = g;
            }

            static XFont Font(string name, double size, bool bold, bool italic)
            {
                XFontStyleEx style = bold && italic ? XFontStyleEx.BoldItalic : bold ? XFontStyleEx.Bold : italic ? XFontStyleEx.Italic : XFontStyleEx.Regular;
                return new XFont(name ?? "Arial", Math.Max(1, size), style, options);
            }

            public double Measure(string text, string font, double size, bool bold)
            {
                return g.MeasureString(text, Font(font, size, bold, false)).Width;
            }

            public void Text(string text, string font, double size, bool bold, bool italic, Color color, double x, double y, double w, double h, HorizontalAlignment align, bool wrap)
            {
                XFont f = Font(font, size, bold, italic);
                XBrush brush = new XSolidBrush(XColor.FromArgb(color.R, color.G, color.B));
                List<string> lines = wrap ? Wrap(text, f, w) : text.Split('\n').ToList();
                double lineHeight = f.GetHeight();
                double top = y + Math.Max(0, h - lineHeight * lines.Count);
                foreach (string line in lines)
                {
                    XStringFormat format = align == HorizontalAlignment.Right ? XStringFormats.TopRight
                        : align == HorizontalAlignment.Center ? XStringFormats.TopCenter : XStringFormats.TopLeft;
                    g.DrawString(line, f, brush, new XRect(x, top, Math.Max(1, w), lineHeight), format);
                    top += lineHeight;
                }
            }

            List<string> Wrap(string text, XFont f, double w)
            {
                List<string> lines = new List<string>();
                foreach (string paragraph in text.Split('\n'))
                {
                    string line = "";
                    foreach (string word in paragraph.Split(' '))
                    {
                        string candidate = line.Length == 0 ? word : line + " " + word;
                        if (line.Length > 0 && g.MeasureString(candidate, f).Width > w)
                        {
                            lines.Add(line);
                            line = word;
                        }
                        else
                        {
                            line = candidate;
                        }
                    }
                    lines.Add(line);
                }
                return lines;
            }

            public void Line(Color color, double width, double x1, double y1, double x2, double y2)
            {
                g.DrawLine(new XPen(XColor.FromArgb(color.R, color.G, color.B), width), x1, y1, x2, y2);
            }

            public void Fill(Color color, double x, double y, double w, double h)
            {
                g.DrawRectangle(new XSolidBrush(XColor.FromArgb(color.R, color.G, color.B)), x, y, w, h);
            }
        }
    }

    /// <summary>Prints the active sheet's pages, laid out as FlexCelPdfExport lays them out.</summary>
    public class FlexCelPrintDocument : System.Drawing.Printing.PrintDocument
    {
        readonly XlsFile file;
        SheetPainter painter;
        int page;

        public FlexCelPrintDocument(ExcelFile workbook)
        {
            file = (XlsFile)workbook;
            DocumentName = Path.GetFileName(file.ActiveFileName ?? "");
        }

        protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            painter = new SheetPainter(file);
            page = 0;
        }

        protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (painter.Pages.Count > 0)
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                painter.Paint(page, new GdiSurface(e.Graphics));
            }
            page++;
            e.HasMorePages = page < painter.Pages.Count;
        }

        class GdiSurface : SheetPainter.ISurface
        {
            readonly Graphics g;

            public GdiSurface(Graphics g)
            {
                this.g = g;
            }

            static Font Font(string name, double size, bool bold, bool italic)
            {
                FontStyle style = (bold ? FontStyle.Bold : FontStyle.Regular) | (italic ? FontStyle.Italic : FontStyle.Regular);
                return new Font(name ?? "Arial", (float)Math.Max(1, size), style, GraphicsUnit.Point);
            }

            public double Measure(string text, string font, double size, bool bold)
            {
                using (Font f = Font(font, size, bold, false))
                {
                    return g.MeasureString(text, f).Width;
                }
            }

            public void Text(string text, string font, double size, bool bold, bool italic, Color color, double x, double y, double w, double h, HorizontalAlignment align, bool wrap)
            {
                using (Font f = Font(font, size, bold, italic))
                using (Brush b = new SolidBrush(color))
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = align == HorizontalAlignment.Right ? StringAlignment.Far : align == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Far;
                    if (!wrap) format.FormatFlags |= StringFormatFlags.NoWrap;
                    g.DrawString(text, f, b, new RectangleF((float)x, (float)y, (float)w, (float)h), format);
                }
            }

            public void Line(Color color, double width, double x1, double y1, double x2, double y2)
            {
                using (Pen p = new Pen(color, (float)width))
                {
                    g.DrawLine(p, (float)x1, (float)y1, (float)x2, (float)y2);
                }
            }

            public void Fill(Color color, double x, double y, double w, double h)
            {
                using (Brush b = new SolidBrush(color))
                {
                    g.FillRectangle(b, (float)x, (float)y, (float)w, (float)h);
                }
            }
        }
    }
}
