/*
 * Wraps one NPOI HSSF workbook and its current sheet. Calls must come in order: Open, then
 * CreateNewSheet, then SetCellValue as often as needed, then Save and Close. Each later step uses
 * the workbook or sheet that an earlier one set. Only .xls templates can be opened.
 */
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace WPFExcelReport
{
    /// <summary>
    /// Writes the reports into Excel workbooks (.xls, on NPOI): opens a template, adds a sheet, saves.
    /// </summary>
    public class ExcelAgent
    {
        public string Company = "";
        public string strExcelFile = "";

        private IWorkbook workbook;
        private ISheet sheet;
        private string strFileName = "";

        public void Open(string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                this.workbook = new HSSFWorkbook(stream);
            }
        }

        public void CreateNewSheet(string fileName, string sheetName, string descr, string para1, string para2)
        {
            this.strFileName = fileName;
            this.sheet = this.workbook.CreateSheet(sheetName);
        }

        /// <summary>
        /// Writes a value at row and col (counted from 1): numbers as numeric cells, the rest as text.
        /// </summary>
        public void SetCellValue(int row, int col, object value)
        {
            // Callers count rows and columns from 1 and NPOI counts from 0. For example, row 2,
            // col 3 lands in NPOI row 1, cell 2. An existing row is reused, so its other cells
            // stay.
            IRow xlRow = this.sheet.GetRow(row - 1) ?? this.sheet.CreateRow(row - 1);
            // CreateCell replaces any cell already at that index, so writing the same position
            // twice keeps the last value.
            ICell cell = xlRow.CreateCell(col - 1);
            TypeCode code = Convert.GetTypeCode(value);
            // SByte through Decimal covers the integer types, Single, Double and Decimal. So 12.5m
            // becomes the number 12.5, while bool, char, DateTime and strings go in as text.
            // DBNull and null become empty text.
            if (code >= TypeCode.SByte && code <= TypeCode.Decimal)
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else
            {
                cell.SetCellValue(Convert.ToString(value));
            }
        }

        public void Save(string file)
        {
            // An empty name falls back to the file name given to CreateNewSheet.
            if (file == "")
            {
                file = this.strFileName;
            }
            string folder = Path.GetDirectoryName(file);
            // A bare file name has an empty folder part. CreateDirectory would throw on that, so
            // the call is skipped.
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // File.Create overwrites an existing file of the same name.
            using (FileStream stream = File.Create(file))
            {
                this.workbook.Write(stream);
            }
        }

        public void Close()
        {
            this.workbook.Close();
            // Clearing both fields makes any call after Close throw NullReferenceException.
            this.workbook = null;
            this.sheet = null;
        }
    }
}
