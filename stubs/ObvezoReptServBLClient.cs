// Stand-in for the client of the ObvezoReptServBL report service, which runs the program's SQL on the
// company's Oracle database and sends back a DataSet: here the SQL runs on PostgreSQL through Npgsql.
using System.Data;
using Npgsql;

namespace WPFExcelReport
{
    public class ObvezoReptServBLClient
    {
        private readonly string connectionString;

        public ObvezoReptServBLClient(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DataSet GetDataSet(string sql)
        {
            DataSet dsResult = new DataSet();
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(sql, this.connectionString))
            {
                adapter.Fill(dsResult);
            }
            return dsResult;
        }
    }
}
