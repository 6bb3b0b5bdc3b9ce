namespace DataClassBuilder.Net.Dll
{
    using System.Collections;

    /// <summary>
    /// The references of a DataManager.
    /// </summary>
    public class ReferencesSet : CollectionBase
    {
        public void Add(Reference reference)
        {
            this.List.Add(reference);
        }
    }
}
