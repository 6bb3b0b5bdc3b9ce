namespace DataClassBuilder.Net.Dll
{
    using System.Collections;

    /// <summary>
    /// The tables of a Database.
    /// </summary>
    public class DataTablesCollection : CollectionBase
    {
        public void Add(DataTable table)
        {
            this.List.Add(table);
        }

        /// <summary>
        /// The position of the table with this name in any letter case, or -1.
        /// </summary>
        public int GetIndex(string name)
        {
            for (int index = 0; index < this.Count; index++)
            {
                if (string.Equals(this[index].Name, name, System.StringComparison.OrdinalIgnoreCase))
                {
                    return index;
                }
            }
            return -1;
        }

        public DataTable this[int index]
        {
            get
            {
                return (DataTable)this.List[index];
            }
        }
    }
}
