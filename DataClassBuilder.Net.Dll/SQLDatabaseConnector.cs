namespace DataClassBuilder.Net.Dll
{
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Opens and closes a connection to a SQL Server database through System.Data.SqlClient.
    /// </summary>
#pragma warning disable CS0618
    public class SQLDatabaseConnector
    {
        private SqlConnection databaseconnection;
        private string connectionstring;

        public SQLDatabaseConnector()
        {
        }

        /// <summary>
        /// Opens a new connection from ConnectionString; a failed login throws SqlException.
        /// </summary>
        public void Open()
        {
            this.databaseconnection = new SqlConnection(this.ConnectionString);
            this.databaseconnection.Open();
        }

        public void Close()
        {
            if (this.databaseconnection != null)
            {
                this.databaseconnection.Close();
            }
        }

        public bool Connected
        {
            get
            {
                bool results = (this.databaseconnection.State == ConnectionState.Open);
                return results;
            }
        }

        public string ConnectionString
        {
            get
            {
                return this.connectionstring;
            }
            set
            {
                this.connectionstring = value;
            }
        }
    }
#pragma warning restore CS0618
}
