using System;
using DataClassBuilder.Net.Dll;
using System.Data.OleDb;

namespace DBCompare
{
    public class SQLDatabaseTester
    {
        #region Methods



        #region TestDatabaseConnection(SQLDatabaseConnector sqlDatabaseConnector)
        /// <summary>
        /// Returns true only when Open leaves the connector Connected; a null connector or empty
        /// connection string returns false without opening.
        /// </summary>
        public static bool TestDatabaseConnection(SQLDatabaseConnector sqlDatabaseConnector)
        {
            // initial value
            bool success = false;

            // success is set before Close, so an exception thrown by Close still returns true.
            try
            {
                // if the sqlDatabaseConnector and the ConnectionString are valid
                if ((sqlDatabaseConnector != null) && (!String.IsNullOrEmpty(sqlDatabaseConnector.ConnectionString)))
                {
                    // make the connection
                    sqlDatabaseConnector.Open();

                    // if we are connected
                    if (sqlDatabaseConnector.Connected)
                    {
                        // validate we are successful
                        success = true;
                    }

                    // close the connection
                    sqlDatabaseConnector.Close();
                }
            }
            catch (Exception error)
            {
                // Any error from Open leaves success false.
                string debug = error.ToString();
            }

            // return value
            return success;
        }
        #endregion

      
      
        #endregion
    }
}
