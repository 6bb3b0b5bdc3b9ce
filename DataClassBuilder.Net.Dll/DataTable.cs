/*
 * Models one table: its column definitions in Fields, its loaded rows in Rows, and the name of its
 * generated class. ClassName and PrimaryKey are worked out on every read instead of being stored,
 * and HasPrimaryKey builds on PrimaryKey. Each table owns its own SQLGenerator, which builds a
 * select statement from Name and Fields.
 */
namespace DataClassBuilder.Net.Dll
{
    /// <summary>
    /// A table or view of a Database: its fields, its rows, and how its class is named.
    /// </summary>
    public class DataTable
    {
        #region Private Variables
        private string name;
        private string classname;
        private DataFieldsCollection fields = new DataFieldsCollection();
        private DataRowsCollection rows = new DataRowsCollection();
        private bool createcollectionclass;
        /// <summary>
        /// Set from the constructor and may be null; the table keeps it but never uses it itself.
        /// </summary>
        private Database parentdatabase;
        private string connectionstring;
        private string xmlfilename;
        private SQLGenerator sqlgenerator = new SQLGenerator();
        #endregion

        public DataTable(Database parentDatabase)
        {
            // Only stored; the table is not added to the database's Tables here, so the caller
            // must do that.
            this.ParentDatabase = parentDatabase;
        }

        #region Properties
        /// <summary>
        /// The table's Name without spaces, unless a class name was set.
        /// </summary>
        public string ClassName
        {
            get
            {
                // Example: Name "Order Details" with no class name set gives "OrderDetails". Only
                // spaces are removed, so other characters stay. Setting ClassName back to null
                // restores the derived name, and a null Name with no class name gives null.
                if (this.classname == null && this.Name != null)
                {
                    return this.Name.Replace(" ", "");
                }
                return this.classname;
            }
            set
            {
                this.classname = value;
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

        public bool CreateCollectionClass
        {
            get
            {
                return this.createcollectionclass;
            }
            set
            {
                this.createcollectionclass = value;
            }
        }

        public DataFieldsCollection Fields
        {
            get
            {
                return this.fields;
            }
            set
            {
                this.fields = value;
            }
        }

        public bool HasPrimaryKey
        {
            get
            {
                // Scans Fields through PrimaryKey on every call.
                return this.PrimaryKey != null;
            }
        }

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

        public Database ParentDatabase
        {
            get
            {
                return this.parentdatabase;
            }
            set
            {
                this.parentdatabase = value;
            }
        }

        /// <summary>
        /// The first field marked PrimaryKey, or null when there is none.
        /// </summary>
        public DataField PrimaryKey
        {
            get
            {
                // Walks Fields in collection order on each read; with a key of several fields only
                // the first marked one is returned.
                foreach (DataField keyField in this.Fields)
                {
                    if (keyField.PrimaryKey)
                    {
                        return keyField;
                    }
                }
                return null;
            }
        }

        public DataRowsCollection Rows
        {
            get
            {
                return this.rows;
            }
            set
            {
                this.rows = value;
            }
        }

        public SQLGenerator SQLGenerator
        {
            get
            {
                return this.sqlgenerator;
            }
            set
            {
                this.sqlgenerator = value;
            }
        }

        public string XmlFileName
        {
            get
            {
                return this.xmlfilename;
            }
            set
            {
                this.xmlfilename = value;
            }
        }
        #endregion
    }
}
