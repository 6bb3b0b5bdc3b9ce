/*
 * Tests AccessDatabaseConnector against a database file that TestDatabase.Create makes afresh for
 * each test, with System.Data.OleDb answered by the stub, which runs the work on SQLite. The tests
 * cover loading the schema (tables, views, fields, types and keys), loading rows for all tables or
 * for one SQL statement, inserting and reading back the identity, and how failures are reported.
 * Several tests also check that the connector leaves its connection closed once a load is done.
 */
namespace Backend.Tests
{
    using System;
    using System.Data.OleDb;
    using System.IO;
    using DataClassBuilder.Net.Dll;
    using Microsoft.Data.Sqlite;
    using Xunit;

    public class AccessDatabaseConnectorTests
    {
        [Fact]
        public void LoadDatabaseSchema_ReadsTablesViewsFieldsAndKeys()
        {
            string path = TestDatabase.Create();
            AccessDatabaseConnector connector = new AccessDatabaseConnector();
            // With LoadViews on, the view is counted as a table, which makes three; the next test
            // leaves it off and expects two.
            connector.LoadViews = true;

            Database database = connector.LoadDatabaseSchema(new DataManager(), path, true);

            Assert.Equal(System.IO.Path.GetFileNameWithoutExtension(path), database.Name);
            Assert.Equal(DataManager.DatabaseTypes.Access, database.DatabaseType);
            Assert.Equal(3, database.Tables.Count);
            Assert.True(database.Tables.GetIndex("activecustomer") >= 0);
            DataTable customer = database.Tables[database.Tables.GetIndex("Customer")];
            DataField key = customer.Fields[customer.Fields.GetIndex("CustomerId")];
            // The key is expected to come back as Autonumber and read-only, while an ordinary
            // integer such as Qty stays ReadWrite.
            Assert.Equal(DataManager.DataTypes.Autonumber, key.DataType);
            Assert.True(key.PrimaryKey);
            Assert.Equal(DataManager.AccessMode.ReadOnly, key.AccessMode);
            Assert.Same(key, customer.PrimaryKey);
            DataField qty = customer.Fields[customer.Fields.GetIndex("Qty")];
            Assert.Equal(DataManager.DataTypes.Integer, qty.DataType);
            Assert.Equal(DataManager.AccessMode.ReadWrite, qty.AccessMode);
            DataField name = customer.Fields[customer.Fields.GetIndex("Name")];
            Assert.Equal(DataManager.DataTypes.String, name.DataType);
            Assert.Equal(50, name.Size);
            // Fields 3 and 4 are checked by position, which relies on fields keeping the column
            // order of the table.
            Assert.Equal(DataManager.DataTypes.Currency, customer.Fields[3].DataType);
            Assert.Equal(DataManager.DataTypes.YesNo, customer.Fields[4].DataType);
            for (int index = 0; index < customer.Fields.Count; index++)
            {
                // FieldOrdinal and Index are both expected to count from 0 in column order, so
                // that the Jet ORDINAL_POSITION, which counts from 1, must be shifted down by one.
                Assert.Equal(index, customer.Fields[index].FieldOrdinal);
                Assert.Equal(index, customer.Fields[index].Index);
            }
            Assert.False(database.Tables[database.Tables.GetIndex("Note")].HasPrimaryKey);
            // Microsoft.Data.Sqlite pools connections by default, so a closed connection can still
            // hold the file. Clearing the pools first means that IsOpen sees only handles the
            // connector itself failed to release.
            SqliteConnection.ClearAllPools();
            Assert.False(IsOpen(path));
        }

        [Fact]
        public void LoadDatabaseSchema_LeavesViewsOutUnlessAsked()
        {
            Database database = new AccessDatabaseConnector().LoadDatabaseSchema(new DataManager(), TestDatabase.Create(), true);

            Assert.Equal(-1, database.Tables.GetIndex("ActiveCustomer"));
            Assert.Equal(2, database.Tables.Count);
        }

        [Fact]
        public void LoadDatabaseSchema_ThroughAnotherConnectorsConnection()
        {
            AccessDatabaseConnector opened = new AccessDatabaseConnector();
            // This connection is opened by hand on a second connector. The stub reads only Data
            // Source, so the password does not change which file is opened.
            opened.DatabaseConnection = new OleDbConnection(opened.BuildConnectionString(TestDatabase.Create(), "secret"));
            opened.DatabaseConnection.Open();

            Database database = new AccessDatabaseConnector().LoadDatabaseSchema(new Database(new DataManager()), opened);

            Assert.True(database.Tables[database.Tables.GetIndex("Customer")].HasPrimaryKey);
            // Loading through another connector's connection is expected to close that connection
            // afterwards.
            Assert.False(opened.Connected);
        }

        [Fact]
        public void LoadDatabaseSchema_MissingOrNonDatabaseFileThrows()
        {
            // A missing file and a file of 200 'x' characters, which is not a database, must both
            // end in the same generic exception message.
            Exception error = Assert.Throws<Exception>(() => new AccessDatabaseConnector().LoadDatabaseSchema(new DataManager(), "/no/such/file.mdb", true));
            string text = Path.GetTempFileName();
            File.WriteAllText(text, new string('x', 200));

            Assert.Equal("Error loading database schema", error.Message);
            error = Assert.Throws<Exception>(() => new AccessDatabaseConnector().LoadDatabaseSchema(new DataManager(), text, true));
            Assert.Equal("Error loading database schema", error.Message);
        }

        [Fact]
        public void ConvertDataType_MapsJetTypeNumbers()
        {
            DataField field = new DataField();

            // The flags follow the stub's arithmetic: 0x4A plus 0x10 for a fixed length gives 90
            // for a column that is not nullable, and adding 0x20 for a nullable column gives 122.
            // So type 3 with 90 is Autonumber, and with 122 it is a plain Integer.
            Assert.Equal(DataManager.DataTypes.Autonumber, field.ConvertDataType(3, 90));
            Assert.Equal(DataManager.DataTypes.Integer, field.ConvertDataType(3, 122));
            // Type 17 with the same flags 90 stays Integer, so only type 3 with those flags counts
            // as Autonumber.
            Assert.Equal(DataManager.DataTypes.Integer, field.ConvertDataType(17, 90));
            Assert.Equal(DataManager.DataTypes.Double, field.ConvertDataType(131, 0));
            Assert.Equal(DataManager.DataTypes.Currency, field.ConvertDataType(6, 0));
            Assert.Equal(DataManager.DataTypes.DateTime, field.ConvertDataType(7, 0));
            Assert.Equal(DataManager.DataTypes.YesNo, field.ConvertDataType(11, 0));
            Assert.Equal(DataManager.DataTypes.Guid, field.ConvertDataType(72, 0));
            Assert.Equal(DataManager.DataTypes.Binary, field.ConvertDataType(128, 0));
            Assert.Equal(DataManager.DataTypes.String, field.ConvertDataType(130, 0));
            Assert.Equal(DataManager.DataTypes.NotSupported, field.ConvertDataType(0, 0));
        }

        [Fact]
        public void LoadDatabaseData_FillsEachTablesRows()
        {
            AccessDatabaseConnector connector = new AccessDatabaseConnector();
            Database database = connector.LoadDatabaseSchema(new DataManager(), TestDatabase.Create(), true);

            // Data is loaded twice into the same Database, once through a fresh connector, yet two
            // rows are expected afterwards. So each load must replace a table's rows rather than
            // add to them.
            Assert.Same(database, new AccessDatabaseConnector().LoadDatabaseData(database));
            connector.LoadDatabaseData(database);

            DataTable customer = database.Tables[database.Tables.GetIndex("Customer")];
            Assert.Equal(2, customer.Rows.Count);
            DataRow second = (DataRow)((System.Collections.IList)customer.Rows)[1];
            // Row values are compared as strings, so the loader is expected to store numbers such
            // as the key 2 and Qty 7 as text.
            Assert.Equal("2", second.Fields[0].FieldValue);
            Assert.Equal("Bob", second.Fields[1].FieldValue);
            Assert.Equal("7", second.Fields[2].FieldValue);
            // The table's own field definitions carry no value; values live only in each row's
            // fields.
            Assert.Null(customer.Fields[1].FieldValue);
            Assert.False(connector.Connected);
        }

        [Fact]
        public void LoadDataRows_WithSqlGivesOnlyMatchingRows()
        {
            AccessDatabaseConnector connector = new AccessDatabaseConnector();
            Database database = connector.LoadDatabaseSchema(new DataManager(), TestDatabase.Create(), true);
            DataTable customer = database.Tables[database.Tables.GetIndex("Customer")];

            // Of the two seeded rows only Bob has a Qty above 5 (7), so exactly one row comes
            // back.
            DataRowsCollection rows = connector.LoadDataRows(customer, "Select * From [Customer] Where Qty > 5");

            Assert.Single(rows);
            Assert.Equal("Bob", ((DataRow)((System.Collections.IList)rows)[0]).Fields[1].FieldValue);
        }

        [Fact]
        public void ExecuteNonQuery_InsertGivesIdentity()
        {
            AccessDatabaseConnector connector = new AccessDatabaseConnector();
            Database database = connector.LoadDatabaseSchema(new DataManager(), TestDatabase.Create(), true);
            DataTable customer = database.Tables[database.Tables.GetIndex("Customer")];
            // Schema loading leaves the connection closed, so it is opened here. SQLite's
            // last_insert_rowid is kept per connection, so the insert and the identity query must
            // share this open connection. Two rows are seeded, so the new id is 3.
            connector.DatabaseConnection.Open();

            Assert.True(connector.ExecuteNonQuery("Insert Into Customer (Name, Qty) Values ('Cy', 1)"));
            Assert.Equal(3, connector.QueryForIdentity());
            // The key is expected to become updateable only when both CaptureInentity and IsInsert
            // are set; either flag alone still gives false.
            Assert.False(connector.IsPrimaryKeyUpdateable(customer));
            connector.CaptureInentity = true;
            Assert.False(connector.IsPrimaryKeyUpdateable(customer));
            connector.IsInsert = true;
            Assert.True(connector.IsPrimaryKeyUpdateable(customer));
        }

        [Fact]
        public void ExecuteNonQuery_BadStatementGivesFailedReason()
        {
            AccessDatabaseConnector connector = new AccessDatabaseConnector();
            connector.DatabaseConnection = new OleDbConnection(connector.BuildConnectionString(TestDatabase.Create()));
            connector.DatabaseConnection.Open();

            Assert.False(connector.ExecuteNonQuery("Insert Into Nowhere Values (1)"));
            // A failed statement gives false rather than throwing, and FailedReason is expected to
            // carry the error text, which names the missing table.
            Assert.Contains("Nowhere", connector.FailedReason);
        }

        /// <summary>
        /// True when this process holds the file open.
        /// </summary>
        private static bool IsOpen(string path)
        {
            // On Linux, each entry in /proc/self/fd is a link to a file this process has open. A
            // descriptor can close between the listing and the read, which gives the IOException
            // that is skipped. The match is an exact string match, so the path must be given in
            // the same form the link shows.
            foreach (string descriptor in Directory.GetFiles("/proc/self/fd"))
            {
                try
                {
                    if (new FileInfo(descriptor).LinkTarget == path)
                    {
                        return true;
                    }
                }
                catch (IOException)
                {
                }
            }
            return false;
        }
    }
}
