/*
 * Passes output settings and the class-writing call to one of two language writers, chosen by
 * ClassOutputLanguage. The constructor stores the language and builds that language's writer.
 * Every later property read, write or WriteDataClasses call switches on the stored language and
 * forwards to the matching writer. Languages other than CSharp and VBNet get fallback results:
 * false, a fixed failure message, or no action.
 */
namespace DataClassBuilder.Net.Dll
{
    /// <summary>
    /// Facade that forwards every setting and call to a language-specific writer chosen by
    /// ClassOutputLanguage: CSharpClassWriter for CSharp, VBNetClassWriter for VBNet.
    /// </summary>
    public class ClassWriter
    {
        private DataManager.ClassOutputLanguage classoutputlanguage;
        private CSharpClassWriter csClassWriter;
        private VBNetClassWriter vbClassWriter;
        /// <summary>
        /// The language is stored before the writer is built. Only the chosen language's writer is
        /// built, so the other stays null. businessObjectPass reaches only the C# writer.
        /// </summary>
        public ClassWriter(DataManager.ClassOutputLanguage classLanguage, bool businessObjectPass)
        {
            this.ClassOutputLanguage = classLanguage;
            this.CreateWriter(classLanguage, businessObjectPass);
        }

        /// <summary>
        /// Setting this does not build a writer. Call CreateWriter for the new language as well;
        /// otherwise forwarding reaches a writer that may still be null.
        /// </summary>
        public DataManager.ClassOutputLanguage ClassOutputLanguage
        {
            get
            {
                return this.classoutputlanguage;
            }
            set
            {
                this.classoutputlanguage = value;
            }
        }

        /// <summary>
        /// Reads and writes reach the writer of the language; any other language reads as false and
        /// a write is dropped. Unlike the two properties below, this one does not check for a
        /// missing writer first.
        /// </summary>
        public bool CreateTableFromXml
        {
            get
            {
                switch (this.ClassOutputLanguage)
                {
                    case DataManager.ClassOutputLanguage.CSharp:
                        return this.CSClassWriter.CreateTableFromXml;
                    case DataManager.ClassOutputLanguage.VBNet:
                        return this.VBClassWriter.CreateTableFromXml;

                }
                return false;
            }
            set
            {
                switch (this.ClassOutputLanguage)
                {
                    case DataManager.ClassOutputLanguage.CSharp:
                        this.CSClassWriter.CreateTableFromXml = value;
                        break;
                    case DataManager.ClassOutputLanguage.VBNet:
                        this.VBClassWriter.CreateTableFromXml = value;
                        break;

                }
            }
        }

        /// <summary>
        /// Reads false and drops writes when neither writer has been built; otherwise it forwards
        /// to the writer of the stored language.
        /// </summary>
        public bool CreateTableFromDatabase
        {
            get
            {
                bool results = false;
                if (this.CSClassWriter != null || this.VBClassWriter != null)
                {
                    switch (this.ClassOutputLanguage)
                    {
                        case DataManager.ClassOutputLanguage.CSharp:
                            results = this.CSClassWriter.CreateTableFromDatabase;
                            break;
                        case DataManager.ClassOutputLanguage.VBNet:
                            results = this.VBClassWriter.CreateTableFromDatabase;
                            break;

                    }
                }
                return results;
            }
            set
            {
                if (this.CSClassWriter != null || this.VBClassWriter != null)
                {
                    switch (this.ClassOutputLanguage)
                    {
                        case DataManager.ClassOutputLanguage.CSharp:
                            this.CSClassWriter.CreateTableFromDatabase = value;
                            break;
                        case DataManager.ClassOutputLanguage.VBNet:
                            this.VBClassWriter.CreateTableFromDatabase = value;
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Internal, so code in the same assembly can replace the C# writer directly; forwarding
        /// then reaches the replacement.
        /// </summary>
        internal CSharpClassWriter CSClassWriter
        {
            get
            {
                return this.csClassWriter;
            }
            set
            {
                this.csClassWriter = value;
            }
        }

        /// <summary>
        /// Internal like CSClassWriter, so the VB writer can be replaced from within the assembly,
        /// and forwarding for VBNet then reaches the replacement.
        /// </summary>
        internal VBNetClassWriter VBClassWriter
        {
            get
            {
                return this.vbClassWriter;
            }
            set
            {
                this.vbClassWriter = value;
            }
        }

        /// <summary>
        /// For CSharp and VBNet the message comes from the writer; any other language gets the
        /// fixed text saying the language has not been set.
        /// </summary>
        public string FailedReason
        {
            get
            {
                switch (this.ClassOutputLanguage)
                {
                    case DataManager.ClassOutputLanguage.CSharp:
                        return this.CSClassWriter.FailedReason;
                    case DataManager.ClassOutputLanguage.VBNet:
                        return this.VBClassWriter.FailedReason;

                }
                return "Class Output Language Has Not Been Set.";
            }
        }

        /// <summary>
        /// Uses the same forwarding and fallback as CreateTableFromDatabase, for the
        /// HardCodeCreateTable setting.
        /// </summary>
        public bool HardCodeCreateTable
        {
            get
            {
                bool results = false;
                if (this.CSClassWriter != null || this.VBClassWriter != null)
                {
                    switch (this.ClassOutputLanguage)
                    {
                        case DataManager.ClassOutputLanguage.CSharp:
                            results = this.CSClassWriter.HardCodeCreateTable;
                            break;
                        case DataManager.ClassOutputLanguage.VBNet:
                            results = this.VBClassWriter.HardCodeCreateTable;
                            break;

                    }
                }
                return results;
            }
            set
            {
                if (this.CSClassWriter != null || this.VBClassWriter != null)
                {
                    switch (this.ClassOutputLanguage)
                    {
                        case DataManager.ClassOutputLanguage.CSharp:
                            this.CSClassWriter.HardCodeCreateTable = value;
                            break;
                        case DataManager.ClassOutputLanguage.VBNet:
                            this.VBClassWriter.HardCodeCreateTable = value;
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Replaces any existing writer with a new one. Languages other than CSharp and VBNet leave
        /// the current writer in place, which may be null.
        /// </summary>
        public void CreateWriter(DataManager.ClassOutputLanguage ClassLanguage, bool businessObjectPass)
        {
            // Does not change ClassOutputLanguage. A writer built for a language other than the
            // stored one is not reached by forwarding until the language is changed to match.
            switch (ClassLanguage)
            {
                case DataManager.ClassOutputLanguage.CSharp:
                    this.CSClassWriter = new CSharpClassWriter(businessObjectPass);
                    break;
                case DataManager.ClassOutputLanguage.VBNet:
                    // The VB writer takes no businessObjectPass argument, so that flag has no
                    // effect for VBNet.
                    this.VBClassWriter = new VBNetClassWriter();
                    break;
            }
        }

        /// <summary>
        /// Returns the writer's own result, while a language other than CSharp or VBNet returns
        /// false without writing anything. Settings such as CreateTableFromXml and
        /// HardCodeCreateTable go to the same writer and must be set before this call.
        /// </summary>
        public bool WriteDataClasses(DataManager dataManager)
        {
            switch (this.ClassOutputLanguage)
            {
                case DataManager.ClassOutputLanguage.CSharp:
                    return this.CSClassWriter.WriteDataClasses(dataManager);
                case DataManager.ClassOutputLanguage.VBNet:
                    return this.VBClassWriter.WriteDataClasses(dataManager);

            }
            return false;
        }
    }
}
