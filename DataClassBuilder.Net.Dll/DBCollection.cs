namespace DataClassBuilder.Net.Dll
{
    using System.Collections;

    /// <summary>
    /// The databases of a DataManager.
    /// </summary>
    public class DBCollection : CollectionBase
    {
        public void Add(Database database)
        {
            this.List.Add(database);
        }
    }
}
