/*
 * Reads the schema and data of a Microsoft Access database through the Jet 4.0 OLE DB provider and
 * fills the program's Database, DataTable, DataField and DataRow objects. A schema load opens a
 * connection and copies its properties into the Database. It then lists tables, and views when
 * LoadViews is set, from the Tables schema rowset, reads each table's columns from the Columns
 * rowset, checks Autonumber columns with a key-info reader, and marks primary keys through a
 * second connection. A data load runs a select-all query per table and stores every value as a
 * string in cloned field sets. ExecuteNonQuery and LoadDataRows replace the shared Command, so
 * QueryForIdentity can then run Select @@identity on that command's connection, and
 * IsPrimaryKeyUpdateable combines the resulting flags.
 */
namespace DataClassBuilder.Net.Dll
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Text;

    /// <summary>
    /// Holds state between calls: the connection, the last command, LastSQL, FailedReason and the
    /// identity flags. Each call overwrites what the previous one left.
    /// </summary>
    public class AccessDatabaseConnector
    {
        /// <summary>
        /// Opened and closed by the schema and data loaders; ExecuteNonQuery and LoadDataRows
        /// expect it to be open already and do not open it.
        /// </summary>
        private OleDbConnection databaseconnection;
        /// <summary>
        /// Replaced by ExecuteNonQuery and the public LoadDataRows overload; QueryForIdentity
        /// reuses whatever it holds.
        /// </summary>
        private OleDbCommand command;
        private string failedreason;
        private bool loadviews;
        private string lastsql;
        /// <summary>
        /// Last value stored by QueryForIdentity; 0 means no identity was read.
        /// </summary>
        private int lastidentity;
        private bool captureidentity;
        private bool isinsert;

        public AccessDatabaseConnector()
        {
        }

        /// <summary>
        /// Builds a Jet 4.0 connection string with no password: for example data.mdb gives
        /// Provider=Microsoft.Jet.OLEDB.4.0;Data Source=data.mdb;Persist Security Info=False. The
        /// path is appended exactly as given.
        /// </summary>
        public string BuildConnectionString(string accessDbPath)
        {
            StringBuilder connectionString = new StringBuilder("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=");
            connectionString.Append(accessDbPath);
            connectionString.Append(";Persist Security Info=False");
            return connectionString.ToString();
        }

        /// <summary>
        /// Builds the same string as the one-argument overload plus a Jet OLEDB:Database Password
        /// part, with the password placed between single quotes as given.
        /// </summary>
        public string BuildConnectionString(string accessDbPath, string password)
        {
            StringBuilder connectionString = new StringBuilder("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=");
            connectionString.Append(accessDbPath);
            connectionString.Append(";Persist Security Info=False");
            connectionString.Append(";Jet OLEDB:Database Password='");
            connectionString.Append(password);
            connectionString.Append("'");
            return connectionString.ToString();
        }

        /// <summary>
        /// The select-all text comes from the table's own SQLGenerator; LoadDataRows(table) runs
        /// it.
        /// </summary>
        public string BuildTableSQL(DataTable table)
        {
            return table.SQLGenerator.CreateSelectAllSQL(table);
        }

        /// <summary>
        /// Returns true only for a non-empty string equal to true in any letter case. True and TRUE
        /// give true, while 1, yes, null and empty give false. Used for the Columns schema flags,
        /// which arrive as strings.
        /// </summary>
        public bool ConvertStringToBoolean(string booleanString)
        {
            bool results = false;
            try
            {
                if (!(string.IsNullOrEmpty(booleanString) || (booleanString.ToLower() != "true")))
                {
                    results = true;
                }
            }
            catch (System.Exception ex)
            {
                string stophere = ex.ToString();
                results = false;
            }
            return results;
        }

        /// <summary>
        /// Runs a statement on the current DatabaseConnection without opening it. LastSQL is set
        /// first, so it still holds the statement when this returns false with the full exception
        /// text in FailedReason. The new Command is kept so that QueryForIdentity can run on it
        /// afterwards.
        /// </summary>
        public bool ExecuteNonQuery(string sql)
        {
            try
            {
                this.LastSQL = sql;
                this.Command = new OleDbCommand(sql, this.DatabaseConnection);
                this.Command.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception ex)
            {
                this.FailedReason = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// True only when the table has a primary key, CaptureInentity and IsInsert are both set,
        /// and LastIdentity is above 0. For example, an insert whose identity query failed leaves
        /// LastIdentity at 0, so this gives false.
        /// </summary>
        public bool IsPrimaryKeyUpdateable(DataTable table)
        {
            if (table.HasPrimaryKey && this.CaptureInentity && this.IsInsert && this.LastIdentity > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches the Table_Type value TABLE in any letter case; other types such as VIEW or
        /// SYSTEM TABLE give false, as do null and empty.
        /// </summary>
        private bool IsTable(string tableType)
        {
            bool results = false;
            if (!string.IsNullOrEmpty(tableType) && tableType.ToLower() == "table")
            {
                results = true;
            }
            return results;
        }

        /// <summary>
        /// Matches VIEW in any letter case; LoadDataTablesSchema only asks when LoadViews is set.
        /// </summary>
        private bool IsView(string tableType)
        {
            bool results = false;
            if (!string.IsNullOrEmpty(tableType) && (tableType.ToLower() == "view"))
            {
                results = true;
            }
            return results;
        }

        /// <summary>
        /// Fills the rows of every table already in database.Tables, so the schema must be loaded
        /// first. The connection is built from database.ConnectionString and closed in finally
        /// whether or not loading succeeds. Any error surfaces as a generic exception that does not
        /// carry the original.
        /// </summary>
        public Database LoadDatabaseData(Database database)
        {
            try
            {
                if (this.DatabaseConnection != null)
                {
                    this.DatabaseConnection = new OleDbConnection(database.ConnectionString);
                    this.DatabaseConnection.Open();
                    database.Tables = this.LoadDataTablesData(database.Tables);
                }
            }
            catch (System.Exception ex)
            {
                string stophere = ex.ToString();
                throw new System.Exception("Could not load the database data.");
            }
            finally
            {
                if (this.DatabaseConnection != null && this.DatabaseConnection.State != ConnectionState.Closed)
                {
                    this.DatabaseConnection.Close();
                }
            }
            return database;
        }

        /// <summary>
        /// Copies the open connection's string, Database and DataSource into the Database and sets
        /// the type to Access. The copied ConnectionString is what SetPrimaryKeys later opens its
        /// second connection with, so this must run before LoadDataTablesSchema.
        /// </summary>
        private Database LoadDatabaseProperties(Database database)
        {
            database.ConnectionString = this.DatabaseConnection.ConnectionString;
            database.DatabaseType = DataManager.DatabaseTypes.Access;
            database.Exclude = false;
            database.Name = this.DatabaseConnection.Database;
            database.Path = this.DatabaseConnection.DataSource;
            database.Serializable = false;
            // A name shorter than four characters, including an empty one, is replaced by a name
            // derived from Path.
            if (database.Name.Length < 4)
            {
                database.Name = database.DeriveNameFromPath(database.Path);
            }
            return database;
        }

        /// <summary>
        /// Builds a new Database from a connection string, or from a file path when isPath is set,
        /// in which case the password-free Jet string is built. An empty string returns the new
        /// Database untouched, without opening anything. The connection opened here is closed in
        /// finally, and any failure is rethrown as a generic exception.
        /// </summary>
        public Database LoadDatabaseSchema(DataManager dbManager, string connectionString, bool isPath)
        {
            Database databaseSchema = new Database(dbManager);
            try
            {
                if (isPath)
                {
                    connectionString = this.BuildConnectionString(connectionString);
                }
                if (!string.IsNullOrEmpty(connectionString))
                {
                    this.DatabaseConnection = new OleDbConnection(connectionString);
                    this.DatabaseConnection.Open();
                    // Properties come before tables because the key lookup in the table loader
                    // reads ConnectionString from this Database.
                    databaseSchema = this.LoadDatabaseProperties(databaseSchema);
                    databaseSchema.Tables = this.LoadDataTablesSchema(databaseSchema);
                }
            }
            catch (System.Exception ex)
            {
                string stophere = ex.ToString();
                throw new System.Exception("Error loading database schema");
            }
            finally
            {
                if (this.DatabaseConnection != null && this.DatabaseConnection.State != ConnectionState.Closed)
                {
                    this.DatabaseConnection.Close();
                }
            }
            return databaseSchema;
        }

        /// <summary>
        /// Borrows the other connector's connection object, which must already be open because
        /// nothing opens it here. The object is shared, so closing it in finally also closes it for
        /// the other connector.
        /// </summary>
        public Database LoadDatabaseSchema(Database database, AccessDatabaseConnector dataBaseConnector)
        {
            try
            {
                this.DatabaseConnection = dataBaseConnector.DatabaseConnection;
                database = this.LoadDatabaseProperties(database);
                database.Tables = LoadDataTablesSchema(database);
            }
            catch (System.Exception ex)
            {
                string stophere = ex.ToString();


                throw new System.Exception("Error loading database schema");
            }
            finally
            {
                if (this.DatabaseConnection != null && this.DatabaseConnection.State != ConnectionState.Closed)
                {
                    this.DatabaseConnection.Close();
                }
            }
            return database;
        }

        /// <summary>
        /// Scans the Columns rowset for the whole database and keeps the rows whose Table_Name
        /// matches the table's name in any letter case. The connection must stay open, both for
        /// this rowset and for the Autonumber check on each candidate column.
        /// </summary>
        private DataFieldsCollection LoadDataFieldsSchema(DataTable table)
        {
            string tableName = null;
            string maximumLength = null;
            DataFieldsCollection Fields = new DataFieldsCollection();
            DataField field = null;
            try
            {


                System.Data.DataTable schemaTable = this.DatabaseConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, null);
                foreach (System.Data.DataRow row in schemaTable.Rows)
                {
                    tableName = row["Table_Name"].ToString();
                    if (tableName.ToLower() == table.Name.ToLower())
                    {
                        field = new DataField();
                        field.FieldName = row["Column_Name"].ToString();
                        // ConvertDataType maps the OLE DB type code together with the column flags
                        // to a program data type.
                        field.DataType = field.ConvertDataType(int.Parse(row["Data_Type"].ToString()), int.Parse(row["Column_Flags"].ToString()));
                        field.HasDefault = ConvertStringToBoolean(row["column_hasdefault"].ToString());
                        field.IsNullable = ConvertStringToBoolean(row["is_nullable"].ToString());
                        // ordinal_position is 1-based and the stored ordinal is 0-based, so the
                        // first column gets 0. LoadDataRows uses this value as the column index
                        // into query results.
                        field.FieldOrdinal = (int.Parse(row["ordinal_position"].ToString()) - 1);

                        if (field.DataType == DataManager.DataTypes.Autonumber)
                        {
                            field.AccessMode = DataManager.AccessMode.ReadOnly;
                        }
                        else
                        {
                            field.AccessMode = DataManager.AccessMode.ReadWrite;
                        }
                        // DBNull converts to an empty string, so columns without a maximum length,
                        // such as numeric ones, get Size 0, while a text column of length 50 gets
                        // 50.
                        maximumLength = row["Character_Maximum_Length"].ToString();
                        if (maximumLength != null)
                        {
                            if (maximumLength.Length > 0)
                            {
                                field.Size = int.Parse(maximumLength);
                            }
                            else
                            {
                                field.Size = 0;
                            }
                        }
                        else
                        {
                            field.Size = 0;
                        }
                        // The type mapping can report Autonumber for columns that do not
                        // auto-increment. A reader check decides: a confirmed column becomes the
                        // key, otherwise it is downgraded to a writable Integer.
                        if (field.DataType == DataManager.DataTypes.Autonumber)
                        {
                            bool results = VerifyFieldIsAutoNumber(field, table);
                            if (results == false)
                            {
                                field.DataType = DataManager.DataTypes.Integer;
                                field.AccessMode = DataManager.AccessMode.ReadWrite;
                            }
                            else
                            {
                                field.PrimaryKey = true;
                            }
                        }
                        Fields.Add(field);
                    }
                }
            }
            catch (System.Exception ex)
            {
                string stophere = ex.ToString();
                throw new System.Exception("Error loading data fields schema");
            }
            return Fields;
        }

        /// <summary>
        /// Selects all rows using the SQL from BuildTableSQL and replaces the table's Rows.
        /// </summary>
        public DataRowsCollection LoadDataRows(DataTable table)
        {
            string sql = this.BuildTableSQL(table);
            table.Rows = this.LoadDataRows(table, sql);
            return table.Rows;
        }

        /// <summary>
        /// Replaces table.Rows with the rows returned by sql, run through a new shared Command on
        /// the open connection. Each row gets its own copy of the table's fields, filled by
        /// position: a field's FieldOrdinal indexes the result column, so the query must return
        /// columns in schema order. Every value is stored as its string form, and DBNull becomes
        /// empty.
        /// </summary>
        public DataRowsCollection LoadDataRows(DataTable table, string sql)
        {
            table.Rows = new DataRowsCollection();
            DataRow dataRow = null;
            this.LastSQL = sql;
            this.Command = new OleDbCommand(sql, this.DatabaseConnection);
            OleDbDataAdapter dataAdapter = new OleDbDataAdapter(this.Command);

            System.Data.DataSet rowData = new System.Data.DataSet();
            dataAdapter.Fill(rowData, table.Name);
            foreach (System.Data.DataRow row in rowData.Tables[table.Name].Rows)
            {
                dataRow = new DataRow(table);
                dataRow.ParentTable = table;
                dataRow.Fields = table.Fields.Clone(false, false);
                foreach (DataField field in table.Fields)
                {
                    dataRow.Fields[field.Index].Loading = true;
                    dataRow.Fields[field.Index].FieldValue = row[field.FieldOrdinal].ToString();
                    dataRow.Fields[field.Index].Loading = false;
                }
                table.Rows.Add(dataRow);
            }
            return table.Rows;
        }

        /// <summary>
        /// Works like the public overload but fills only the given fields, leaving the other cloned
        /// fields as cloned. It uses its own command, so LastSQL and Command stay unchanged.
        /// </summary>
        private DataRowsCollection LoadDataRows(DataTable table, string sql, DataFieldsCollection Fields)
        {
            table.Rows = new DataRowsCollection();
            DataRow dataRow = null;
            OleDbCommand dBCommand = new OleDbCommand(sql, this.DatabaseConnection);
            OleDbDataAdapter dataAdapter = new OleDbDataAdapter(dBCommand);
            System.Data.DataSet rowData = new System.Data.DataSet();
            dataAdapter.Fill(rowData, table.Name);

            foreach (System.Data.DataRow row in rowData.Tables[table.Name].Rows)
            {
                dataRow = new DataRow(table);
                dataRow.ParentTable = table;
                dataRow.Fields = table.Fields.Clone(false, false);
                foreach (DataField field in Fields)
                {
                    dataRow.Fields[field.Index].Loading = true;
                    dataRow.Fields[field.Index].FieldValue = row[field.FieldOrdinal].ToString();
                    dataRow.Fields[field.Index].Loading = false;
                }
                table.Rows.Add(dataRow);
            }
            return table.Rows;
        }

        /// <summary>
        /// Loads the rows of each table in order; an error in one table stops the loop and reaches
        /// the caller.
        /// </summary>
        public DataTablesCollection LoadDataTablesData(DataTablesCollection tables)
        {
            for (int index = 0; index < tables.Count; index++)
            {
                tables[index].Rows = this.LoadDataRows(tables[index]);
            }
            return tables;
        }

        /// <summary>
        /// A failure while reading the tables, their fields or their keys throws, so the caller
        /// never gets a partial schema.
        /// </summary>
        public DataTablesCollection LoadDataTablesSchema(Database parentDatabase)
        {
            bool addTable = false;
            string tableName = "";
            // Names the step in progress so the catch block can see where loading stopped.
            string controlStep = "";
            DataTablesCollection tables = new DataTablesCollection();
            DataTable dataTable = null;
            string tableType = null;
            try
            {
                System.Data.DataTable schemaTable = this.DatabaseConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                foreach (System.Data.DataRow row in schemaTable.Rows)
                {
                    addTable = false;
                    // A DataTable is created for every schema row, but only tables, and views when
                    // LoadViews is set, are added.
                    dataTable = new DataTable(parentDatabase);
                    controlStep = "Get row table Type";
                    tableType = row["Table_Type"].ToString();
                    if (this.IsTable(tableType))
                    {
                        controlStep = "Get row table Name";
                        dataTable.Name = row["Table_Name"].ToString();
                        addTable = true;
                    }
                    if (this.LoadViews && this.IsView(tableType))
                    {
                        controlStep = "Get View table Type";
                        dataTable.Name = row["Table_Name"].ToString();
                        addTable = true;
                    }

                    if (addTable)
                    {
                        controlStep = "Get DataFields Schema";
                        dataTable.Fields = this.LoadDataFieldsSchema(dataTable);
                        tables.Add(dataTable);
                    }
                }
                controlStep = "Set parentDatabase.tables";
                // Assigned before SetPrimaryKeys, which looks tables and fields up through
                // parentDatabase.Tables.
                parentDatabase.Tables = tables;
                controlStep = "Set PrimaryKeys";
                tables = this.SetPrimaryKeys(parentDatabase);
            }
            catch (System.Exception ex)
            {
                string stophere = ex.ToString();
                string tnam = tableName;
                string cstep = controlStep;
                throw new System.Exception("Error loading data tables schema");
            }
            return tables;
        }

        public int QueryForIdentity()
        {
            int dataIdentity = 0;
            if (this.command.Connection.State == ConnectionState.Closed)
            {
                return 0;
            }
            try
            {
                string sql = "Select @@identity";
                this.Command.CommandText = sql;
                // Any failure, including a null result or one that is not an int, gives 0 and sets
                // LastIdentity to 0, which IsPrimaryKeyUpdateable treats as no identity.
                dataIdentity = (int)this.Command.ExecuteScalar();
                this.LastIdentity = dataIdentity;
            }
            catch
            {
                this.LastIdentity = 0;
                return 0;
            }
            return dataIdentity;
        }

        /// <summary>
        /// Opens a second connection from the connection string only to read the Primary_Keys
        /// schema, and closes it. Keys whose table or column is not loaded are skipped.
        /// </summary>
        private DataTablesCollection SetPrimaryKeys(Database sourceDB)
        {
            int tableIndex = -1;
            int fieldIndex = -1;
            string columnName = "";
            OleDbConnection connection = new OleDbConnection(sourceDB.ConnectionString);
            connection.Open();
            string tableToFind = null;
            System.Data.DataTable sourceDatatable = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, null);
            foreach (System.Data.DataRow dr in sourceDatatable.Rows)
            {
                tableToFind = dr["Table_Name"].ToString();
                // A negative index means the key's table is not in the loaded set, for example a
                // table that LoadDataTablesSchema skipped.
                tableIndex = sourceDB.Tables.GetIndex(tableToFind);
                if (tableIndex >= 0)
                {
                    columnName = dr["Column_Name"].ToString();
                    fieldIndex = sourceDB.Tables[tableIndex].Fields.GetIndex(columnName);
                    if (fieldIndex >= 0)
                    {
                        // A composite key has one schema row per column, so each of its columns is
                        // marked.
                        sourceDB.Tables[tableIndex].Fields[fieldIndex].PrimaryKey = true;
                    }
                }
            }
            connection.Close();
            return sourceDB.Tables;
        }

        /// <summary>
        /// Opens a KeyInfo reader on a select-all of the table and reads IsAutoIncrement for the
        /// matching column from the reader's schema table. When no column matches, the result is
        /// false.
        /// </summary>
        public bool VerifyFieldIsAutoNumber(DataField field, DataTable table)
        {

            bool results = false;
            // The table name is bracketed with any closing bracket doubled, so a]b becomes [a]]b],
            // and a null name gives [].
            string sql = "Select * From [" + (table.Name ?? string.Empty).Replace("]", "]]") + "]";
            OleDbCommand command = new OleDbCommand(sql, this.DatabaseConnection);
            System.Data.DataTable schemaTable;
            // KeyInfo asks the provider for key and column metadata, which supplies the
            // IsAutoIncrement column read below.
            OleDbDataReader metaDataReader = command.ExecuteReader(CommandBehavior.KeyInfo);
            schemaTable = metaDataReader.GetSchemaTable();
            string columnName = "";
            foreach (System.Data.DataRow row in schemaTable.Rows)
            {
                // Checks each row's column name against the field name, and stops at the first
                // row that matches.
                columnName = row["ColumnName"].ToString();
                if (field.FieldName.ToLower() == columnName.ToLower())
                {
                    string autoField = row["IsAutoIncrement"].ToString();
                    if (autoField.ToLower() == "true")
                    {
                        results = true;
                    }
                    break;
                }
            }
            metaDataReader.Close();
            return results;
        }

        /// <summary>
        /// Not set anywhere in this class; it is only read by IsPrimaryKeyUpdateable.
        /// </summary>
        public bool CaptureInentity
        {
            get
            {
                return this.captureidentity;
            }
            set
            {
                this.captureidentity = value;
            }
        }

        /// <summary>
        /// True only when the state is exactly Open; Closed, Connecting and Broken all read false.
        /// </summary>
        public bool Connected
        {
            get
            {
                bool results = (this.DatabaseConnection.State == ConnectionState.Open);
                return results;
            }
        }

        public OleDbConnection DatabaseConnection
        {
            get
            {
                return this.databaseconnection;
            }
            set
            {
                this.databaseconnection = value;
            }
        }

        public OleDbCommand Command
        {
            get
            {
                return this.command;
            }
            set
            {
                this.command = value;
            }
        }

        /// <summary>
        /// Set only by ExecuteNonQuery, to the full exception text; a later success does not clear
        /// it.
        /// </summary>
        public string FailedReason
        {
            get
            {
                return this.failedreason;
            }
            set
            {
                this.failedreason = value;
            }
        }

        /// <summary>
        /// Not set anywhere in this class; it is only read by IsPrimaryKeyUpdateable.
        /// </summary>
        public bool IsInsert
        {
            get
            {
                return this.isinsert;
            }
            set
            {
                this.isinsert = value;
            }
        }

        /// <summary>
        /// Written by QueryForIdentity, with 0 meaning no identity.
        /// </summary>
        public int LastIdentity
        {
            get
            {
                return this.lastidentity;
            }
            set
            {
                this.lastidentity = value;
            }
        }

        /// <summary>
        /// Set by ExecuteNonQuery and the public LoadDataRows overload before they run, but not by
        /// the schema queries.
        /// </summary>
        public string LastSQL
        {
            get
            {
                return this.lastsql;
            }
            set
            {
                this.lastsql = value;
            }
        }

        /// <summary>
        /// Must be set before LoadDataTablesSchema for views to be included.
        /// </summary>
        public bool LoadViews
        {
            get
            {
                return this.loadviews;
            }
            set
            {
                this.loadviews = value;
            }
        }
    }
}
