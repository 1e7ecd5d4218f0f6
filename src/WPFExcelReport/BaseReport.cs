using System.Collections.Generic;
using System.Data;

namespace WPFExcelReport
{
    /// <summary>
    /// Base of the documents' reports: writes their data through the Excel agent.
    /// </summary>
    public class BaseReport
    {
        public List<string> columns = new List<string>();
        public ExcelAgent exAgent;
        public DataSet dsSource;

        public BaseReport()
        {
        }

        /// <summary>
        /// The dictionary is ignored, and exAgent and dsSource stay null until assigned.
        /// </summary>
        public BaseReport(Dictionary<string, object> dicParamater)
        {
        }

        /// <summary>
        /// Writes every row of the table, the named columns in order, from row and col (counted from 1).
        /// </summary>
        public void FillInData(List<string> columns, DataTable tbData, int row, int col)
        {
            foreach (DataRow dr in tbData.Rows)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    // A column name the table lacks makes the DataRow indexer throw. exAgent needs
                    // a sheet already created.
                    this.exAgent.SetCellValue(row, col + i, dr[columns[i]]);
                }
                row++;
            }
        }
    }
}
