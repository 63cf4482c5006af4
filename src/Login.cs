/*
 * Reads every KitchMeals column into a DataTable through its own SqlConnection, built from the
 * Server and Database settings with integrated security.
 */
using System.Data;
using System.Data.SqlClient;
using DASHBOED.DAL;


namespace DASHBOED.BL
{
    class Login
    {
        
        SqlDataAdapter adapter;
        DataTable dt = new DataTable();
        DataAccessLayer DAL = new DataAccessLayer();
        SqlConnection con = new SqlConnection(@"Server=" + DASHBOED.Properties.Settings.Default.Server + "; Database=" + DASHBOED.Properties.Settings.Default.Database + "; Integrated Security=true");

        public DataTable SER_FAR()
        {
            adapter = new SqlDataAdapter("Select * from KitchMeals ", con);
            // dt is reused across calls, so it is cleared first to keep rows from piling up.
            dt.Clear();
            adapter.Fill(dt);
            DAL.Close();
            return dt;
        }

    }
}
