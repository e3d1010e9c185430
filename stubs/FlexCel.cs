// Stand-in for FlexCel (the commercial Excel library, not served here): FlexCel.Core's ExcelFile and
// FlexCel.XlsAdapter's XlsFile, reading and writing real .xls files through NPOI's HSSFWorkbook.
// Only the members the project calls; rows and columns are 1-based as in FlexCel.
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace FlexCel.Core
{
    public abstract class ExcelFile
    {
        public abstract void SetCellValue(int row, int col, object value);
        public abstract void AutofitCol(int col, bool keepSizesOnlyIfGrow, float adjustment);
        public abstract void Save(string fileName);
    }
}

namespace FlexCel.XlsAdapter
{
    using FlexCel.Core;

    public class XlsFile : ExcelFile
    {
        protected readonly HSSFWorkbook workbook;
        readonly bool allowOverwritingFiles;

        /// <summary>Opens an existing workbook (a missing file throws, as FlexCel does).</summary>
        public XlsFile(string fileName, bool allowOverwritingFiles)
        {
            using (FileStream stream = File.OpenRead(fileName))
                workbook = new HSSFWorkbook(stream);
            this.allowOverwritingFiles = allowOverwritingFiles;
        }

        protected ISheet ActiveSheet { get { return workbook.GetSheetAt(workbook.ActiveSheetIndex); } }

        protected ICell Cell(int row, int col)
        {
            IRow r = ActiveSheet.GetRow(row - 1) ?? ActiveSheet.CreateRow(row - 1);
            return r.GetCell(col - 1) ?? r.CreateCell(col - 1);
        }

        /// <summary>Numbers are written as numbers, DateTime as a date number, null and DBNull as a blank cell, anything else as its text.</summary>
        public override void SetCellValue(int row, int col, object value)
        {
            ICell cell = Cell(row, col);
            switch (value == null ? TypeCode.Empty : Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Empty:
                case TypeCode.DBNull:
                    cell.SetBlank();
                    break;
                case TypeCode.Boolean:
                    cell.SetCellValue((bool)value);
                    break;
                case TypeCode.DateTime:
                    cell.SetCellValue((DateTime)value);
                    break;
                case TypeCode.Object:
                case TypeCode.Char:
                case TypeCode.String:
                    cell.SetCellValue(value.ToString());
                    break;
                default:
                    cell.SetCellValue(Convert.ToDouble(value));
                    break;
            }
        }

        /// <summary>Fits the column to its cells' text, scaled by adjustment (1 = 100 %).</summary>
        public override void AutofitCol(int col, bool keepSizesOnlyIfGrow, float adjustment)
        {
            double oldWidth = ActiveSheet.GetColumnWidth(col - 1);
            ActiveSheet.AutoSizeColumn(col - 1);
            double width = Math.Min(ActiveSheet.GetColumnWidth(col - 1) * adjustment, 255 * 256);
            ActiveSheet.SetColumnWidth(col - 1, keepSizesOnlyIfGrow ? Math.Max(width, oldWidth) : width);
        }

        public override void Save(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, allowOverwritingFiles ? FileMode.Create : FileMode.CreateNew))
                workbook.Write(stream);
        }
    }
}
