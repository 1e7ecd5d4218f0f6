/*
 * Writes the Pur_Mat_List table to an Excel sheet. It opens a workbook template through the
 * exporter, creates a sheet named from the current date and time, fills it with the columns listed
 * in AssignColumns and then saves and closes. The caller must set exAgent and dsSource before
 * REPORT2EXCEL, because this class doesn't create them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WPFExcelReport
{
    public class EK03HISTORYReport : BaseReport
	{

        #region Variable Declarations
        
        /// <summary>
        /// Default company code; the dictionary constructor replaces it with the Company value.
        /// </summary>
        private string strCompany = "ZENVAREL";
        private string strExcelFile = "";

        #endregion Variable Declarations

        /// <summary>
        /// Constructor - Invoked directly
        /// </summary>
        public EK03HISTORYReport()
            : base()
        {
            AssignColumns();
        }


        /// <summary>
        /// Constructor - Invoked indirectly
        /// </summary>
        public EK03HISTORYReport(Dictionary<string, object> dicParamater)
            :base(dicParamater)
        {
            // Both keys must be in the dictionary, or the lookup throws before the columns are
            // set.
            this.strCompany = dicParamater["Company"].ToString().Trim();
            this.strExcelFile = dicParamater["ExcelFile"].ToString().Trim();

            AssignColumns();

        }

        /// <summary>
        /// These names are passed to FillInData in this order, so each one has to match a column of
        /// Pur_Mat_List, including the DES, COLOR and SUPPLIER columns decoded by the data class.
        /// </summary>
        private void AssignColumns()
        {
            this.columns.Clear();

            this.columns.Add("CODE");
            this.columns.Add("ART");
            this.columns.Add("VAR");
            this.columns.Add("DES");
            this.columns.Add("FARBE");
            this.columns.Add("COLOR");
            this.columns.Add("AUFKRS");
            this.columns.Add("AUFLFD");
            this.columns.Add("AUFPOS");
            this.columns.Add("LIEFNR");
            this.columns.Add("SUPPLIER");
            this.columns.Add("ORDERQTY");
            this.columns.Add("UNIT");
            this.columns.Add("PRICE");
            this.columns.Add("ORDERDATE");
            this.columns.Add("STARTDATE");
            this.columns.Add("ENDDATE");
            this.columns.Add("DELQTY");
            this.columns.Add("VALUE");
 

        }

        public void REPORT2EXCEL(String fileType)
        {
            Queue rowList = new Queue();
            string strFileName = "";
            string strFileDescr = "";

            string strSheetName = "Purchase_PO_List";

            string strFile;
            // The template path is fixed here and replaces any ExcelFile value read by the
            // constructor.
            strExcelFile = @"ZENVAREL\ZENVARELSummaryReport.xls";

            strFile = @"C:\obvezo.w\Report\" + strExcelFile;
            exAgent.Open(strFile);

            exAgent.Company = "";
            exAgent.strExcelFile = strExcelFile;

            // Month and day are not zero-padded, so month 3 and day 7 add "37" after the year, and
            // month 1 with day 11 gives the same suffix as month 11 with day 1.
            string strOrdDate = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString();
            strFileName = @"Purchase\原料订购记录" + strOrdDate + ".xls";

            // Colons are stripped so the short time can sit in a file description, and a time
            // shown as 14:05 becomes 1405.
            strFileDescr = System.DateTime.Now.ToShortTimeString().Replace(":", "");
            exAgent.CreateNewSheet(strFileName, strSheetName, strFileDescr, "", "");

            // The table must be present in dsSource, or this indexer gives null to FillInData.
            FillInData(this.columns, dsSource.Tables["Pur_Mat_List"], 2, 1);


            if (exAgent != null)
            {
                exAgent.Save("");
                exAgent.Close();
            }
        }


    }
}
