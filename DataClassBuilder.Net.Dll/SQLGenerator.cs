namespace DataClassBuilder.Net.Dll
{
    using System.Collections.Generic;

    /// <summary>
    /// Writes the SQL that loads a table's rows.
    /// </summary>
    public class SQLGenerator
    {
        /// <summary>
        /// Selects every column of the table in table order (by FieldOrdinal), so that row values
        /// can be read by ordinal. Names go in brackets, a closing ']' doubled.
        /// </summary>
        public string CreateSelectAllSQL(DataTable table)
        {
            List<DataField> fields = new List<DataField>();
            foreach (DataField field in table.Fields)
            {
                fields.Add(field);
            }
            fields.Sort((left, right) => left.FieldOrdinal.CompareTo(right.FieldOrdinal));
            List<string> columns = fields.ConvertAll(field => this.Bracket(field.FieldName));
            return "Select " + string.Join(", ", columns) + " From " + this.Bracket(table.Name);
        }

        private string Bracket(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
    }
}
