// Stand-in for System.Data.OleDb with the Microsoft Jet 4.0 provider, which runs on Windows only.
// It hands the work on to SQLite (Microsoft.Data.Sqlite): the connection string's Data Source
// names a SQLite file that stands in for the .mdb file, and the schema rowsets are answered as
// Jet answers them, computed from the SQLite schema. Only the members that
// AccessDatabaseConnector calls are here.
namespace System.Data.OleDb
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Text.RegularExpressions;
    using Microsoft.Data.Sqlite;

    /// <summary>
    /// The schema rowsets that GetOleDbSchemaTable answers.
    /// </summary>
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Primary_Keys = new Guid("c8b522c5-5cf3-11ce-ade5-00aa0044773d");
    }

    /// <summary>
    /// A Jet connection, opened on the SQLite file that its Data Source names.
    /// </summary>
    public class OleDbConnection
    {
        private const int FlagsBase = 0x4A;
        private const int FlagFixedLength = 0x10;
        private const int FlagNullable = 0x20;

        private static readonly Dictionary<string, int> OleDbTypes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "SMALLINT", 2 }, { "SHORT", 2 }, { "INTEGER", 3 }, { "INT", 3 }, { "LONG", 3 }, { "COUNTER", 3 },
            { "AUTOINCREMENT", 3 }, { "REAL", 4 }, { "SINGLE", 4 }, { "FLOAT", 5 }, { "DOUBLE", 5 },
            { "CURRENCY", 6 }, { "MONEY", 6 }, { "DATETIME", 7 }, { "DATE", 7 }, { "BIT", 11 },
            { "YESNO", 11 }, { "LOGICAL", 11 }, { "BOOLEAN", 11 }, { "TINYINT", 17 }, { "BYTE", 17 },
            { "GUID", 72 }, { "UNIQUEIDENTIFIER", 72 }, { "BINARY", 128 }, { "VARBINARY", 128 },
            { "BLOB", 128 }, { "IMAGE", 128 }, { "LONGBINARY", 128 }, { "DECIMAL", 131 },
            { "NUMERIC", 131 }, { "CHAR", 130 }, { "VARCHAR", 130 }, { "NVARCHAR", 130 },
            { "TEXT", 130 }, { "MEMO", 130 }, { "LONGTEXT", 130 }
        };

        private readonly string connectionString;
        private readonly string dataSource;
        private readonly SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
            DbConnectionStringBuilder keys = new DbConnectionStringBuilder();
            keys.ConnectionString = connectionString;
            // Only Data Source is read here. A Provider keyword or a Jet database password in the
            // string is ignored, whereas the real OleDbConnection hands them to the named OLE DB
            // provider.
            this.dataSource = keys.ContainsKey("Data Source") ? keys["Data Source"].ToString() : string.Empty;
            SqliteConnectionStringBuilder target = new SqliteConnectionStringBuilder();
            target.DataSource = this.dataSource;
            target.Mode = SqliteOpenMode.ReadWrite;
            this.sqlite = new SqliteConnection(target.ConnectionString);
        }

        public string ConnectionString
        {
            get { return this.connectionString; }
        }

        /// <summary>
        /// Empty, as Jet reports it.
        /// </summary>
        public string Database
        {
            get { return string.Empty; }
        }

        public string DataSource
        {
            get { return this.dataSource; }
        }

        public ConnectionState State
        {
            get { return this.sqlite.State; }
        }

        internal SqliteConnection Sqlite
        {
            get { return this.sqlite; }
        }

        public void Open()
        {
            this.sqlite.Open();
        }

        public void Close()
        {
            this.sqlite.Close();
        }

        /// <summary>
        /// The Tables, Columns or Primary_Keys rowset; restrictions are not applied.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            const string userTables = "From sqlite_master m Join pragma_table_info(m.name) p "
                + "Where m.type In ('table', 'view') And m.name Not Like 'sqlite%' ";
            DataTable result = new DataTable(schema.ToString());
            if (schema == OleDbSchemaGuid.Tables)
            {
                // The real Tables rowset also has catalog, schema, GUID, description and date
                // columns; this stub builds only these two.
                AddColumns(result, "TABLE_NAME", typeof(string), "TABLE_TYPE", typeof(string));
                foreach (object[] row in this.Query("Select name, type From sqlite_master Where type In ('table', 'view') Order By name"))
                {
                    string name = (string)row[0];
                    string type = name.StartsWith("sqlite", StringComparison.OrdinalIgnoreCase) ? "SYSTEM TABLE" : ((string)row[1]).ToUpperInvariant();
                    result.Rows.Add(name, type);
                }
            }
            else if (schema == OleDbSchemaGuid.Columns)
            {
                // Jet's Columns rowset has many more columns, such as catalog, schema, default
                // value and numeric precision; this stub builds only these eight.
                AddColumns(result, "TABLE_NAME", typeof(string), "COLUMN_NAME", typeof(string), "ORDINAL_POSITION", typeof(long),
                    "COLUMN_HASDEFAULT", typeof(bool), "IS_NULLABLE", typeof(bool), "DATA_TYPE", typeof(int),
                    "COLUMN_FLAGS", typeof(long), "CHARACTER_MAXIMUM_LENGTH", typeof(long));
                foreach (object[] row in this.Query("Select m.name, p.name, p.cid, p.type, p.\"notnull\", p.dflt_value, p.pk " + userTables + "Order By m.name, p.cid"))
                {
                    string declared = (string)row[3];
                    Match typeName = Regex.Match(declared, @"^\s*(\w+)\s*(?:\(\s*(\d+))?");
                    int dataType;
                    if (!OleDbTypes.TryGetValue(typeName.Groups[1].Value, out dataType))
                    {
                        dataType = 0;
                    }
                    bool nullable = (long)row[4] == 0 && (long)row[6] == 0;
                    long flags = FlagsBase + (dataType == 128 || dataType == 130 ? 0 : FlagFixedLength) + (nullable ? FlagNullable : 0);
                    bool sized = typeName.Groups[2].Success && Regex.IsMatch(typeName.Groups[1].Value, "^(VARCHAR|TEXT)$", RegexOptions.IgnoreCase);
                    result.Rows.Add(row[0], row[1], (long)row[2] + 1, row[5] != DBNull.Value, nullable, dataType, flags,
                        sized ? (object)long.Parse(typeName.Groups[2].Value) : DBNull.Value);
                }
            }
            else if (schema == OleDbSchemaGuid.Primary_Keys)
            {
                // Jet's Primary_Keys rowset also carries catalog, schema, ORDINAL and PK_NAME
                // columns; this stub gives only the table and column names.
                AddColumns(result, "TABLE_NAME", typeof(string), "COLUMN_NAME", typeof(string));
                foreach (object[] row in this.Query("Select m.name, p.name " + userTables + "And p.pk > 0 Order By m.name, p.pk"))
                {
                    result.Rows.Add(row[0], row[1]);
                }
            }
            else
            {
                throw new ArgumentException("The schema rowset is not supported.", "schema");
            }
            return result;
        }

        private static void AddColumns(DataTable table, params object[] namesAndTypes)
        {
            for (int index = 0; index < namesAndTypes.Length; index += 2)
            {
                table.Columns.Add((string)namesAndTypes[index], (Type)namesAndTypes[index + 1]);
            }
        }

        private List<object[]> Query(string sql)
        {
            List<object[]> rows = new List<object[]>();
            using (SqliteCommand command = new SqliteCommand(sql, this.sqlite))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    rows.Add(values);
                }
            }
            return rows;
        }
    }

    /// <summary>
    /// A statement on an OleDbConnection. "Select @@identity" gives the connection's last
    /// inserted id as an Int32, as Jet does.
    /// </summary>
    public class OleDbCommand
    {
        private string commandtext;
        private OleDbConnection connection;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            this.CommandText = commandText;
            this.Connection = connection;
        }

        public string CommandText
        {
            get { return this.commandtext; }
            set { this.commandtext = value; }
        }

        public OleDbConnection Connection
        {
            get { return this.connection; }
            set { this.connection = value; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = this.CreateCommand())
            {
                return command.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            if (Regex.IsMatch(this.CommandText ?? string.Empty, @"^\s*select\s+@@identity\s*;?\s*$", RegexOptions.IgnoreCase))
            {
                using (SqliteCommand command = new SqliteCommand("Select last_insert_rowid()", this.Connection.Sqlite))
                {
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }
            using (SqliteCommand command = this.CreateCommand())
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The reader's schema table is SQLite's, which has IsAutoIncrement.
        /// </summary>
        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand command = this.CreateCommand();
            return new OleDbDataReader(command.ExecuteReader(behavior));
        }

        private SqliteCommand CreateCommand()
        {
            return new SqliteCommand(this.CommandText, this.Connection.Sqlite);
        }
    }

    /// <summary>
    /// The rows of an OleDbCommand.
    /// </summary>
    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        internal SqliteDataReader Reader
        {
            get { return this.reader; }
        }

        public DataTable GetSchemaTable()
        {
            return this.reader.GetSchemaTable();
        }

        public void Close()
        {
            this.reader.Close();
        }

        public void Dispose()
        {
            this.reader.Dispose();
        }
    }

    /// <summary>
    /// Fills a DataSet from an OleDbCommand, opening and closing a closed connection as ADO.NET
    /// adapters do.
    /// </summary>
    public class OleDbDataAdapter
    {
        private readonly OleDbCommand selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            OleDbConnection connection = this.selectCommand.Connection;
            bool opened = connection.State == ConnectionState.Closed;
            if (opened)
            {
                connection.Open();
            }
            try
            {
                DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
                int count = 0;
                using (OleDbDataReader rows = this.selectCommand.ExecuteReader(CommandBehavior.Default))
                {
                    // Columns added here are typed object, and values go into a table by position.
                    // The real adapter instead takes each column's type from the reader and
                    // matches columns that already exist by name.
                    for (int index = table.Columns.Count; index < rows.Reader.FieldCount; index++)
                    {
                        table.Columns.Add(rows.Reader.GetName(index), typeof(object));
                    }
                    while (rows.Reader.Read())
                    {
                        object[] values = new object[rows.Reader.FieldCount];
                        rows.Reader.GetValues(values);
                        table.Rows.Add(values);
                        count++;
                    }
                }
                return count;
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
        }
    }
}
