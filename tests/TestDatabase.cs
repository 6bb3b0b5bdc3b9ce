namespace Backend.Tests
{
    using System;
    using System.IO;
    using DataClassBuilder.Net.Dll;
    using Microsoft.Data.Sqlite;

    /// <summary>
    /// A new SQLite file standing in for an Access database: Customer with two rows, a view of
    /// its active rows, and a Note table without a primary key, whose Photo is Binary.
    /// </summary>
    internal static class TestDatabase
    {
        public static string Create()
        {
            string path = Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N") + ".db");
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText =
                    "Create Table Customer (CustomerId INTEGER PRIMARY KEY AUTOINCREMENT, Name VARCHAR(50), Qty INTEGER NOT NULL, Balance CURRENCY, Active BIT);" +
                    "Insert Into Customer (Name, Qty, Balance, Active) Values ('Ann', 3, 12.5, 1), ('Bob', 7, 0, 0);" +
                    "Create View ActiveCustomer As Select CustomerId, Name From Customer Where Active = 1;" +
                    "Create Table Note (Body TEXT, Photo BLOB);";
                command.ExecuteNonQuery();
            }
            return path;
        }

        /// <summary>
        /// A DataManager holding the loaded database, writing into a new folder.
        /// </summary>
        public static DataManager LoadDataManager(string classFileName)
        {
            DataManager dataManager = new DataManager();
            dataManager.Databases.Add(new AccessDatabaseConnector().LoadDatabaseSchema(dataManager, Create(), true));
            dataManager.ProjectFolder = Directory.CreateTempSubdirectory("backend-").FullName;
            dataManager.ClassFileName = classFileName;
            dataManager.NamespaceName = "Sample";
            Reference reference = new Reference();
            reference.ReferenceName = "System.Collections";
            dataManager.References.Add(reference);
            return dataManager;
        }

        public static DataTable Table(DataManager dataManager, string name)
        {
            DataTablesCollection tables = ((Database)((System.Collections.IList)dataManager.Databases)[0]).Tables;
            return tables[tables.GetIndex(name)];
        }
    }
}
