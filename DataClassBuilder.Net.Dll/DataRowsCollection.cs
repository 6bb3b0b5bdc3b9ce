namespace DataClassBuilder.Net.Dll
{
    using System.Collections;

    /// <summary>
    /// The rows of a DataTable.
    /// </summary>
    public class DataRowsCollection : CollectionBase
    {
        public void Add(DataRow row)
        {
            this.List.Add(row);
        }
    }
}
