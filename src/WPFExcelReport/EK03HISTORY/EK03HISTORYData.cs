/*
 * Reads every row of PURCHASE_REPORT through the service proxy and hands back a new DataSet with
 * one table named Pur_Mat_List. Before that it re-decodes the DES, COLOR and SUPPLIER text of each
 * row. Each value is first turned back into single bytes with ISO-8859-1 and then read as GB2312.
 * Errors are logged and never thrown, and the caller gets whatever was merged before the failure,
 * possibly an empty DataSet.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Data.OracleClient;
using Labs.Filtering;
using ReflectionStudio.Core;
using ReflectionStudio.Core.Events;

namespace WPFExcelReport
{
    public class EK03HISTORYData : BaseFunction
    {
        public EK03HISTORYData()
        {
        }


        public EK03HISTORYData(Dictionary<string, object> DicGlobalPara)
            :base(DicGlobalPara)
        {
        }

        public DataSet BuildData()
        {

            DataSet m_DsSource = new DataSet();

            DataSet m_DataSet = new DataSet();

            byte[] bData;
            string strValue = "";
            string strField = "";

            try
            {

                // A new command is made on each call, so a text or parameters left on the old one
                // are not carried over.
                this.orlReadCommand = this.OracleDB.CreateCommand();
                this.orlReadCommand.CommandText =
                    @"SELECT * FROM PURCHASE_REPORT ";


                m_DataSet = this.Connect2Proxy(this.orlReadCommand);

                
                // With no table in the result, nothing is renamed or decoded and an empty DataSet
                // is returned.
                if (m_DataSet.Tables.Count > 0)
                {

                    // This name is how the screen and the report's FillInData find the table.
                    m_DataSet.Tables[0].TableName = "Pur_Mat_List";

                    strField = "";

                    //decode DES, COLOR, SUPPLIER
                    foreach (DataRow dr in m_DataSet.Tables["Pur_Mat_List"].Rows)
                    {
                        strField = "DES";
                        // ISO-8859-1 maps each char to one byte, so a trimmed value of 4 chars
                        // gives 4 bytes, and GB2312 can read these as 2 double-byte characters. A
                        // DBNull value becomes an empty string here.
                        bData = Encoding.GetEncoding("ISO-8859-1").GetBytes(dr[strField].ToString().Trim());
                        strValue = Encoding.GetEncoding("gb2312").GetString(bData);
                        dr[strField] = strValue;


                        strField = "COLOR";
                        bData = Encoding.GetEncoding("ISO-8859-1").GetBytes(dr[strField].ToString().Trim());
                        strValue = Encoding.GetEncoding("gb2312").GetString(bData);
                        dr[strField] = strValue;

                        strField = "SUPPLIER";
                        bData = Encoding.GetEncoding("ISO-8859-1").GetBytes(dr[strField].ToString().Trim());
                        strValue = Encoding.GetEncoding("gb2312").GetString(bData);
                        dr[strField] = strValue;
                    }

                }

                // Merging into a fresh DataSet means the caller gets a set built in this method
                // even when the try block stops early.
                m_DsSource.Merge(m_DataSet);


            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }

            return m_DsSource;

        }


    }
}
