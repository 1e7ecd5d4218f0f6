using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace WPFExcelReport
{
    /// <summary>
    /// Base of the documents' data: the database, the report service and the Excel agent.
    /// </summary>
    public class BaseFunction
    {
        public OracleConnection OracleDB = null;
        public ObvezoReptServBLClient proxy = null;
        public OracleCommand orlReadCommand;
        public ExcelAgent exAgent;

        public BaseFunction()
        {
        }

        /// <summary>
        /// The dictionary is ignored: only exAgent is created, and OracleDB and proxy stay null
        /// until assigned.
        /// </summary>
        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            this.exAgent = new ExcelAgent();
        }

        /// <summary>
        /// Only the command's text goes to the service; its parameters and connection are not used.
        /// proxy must be set first.
        /// </summary>
        public DataSet Connect2Proxy(OracleCommand orlCommand)
        {
            return this.proxy.GetDataSet(orlCommand.CommandText);
        }
    }
}
