/*
 * Integration tests run against a local PostgreSQL database through the service client and against
 * an .xls template. Two tests check that EK03HISTORYData.BuildData turns stored text back into
 * Chinese and returns an empty DataSet when the server cannot be reached. The third checks that
 * EK03HISTORYReport.REPORT2EXCEL writes the table's rows into a new sheet of the template. They
 * need a running server with a purchase_report table and a writable fixed folder on C:.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Npgsql;
using Xunit;

namespace WPFExcelReport.Tests
{
    public class EK03HISTORYTests
    {
        private const string Database = "Host=localhost;Database=report;Username=report;Password=report";

        // The form the Oracle database keeps Chinese text in: GB2312 bytes read as ISO-8859-1.
        private static string Stored(string text)
        {
            // "棉纱" becomes its GB2312 bytes, and each byte is then read as one Latin-1 character.
            // The result has one character per byte, which BuildData must turn back into the
            // original text.
            return Encoding.GetEncoding("ISO-8859-1").GetString(Encoding.GetEncoding("gb2312").GetBytes(text));
        }

        private static EK03HISTORYData QueryData(string connectionString)
        {
            // The empty OracleConnection only fills the field. The proxy is built on the given
            // connection string, so SQL sent through it runs on that PostgreSQL database.
            return new EK03HISTORYData { OracleDB = new OracleConnection(), proxy = new ObvezoReptServBLClient(connectionString) };
        }

        [Fact]
        public void Query_ReadsPurchaseRecordsAndDecodesChineseText()
        {
            using (NpgsqlConnection db = new NpgsqlConnection(Database))
            {
                db.Open();
                // TRUNCATE clears rows from earlier runs, so the count of 2 checked below is
                // exact.
                new NpgsqlCommand(string.Format(
                    @"TRUNCATE purchase_report;
                      INSERT INTO purchase_report (""CODE"", ""DES"", ""COLOR"", ""SUPPLIER"", ""ORDERQTY"")
                      VALUES ('A1', '{0}', '{1}', '{2}', 12.5), ('A2', '{3}', '{4}', '{5}', 3)",
                    Stored("棉纱"), Stored("红色"), Stored("华纺公司"), Stored("涤纶"), Stored("蓝色"), Stored("东方纺织")), db).ExecuteNonQuery();
            }

            DataTable table = QueryData(Database).BuildData().Tables["Pur_Mat_List"];

            Assert.Equal(2, table.Rows.Count);
            // Picking rows by CODE keeps the checks independent of the order in which the query
            // returns them.
            DataRow first = table.Select("CODE = 'A1'")[0];
            // ORDERQTY must come back as decimal. The arrays are compared element by element with
            // Equals, so a double 12.5 would not match 12.5m.
            Assert.Equal(new object[] { "棉纱", "红色", "华纺公司", 12.5m }, new[] { first["DES"], first["COLOR"], first["SUPPLIER"], first["ORDERQTY"] });
            DataRow second = table.Select("CODE = 'A2'")[0];
            Assert.Equal(new object[] { "涤纶", "蓝色", "东方纺织", 3m }, new[] { second["DES"], second["COLOR"], second["SUPPLIER"], second["ORDERQTY"] });
        }

        [Fact]
        public void Query_ServiceUnreachable_ReturnsEmptyDataSet()
        {
            // Nothing listens on port 1, so the connection fails. BuildData must handle that and
            // return a DataSet with no tables.
            DataSet result = QueryData("Host=localhost;Port=1;Database=report;Username=report;Password=report").BuildData();

            Assert.Empty(result.Tables);
        }

        [Fact]
        public void Report_WritesRecordsIntoNewSheetOfTemplate()
        {
            // The template is expected under Report\ZENVAREL in the test's output folder.
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Report", "ZENVAREL", "ZENVARELSummaryReport.xls");
            // A new random working folder means the relative output path Purchase\... lands in a
            // place no earlier run has used.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // Without the overwrite argument, File.Copy throws if the target file already exists
            // or its folder is missing.
            File.Copy(template, @"C:\obvezo.w\Report\ZENVAREL\ZENVARELSummaryReport.xls");

            Dictionary<string, object> dicParamater = new Dictionary<string, object> { { "Company", "ZENVAREL" }, { "ExcelFile", @"ZENVAREL\ZENVARELSummaryReport.xls" } };
            EK03HISTORYReport report = new EK03HISTORYReport(dicParamater);
            // The report takes the Excel agent created by an EK03HISTORYData built from the same
            // dictionary.
            report.exAgent = new EK03HISTORYData(dicParamater).exAgent;
            report.dsSource = new DataSet();
            DataTable table = report.dsSource.Tables.Add("Pur_Mat_List");
            foreach (string column in report.columns)
            {
                // PRICE and VALUE are decimal so they are written as numeric cells; every other
                // column is text.
                table.Columns.Add(column, column == "PRICE" || column == "VALUE" ? typeof(decimal) : typeof(string));
            }
            for (int i = 0; i < 2; i++)
            {
                DataRow row = table.Rows.Add();
                foreach (DataColumn column in table.Columns)
                {
                    // Text columns get their own name plus the row index, such as "DES0" and
                    // "DES1". Decimal columns get 0.5 and 1.5.
                    row[column] = column.DataType == typeof(decimal) ? (object)(i + 0.5m) : column.ColumnName + i;
                }
                // DES is overwritten with Chinese text to check that it survives as cell text.
                row["DES"] = i == 0 ? "棉纱" : "涤纶";
            }

            report.REPORT2EXCEL("EXCEL");

            DateTime now = DateTime.Now;
            // Year, month and day are joined without zero-padding. The name must match the one
            // REPORT2EXCEL built, so a run that crosses midnight looks for the wrong file.
            using (FileStream stream = File.OpenRead(@"Purchase\原料订购记录" + now.Year + now.Month + now.Day + ".xls"))
            {
                HSSFWorkbook book = new HSSFWorkbook(stream);
                // The template's own first sheet stays at index 0, and the new sheet follows it at
                // index 1.
                Assert.Equal("Sheet1", book.GetSheetAt(0).SheetName);
                ISheet sheet = book.GetSheetAt(1);
                Assert.Equal("Purchase_PO_List", sheet.SheetName);
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < report.columns.Count; j++)
                    {
                        // Data is expected from the sheet's second row (NPOI row 1) and its first
                        // column, in the order of report.columns.
                        ICell cell = sheet.GetRow(i + 1).GetCell(j);
                        object value = table.Rows[i][report.columns[j]];
                        // Numbers are read back as double and cast to decimal. 0.5 and 1.5 are
                        // exact in double, so they compare equal to the source values.
                        Assert.Equal(value, value is decimal ? (object)(decimal)cell.NumericCellValue : cell.StringCellValue);
                    }
                }
            }
        }
    }
}
