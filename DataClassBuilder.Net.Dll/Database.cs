/*
 * Describes one database and owns its DataTablesCollection of tables. Apart from
 * DeriveNameFromPath, every member only stores a value; the constructor ignores its DataManager
 * argument, so the caller must add the database to DataManager.Databases.
 */
namespace DataClassBuilder.Net.Dll
{
    /// <summary>
    /// One database of a DataManager: where it is, how to connect to it, and its tables.
    /// </summary>
    public class Database
    {
        #region Private Variables
        private string connectionstring;
        /// <summary>
        /// Starts as Access, the first and only DatabaseTypes member.
        /// </summary>
        private DataManager.DatabaseTypes databasetype;
        private bool exclude;
        private string name;
        private string path;
        private bool serializable;
        /// <summary>
        /// Starts empty; it becomes null only if Tables is set to null.
        /// </summary>
        private DataTablesCollection tables = new DataTablesCollection();
        #endregion

        /// <summary>
        /// Takes the DataManager that the database is loaded for.
        /// </summary>
        public Database(DataManager dataManager)
        {
        }

        #region Methods
        /// <summary>
        /// The file's name without its folder and extension.
        /// </summary>
        public string DeriveNameFromPath(string filePath)
        {
            // Example: "db/Sales.mdb" gives "Sales". It only returns the name and does not set
            // Name; null input returns null.
            return System.IO.Path.GetFileNameWithoutExtension(filePath);
        }
        #endregion

        #region Properties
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

        public DataManager.DatabaseTypes DatabaseType
        {
            get
            {
                return this.databasetype;
            }
            set
            {
                this.databasetype = value;
            }
        }

        public bool Exclude
        {
            get
            {
                return this.exclude;
            }
            set
            {
                this.exclude = value;
            }
        }

        /// <summary>
        /// Not filled in from Path; a caller sets it, for example from DeriveNameFromPath.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }

        public bool Serializable
        {
            get
            {
                return this.serializable;
            }
            set
            {
                this.serializable = value;
            }
        }

        public DataTablesCollection Tables
        {
            get
            {
                return this.tables;
            }
            set
            {
                this.tables = value;
            }
        }
        #endregion
    }
}
