namespace DataClassBuilder.Net.Dll
{
    /// <summary>
    /// A namespace that the generated class file imports.
    /// </summary>
    public class Reference
    {
        #region Private Variables
        private string referencename;
        #endregion

        #region Properties
        public string ReferenceName
        {
            get
            {
                return this.referencename;
            }
            set
            {
                this.referencename = value;
            }
        }
        #endregion
    }
}
