namespace DataClassBuilder.Net.Dll
{
    using System.IO;

    /// <summary>
    /// Holds the databases whose tables become data classes, and the settings that the class
    /// writers and readers share: the output file, its folder, namespace and references.
    /// </summary>
    public class DataManager
    {
        #region Enumerations
        public enum ClassOutputLanguage
        {
            CSharp,
            VBNet
        }

        /// <summary>
        /// NotSet comes first, so a ClassReader starts outside every custom region.
        /// </summary>
        public enum ClassReadingMode
        {
            NotSet,
            PrivateVariablesMode,
            ConstructorsMode,
            MethodsMode,
            PropertiesMode
        }

        public enum DataTypes
        {
            Autonumber,
            Binary,
            Boolean,
            Currency,
            Custom,
            DataTable,
            DateTime,
            DBNull,
            Double,
            Guid,
            Integer,
            NotSupported,
            Percentage,
            String,
            Unknown,
            YesNo
        }

        public enum DatabaseTypes
        {
            Access
        }

        public enum AccessMode
        {
            ReadOnly,
            ReadWrite,
            WriteOnly
        }

        /// <summary>
        /// Public comes first, so a member whose scope nobody set is public.
        /// </summary>
        public enum Scope
        {
            Public,
            Private,
            Protected,
            Internal
        }
        #endregion

        #region Private Variables
        private bool exclude;
        private string classfilename;
        private string projectfolder;
        private string namespacename;
        private ReferencesSet references = new ReferencesSet();
        private DBCollection databases = new DBCollection();
        #endregion

        #region Methods
        /// <summary>
        /// True for the types that the class writers turn into a type of the output language.
        /// </summary>
        public static bool IsSupported(DataTypes dataType)
        {
            switch (dataType)
            {
                case DataTypes.Autonumber:
                case DataTypes.Boolean:
                case DataTypes.Currency:
                case DataTypes.DataTable:
                case DataTypes.DateTime:
                case DataTypes.Double:
                case DataTypes.Integer:
                case DataTypes.Percentage:
                case DataTypes.String:
                case DataTypes.YesNo:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Joins the ProjectFolder and a file name.
        /// </summary>
        public string ReturnFullPath(string fileName)
        {
            return Path.Combine(this.ProjectFolder ?? string.Empty, fileName);
        }

        /// <summary>
        /// True when the folder exists.
        /// </summary>
        public bool ValidPath(string folder)
        {
            return !string.IsNullOrEmpty(folder) && Directory.Exists(folder);
        }
        #endregion

        #region Properties
        public string ClassFileName
        {
            get
            {
                return this.classfilename;
            }
            set
            {
                this.classfilename = value;
            }
        }

        public DBCollection Databases
        {
            get
            {
                return this.databases;
            }
            set
            {
                this.databases = value;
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

        public string NamespaceName
        {
            get
            {
                return this.namespacename;
            }
            set
            {
                this.namespacename = value;
            }
        }

        public string ProjectFolder
        {
            get
            {
                return this.projectfolder;
            }
            set
            {
                this.projectfolder = value;
            }
        }

        public ReferencesSet References
        {
            get
            {
                return this.references;
            }
            set
            {
                this.references = value;
            }
        }
        #endregion
    }
}
