/*
 * Runs the library from end to end: creates and fills a small database when the file is new, loads
 * its schema and rows into a DataManager, writes data classes in C# and then in VB.NET, edits each
 * written file and reads it back, and finally tests a SQL Server login. All results are printed to
 * the console.
 */
namespace Example
{
    using System;
    using System.IO;
    using DataClassBuilder.Net.Dll;
    using DBCompare;
    using Stubs;

    /// <summary>
    /// Shows what the library does, on a SQLite file that stands in for an Access database:
    /// dotnet run --project example -- (database file) (output folder)
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Both arguments are required; with fewer, indexing args throws before anything runs.
            string databasePath = Path.GetFullPath(args[0]);
            string outputFolder = Path.GetFullPath(args[1]);
            AccessDatabaseConnector connector = new AccessDatabaseConnector();
            // Tables and rows are created only when the file is new, so a later run against the
            // same file reuses its contents.
            if (!File.Exists(databasePath))
            {
                // A new, empty file is an empty SQLite database.
                File.Create(databasePath).Close();
                // The connection is built from the connector's own connection string and stored on
                // the connector, which runs the statements below.
                connector.DatabaseConnection = new System.Data.OleDb.OleDbConnection(connector.BuildConnectionString(databasePath));
                connector.DatabaseConnection.Open();
                // Puts an autoincrement key next to Qty, a required integer, the two cases that
                // the comment on DataField.ConvertDataType says share one flag value.
                connector.ExecuteNonQuery("Create Table Customer (CustomerId INTEGER PRIMARY KEY AUTOINCREMENT, Name VARCHAR(50), Qty INTEGER NOT NULL, Balance CURRENCY, Active BIT)");
                connector.ExecuteNonQuery("Create View ActiveCustomer As Select CustomerId, Name From Customer Where Active = 1");
                foreach (string insert in new string[] { "Insert Into Customer (Name, Qty, Balance, Active) Values ('Ann', 3, 12.5, 1)", "Insert Into Customer (Name, Qty, Balance, Active) Values ('Bob', 7, 0, 0)" })
                {
                    connector.ExecuteNonQuery(insert);
                    // Called right after each insert, while the connection is still open.
                    Console.WriteLine("Inserted, new identity " + connector.QueryForIdentity());
                }
                // Closed before the schema load below, which does not use this connection object
                // directly.
                connector.DatabaseConnection.Close();
            }

            DataManager dataManager = new DataManager();
            // Set before LoadDatabaseSchema, so the load sees it when it reads the file that holds
            // the ActiveCustomer view.
            connector.LoadViews = true;
            Database database = connector.LoadDatabaseSchema(dataManager, databasePath, true);
            // Added before writing, since WriteDataClasses takes the whole DataManager and
            // ReadClasses takes its Databases.
            dataManager.Databases.Add(database);
            foreach (DataTable table in database.Tables)
            {
                table.CreateCollectionClass = true;
                Console.Write("Table " + database.Name + "." + table.Name + ":");
                foreach (DataField field in table.Fields)
                {
                    // Primary key fields are printed with " key" after their type.
                    Console.Write(" " + field.FieldName + " " + field.DataType + (field.PrimaryKey ? " key" : string.Empty) + ",");
                }
                Console.WriteLine();
            }

            // Reads rows only after the schema load, which supplies the tables and fields the rows
            // are built on.
            connector.LoadDatabaseData(database);
            foreach (DataTable table in database.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    Console.Write("Row of " + table.Name + ":");
                    foreach (DataField field in row.Fields)
                    {
                        Console.Write(" " + field.FieldName + "=" + field.FieldValue);
                    }
                    Console.WriteLine();
                }
            }

            // CreateDirectory does nothing when the folder already exists; ProjectFolder must be
            // set before ReturnFullPath is called below.
            Directory.CreateDirectory(outputFolder);
            dataManager.ProjectFolder = outputFolder;
            dataManager.NamespaceName = "Sample";
            Reference reference = new Reference();
            reference.ReferenceName = "System";
            dataManager.References.Add(reference);
            foreach (DataManager.ClassOutputLanguage language in new[] { DataManager.ClassOutputLanguage.CSharp, DataManager.ClassOutputLanguage.VBNet })
            {
                // A separate file name for each language keeps the VB.NET pass from overwriting
                // the C# file.
                dataManager.ClassFileName = language == DataManager.ClassOutputLanguage.CSharp ? "Customer.cs" : "Customer.vb";
                ClassWriter writer = new ClassWriter(language, false);
                bool written = writer.WriteDataClasses(dataManager);
                string classFile = dataManager.ReturnFullPath(dataManager.ClassFileName);
                // FailedReason is printed whether or not the write succeeded.
                Console.WriteLine("Wrote " + classFile + ": " + written + " " + writer.FailedReason);

                // A hand-written line in the first class's Custom Methods region, read back below.
                string marker = language == DataManager.ClassOutputLanguage.CSharp ? "#region Custom Methods" : "#Region \"Custom Methods\"";
                string code = File.ReadAllText(classFile);
                // Finds the marker, then the first line break after it, and steps past it: with
                // the marker at 100 and the break at 121, the text goes in at 122, the start of
                // the next line. Without the marker, the outer IndexOf receives -1 and throws.
                int place = code.IndexOf('\n', code.IndexOf(marker)) + 1;
                string comment = language == DataManager.ClassOutputLanguage.CSharp ? "//" : "'";
                File.WriteAllText(classFile, code.Insert(place, "            " + comment + " hand-written in " + language + Environment.NewLine));
                ClassReadersCollection readers = new ClassReadersCollection();
                // Reads the edited file, so the inserted line is part of what is read.
                bool read = readers.ReadClasses(classFile, dataManager.Databases, language);
                Console.WriteLine("Read " + language + ": " + read + " " + readers.LastErrorMessage);
                foreach (DataTable table in database.Tables)
                {
                    // Trim strips the twelve spaces of indentation added above before printing.
                    foreach (string line in readers.GenerateList(table.ClassName, DataManager.ClassReadingMode.MethodsMode))
                    {
                        Console.WriteLine(table.ClassName + " custom method line: " + line.Trim());
                    }
                }
            }

            // Disposed by the using block once the connection test finishes.
            using (SqlServerLoginStandIn server = new SqlServerLoginStandIn(0, "sa", "example"))
            {
                SQLDatabaseConnector sqlConnector = new SQLDatabaseConnector();
                // The port comes from server.Port, so the connection string is built only after
                // the server object exists.
                sqlConnector.ConnectionString = "Data Source=127.0.0.1," + server.Port + ";User ID=sa;Password=example;Encrypt=False";
                Console.WriteLine("SQL Server connection test: " + SQLDatabaseTester.TestDatabaseConnection(sqlConnector));
            }
            // Every run that reaches this point returns 0; exceptions thrown earlier leave Main
            // without a return value.
            return 0;
        }
    }
}
