namespace DataClassBuilder.Net.Dll
{
    using System.Collections;

    /// <summary>
    /// The fields of a DataTable or DataRow.
    /// </summary>
    public class DataFieldsCollection : CollectionBase
    {
        /// <summary>
        /// Adds the field and sets its Index to its position here.
        /// </summary>
        public void Add(DataField field)
        {
            field.Index = this.List.Add(field);
        }

        /// <summary>
        /// New fields with the same definitions, order and Index; each field's value and loading
        /// state come along only when asked for.
        /// </summary>
        public DataFieldsCollection Clone(bool copyFieldValues, bool copyLoadingState)
        {
            DataFieldsCollection clone = new DataFieldsCollection();
            foreach (DataField field in this.List)
            {
                DataField copy = new DataField();
                copy.FieldName = field.FieldName;
                copy.DataType = field.DataType;
                copy.HasDefault = field.HasDefault;
                copy.IsNullable = field.IsNullable;
                copy.FieldOrdinal = field.FieldOrdinal;
                copy.AccessMode = field.AccessMode;
                copy.Size = field.Size;
                copy.PrimaryKey = field.PrimaryKey;
                copy.Caption = field.Caption;
                copy.DecimalPlaces = field.DecimalPlaces;
                copy.DefaultValue = field.DefaultValue;
                copy.Required = field.Required;
                copy.Exclude = field.Exclude;
                copy.Scope = field.Scope;
                if (copyFieldValues)
                {
                    copy.FieldValue = field.FieldValue;
                }
                if (copyLoadingState)
                {
                    copy.Loading = field.Loading;
                }
                clone.Add(copy);
            }
            return clone;
        }

        /// <summary>
        /// The position of the field with this name in any letter case, or -1.
        /// </summary>
        public int GetIndex(string name)
        {
            for (int index = 0; index < this.Count; index++)
            {
                if (string.Equals(this[index].FieldName, name, System.StringComparison.OrdinalIgnoreCase))
                {
                    return index;
                }
            }
            return -1;
        }

        public DataField this[int index]
        {
            get
            {
                return (DataField)this.List[index];
            }
        }
    }
}
