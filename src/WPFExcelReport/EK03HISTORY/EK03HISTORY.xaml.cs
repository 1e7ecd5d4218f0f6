/*
 * Shows purchase history rows in a WPF document and exports them to Excel. SetUp must run first:
 * it takes the Oracle connection, service proxy and parameter set from the host's dictionary and
 * builds the data and report helpers. The query button fills the shared setUI DataSet that the
 * MasterData area binds to. The report button then hands that same DataSet to the report, so a
 * query has to come before an export.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ReflectionStudio.Core;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Core.Helpers;
using ReflectionStudio.Components.UserControls;
using System.Windows.Media.Animation;
using System.Data.OracleClient;
using Labs.Filtering;

namespace WPFExcelReport
{
    public partial class EK03HISTORY : DocumentBase
    {
        public OracleConnection OracleDB = null;
        public ObvezoReptServBLClient proxy = null;
        /// <summary>
        /// Kept from SetUp so the report button can build a second data helper from the same
        /// settings.
        /// </summary>
        private Dictionary<string, object> dicParamater;
        
        public DataSet dsResult;

        public OracleCommand orlReadCommand = new OracleCommand();
        public DataSet setUI = new DataSet();


        private EK03HISTORYData m_Data;
        private EK03HISTORYData m_DataX;
        private EK03HISTORYReport m_rpt;

        public DataSet dsParamaters;

        public EK03HISTORY()
        {
            InitializeComponent();

            base.Name = "原料订购记录";

        }

        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            base.SetUp(dicParamater);

            this.InitializeComponent();

            this.dicParamater = dicParamater;
            // The host dictionary must hold OracleDB, dsParamaters and proxy with these types, or
            // SetUp throws on the missing key or the failed cast.
            this.OracleDB = (OracleConnection)dicParamater["OracleDB"];
            dsParamaters = (DataSet)dicParamater["dsParamaters"];
            this.proxy = (ObvezoReptServBLClient)dicParamater["proxy"];

            this.orlReadCommand = this.OracleDB.CreateCommand();

            this.orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";

            m_Data = new EK03HISTORYData();
            m_Data.OracleDB = this.OracleDB;
            m_Data.proxy = this.proxy;
            // The report constructor also reads the Company and ExcelFile keys from the same
            // dictionary.
            m_rpt = new EK03HISTORYReport(dicParamater);

        }

        private void ItemsControls_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void InitDataBinding()
        {
            try
            {

                // TryFindResource gives null when no resource named setUI exists, so the next step
                // falls back to a fresh DataSet.
                this.setUI = (DataSet)this.TryFindResource("setUI");

                if (this.setUI == null)
                {
                    this.setUI = new DataSet();
                }

                // Dropping all tables and not just their rows clears the old schema, so the merge
                // below rebuilds the tables from the new result.
                this.setUI.Tables.Clear();

                this.setUI.AcceptChanges();
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            this.InitDataBinding();

            try
            {
                DataSet m_DataSet;

                using (LongOperation lo = new LongOperation(this, "读取符合条件的记录"))
                {
                    // BuildData logs its own errors and then returns an empty DataSet, so a failed
                    // read gives an empty view here and not an exception.
                    m_DataSet = m_Data.BuildData();
                
                    setUI.Clear();
                    setUI.Merge(m_DataSet);

                    MasterData.DataContext = setUI;
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            // This helper is built with the dictionary constructor, and the exporter it exposes is
            // the one the report writes through.
            m_DataX = new EK03HISTORYData(dicParamater);
            m_DataX.OracleDB = this.OracleDB;
            m_DataX.proxy = this.proxy;
            m_rpt.exAgent = m_DataX.exAgent;
            // The report reads the Pur_Mat_List table from this DataSet, and that table only
            // exists after a query has returned rows.
            m_rpt.dsSource = this.setUI;

            m_rpt.REPORT2EXCEL("EXCEL");
        }

    }
}
