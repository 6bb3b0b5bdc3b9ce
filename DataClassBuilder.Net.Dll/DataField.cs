/*
 * Describes one column of a table and, once copied into a DataRow, holds that column's value as
 * text. Apart from ConvertDataType, which turns the provider's numeric type and column flags into
 * a DataManager.DataTypes value, the members only store values, which DataFieldsCollection.Clone
 * copies one by one. Index belongs to whichever collection last added the field, while
 * FieldOrdinal is the column's place in the table.
 */
namespace DataClassBuilder.Net.Dll
{
    /// <summary>
    /// One column of a DataTable, or in a DataRow that column's value.
    /// </summary>
    public class DataField
    {
        #region Private Variables
        /// <summary>
        /// DataFieldsCollection.GetIndex matches this name ignoring letter case, so two fields
        /// differing only in case find the first one.
        /// </summary>
        private string fieldname;
        /// <summary>
        /// A new field reads as Autonumber, the first DataTypes member, until something assigns a
        /// type.
        /// </summary>
        private DataManager.DataTypes datatype;
        private bool hasdefault;
        private bool isnullable;
        /// <summary>
        /// SQLGenerator.CreateSelectAllSQL sorts columns by this value, so values read by ordinal
        /// line up with fields only if it matches the table's real column order.
        /// </summary>
        private int fieldordinal;
        /// <summary>
        /// Starts as ReadOnly, the first AccessMode member.
        /// </summary>
        private DataManager.AccessMode accessmode;
        private int size;
        private bool primarykey;
        /// <summary>
        /// DataFieldsCollection.Add overwrites this with the field's position in that collection,
        /// so any value set earlier is lost on Add.
        /// </summary>
        private int index;
        /// <summary>
        /// Clone copies this only when copyLoadingState is true; otherwise the copy starts as
        /// false.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Held as a string whatever the DataType; Clone leaves it null unless copyFieldValues is
        /// true.
        /// </summary>
        private string fieldvalue;
        private string caption;
        private int decimalplaces;
        private string defaultvalue;
        private bool required;
        private bool exclude;
        private DataManager.Scope scope;
        #endregion

        #region Methods
        /// <summary>
        /// Maps the OLE DB type number that the Jet provider reports to a DataType. Jet reports a
        /// Long Integer column with flags 90 both for autonumbers and for required columns, so
        /// Autonumber here still needs checking (AccessDatabaseConnector.VerifyFieldIsAutoNumber).
        /// </summary>
        public DataManager.DataTypes ConvertDataType(int dataType, int columnFlags)
        {
            // Only type 3 looks at columnFlags: type 3 with flags 90 gives Autonumber, type 3 with
            // flags 88 gives Integer, and type 2 gives Integer whatever its flags.
            switch (dataType)
            {
                case 3:
                    if (columnFlags == 90)
                    {
                        return DataManager.DataTypes.Autonumber;
                    }
                    return DataManager.DataTypes.Integer;
                // Types 2 and 17 map to Integer as well, so Integer here covers several provider
                // types.
                case 2:
                case 17:
                    return DataManager.DataTypes.Integer;
                // Types 4, 5 and 131 all become Double.
                case 4:
                case 5:
                case 131:
                    return DataManager.DataTypes.Double;
                case 6:
                    return DataManager.DataTypes.Currency;
                case 7:
                    return DataManager.DataTypes.DateTime;
                case 11:
                    return DataManager.DataTypes.YesNo;
                // Guid and Binary are recognized, but neither is among the types
                // DataManager.IsSupported accepts.
                case 72:
                    return DataManager.DataTypes.Guid;
                case 128:
                    return DataManager.DataTypes.Binary;
                case 129:
                case 130:
                    return DataManager.DataTypes.String;
            }
            // Any type number not listed, whatever its flags, falls through to NotSupported.
            return DataManager.DataTypes.NotSupported;
        }
        #endregion

        #region Properties
        public DataManager.AccessMode AccessMode
        {
            get
            {
                return this.accessmode;
            }
            set
            {
                this.accessmode = value;
            }
        }

        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                this.caption = value;
            }
        }

        public DataManager.DataTypes DataType
        {
            get
            {
                return this.datatype;
            }
            set
            {
                this.datatype = value;
            }
        }

        public int DecimalPlaces
        {
            get
            {
                return this.decimalplaces;
            }
            set
            {
                this.decimalplaces = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return this.defaultvalue;
            }
            set
            {
                this.defaultvalue = value;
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

        public string FieldName
        {
            get
            {
                return this.fieldname;
            }
            set
            {
                this.fieldname = value;
            }
        }

        public int FieldOrdinal
        {
            get
            {
                return this.fieldordinal;
            }
            set
            {
                this.fieldordinal = value;
            }
        }

        public string FieldValue
        {
            get
            {
                return this.fieldvalue;
            }
            set
            {
                this.fieldvalue = value;
            }
        }

        public bool HasDefault
        {
            get
            {
                return this.hasdefault;
            }
            set
            {
                this.hasdefault = value;
            }
        }

        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                // DataFieldsCollection.Add assigns this, so values set by hand last only until the
                // field is added.
                this.index = value;
            }
        }

        public bool IsNullable
        {
            get
            {
                return this.isnullable;
            }
            set
            {
                this.isnullable = value;
            }
        }

        public bool Loading
        {
            get
            {
                return this.loading;
            }
            set
            {
                this.loading = value;
            }
        }

        public bool PrimaryKey
        {
            get
            {
                return this.primarykey;
            }
            set
            {
                this.primarykey = value;
            }
        }

        public bool Required
        {
            get
            {
                return this.required;
            }
            set
            {
                this.required = value;
            }
        }

        public DataManager.Scope Scope
        {
            get
            {
                return this.scope;
            }
            set
            {
                this.scope = value;
            }
        }

        public int Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }
        #endregion
    }
}
