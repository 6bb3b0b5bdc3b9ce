/*
 * Holds one row of a DataTable as its own DataFieldsCollection, whose FieldValue entries carry
 * that row's values, plus a link back to its table. IsNumericDataType checks a type alone and
 * reads neither.
 */
namespace DataClassBuilder.Net.Dll
{
    /// <summary>
    /// One row of a DataTable: a copy of the table's fields holding this row's values.
    /// </summary>
    public class DataRow
    {
        #region Private Variables
        private DataTable parenttable;
        /// <summary>
        /// Starts empty; the constructor does not take fields from ParentTable, so fields come only
        /// by assignment or by adding to this collection.
        /// </summary>
        private DataFieldsCollection fields = new DataFieldsCollection();
        #endregion

        public DataRow(DataTable parentTable)
        {
            this.ParentTable = parentTable;
        }

        #region Methods
        /// <summary>
        /// True for the types whose values are numbers.
        /// </summary>
        public bool IsNumericDataType(DataManager.DataTypes dataType)
        {
            // Boolean, YesNo, String and DateTime are not numeric here, while Autonumber,
            // Currency, Double, Integer and Percentage are.
            switch (dataType)
            {
                case DataManager.DataTypes.Autonumber:
                case DataManager.DataTypes.Currency:
                case DataManager.DataTypes.Double:
                case DataManager.DataTypes.Integer:
                case DataManager.DataTypes.Percentage:
                    return true;
            }
            return false;
        }
        #endregion

        #region Properties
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

        public DataTable ParentTable
        {
            get
            {
                return this.parenttable;
            }
            set
            {
                this.parenttable = value;
            }
        }
        #endregion
    }
}
