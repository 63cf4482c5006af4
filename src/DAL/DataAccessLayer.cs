/*
 * Each instance holds one SqlConnection, whose server comes from the Server setting and whose
 * database is chosen through the constructor chain. DataAccessLayer1 reuses all of this and
 * changes only that database.
 */
using System.Data;
using System.Data.SqlClient;

namespace DASHBOED.DAL
{
    /// <summary>
    /// The connection to the Database setting's database, with Windows authentication.
    /// </summary>
    class DataAccessLayer
    {
        SqlConnection sqlconnection;

        public DataAccessLayer() : this(DASHBOED.Properties.Settings.Default.Database) { }

        protected DataAccessLayer(string database)
        {
            sqlconnection = new SqlConnection(@"Server=" + DASHBOED.Properties.Settings.Default.Server + "; Database=" + database + "; Integrated Security=true");
        }

        public void Open()
        {
            sqlconnection.Open();
        }

        public void Close()
        {
            sqlconnection.Close();
        }

        public DataTable SelectDataTEXT(string sql)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, sqlconnection);
            DataTable dt = new DataTable();
            // Fill opens a closed connection itself and closes it again afterwards, so SELECTs
            // work without calling Open first.
            da.Fill(dt);
            return dt;
        }

        public void CMD_SQL(string sql)
        {
            SqlCommand cmd = new SqlCommand(sql, sqlconnection);
            // Unlike Fill, ExecuteNonQuery needs Open to have been called first, or it throws
            // InvalidOperationException.
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// The same against the Database1 setting's database, which holds the monthly targets.
    /// </summary>
    class DataAccessLayer1 : DataAccessLayer
    {
        public DataAccessLayer1() : base(DASHBOED.Properties.Settings.Default.Database1) { }
    }
}
