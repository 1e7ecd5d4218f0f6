/*
 * Reads the Oracle and report-service connection strings and the Company and ExcelFile settings
 * from the application config. It packs them into one dictionary, hands that to an EK03HISTORY
 * document through SetUp, and then shows the document as the content of a window titled with the
 * document's Name.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Windows;

namespace WPFExcelReport
{
    public class App : Application
    {
        /// <summary>
        /// WPF needs a single-threaded apartment thread, and creating the Application or the Window
        /// on any other thread throws InvalidOperationException.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            ConnectionStringSettingsCollection connections = ConfigurationManager.ConnectionStrings;
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            // The connection-string indexer returns null for a name that is not configured, so a
            // missing entry throws NullReferenceException here, before any window opens.
            dicParamater["OracleDB"] = new OracleConnection(connections["OracleDB"].ConnectionString);
            dicParamater["dsParamaters"] = new DataSet();
            dicParamater["proxy"] = new ObvezoReptServBLClient(connections["ObvezoReptServBL"].ConnectionString);
            dicParamater["Company"] = ConfigurationManager.AppSettings["Company"];
            dicParamater["ExcelFile"] = ConfigurationManager.AppSettings["ExcelFile"];

            EK03HISTORY document = new EK03HISTORY();
            document.SetUp(dicParamater);
            new App().Run(new Window { Title = document.Name, Content = document });
        }
    }
}
