using System;
using System.Text;
using System.IO;
using System.Collections;

namespace DataClassBuilder.Net.Dll
{
	/// <summary>
	/// Summary description for VBNetClassWriter.
	/// </summary>
	internal class VBNetClassWriter
	{
		//Private variables
		private int indent = 0;
        private bool hardcodecreatetable = false;
        private bool createtablefromxml = false;
        private bool createtablefromdatabase = false;
		private StreamWriter writer;
		private string failedreason;
		private ClassReadersCollection customcode = null;

        public VBNetClassWriter()
        {
        }

		public VBNetClassWriter(ClassReadersCollection customCode)
		{
			this.CustomCode = customCode;
		}

		/// <summary>
		/// Gets or sets the Writer for this object
		/// </summary>
		public StreamWriter Writer
		{
			get { return this.writer; }
			set { this.writer = value; }
		}

		/// <summary>
		/// Gets or sets the Indent for this object
		/// </summary>
		public int Indent
		{
			get { return this.indent; }
			set { this.indent = value; }
		}

		/// <summary>
		/// Gets or sets the FailedReason for this object
		/// </summary>
		public string FailedReason
		{
			get { return this.failedreason; }
			set { this.failedreason = value; }
		}

		/// <summary>
		/// Gets or sets the HardCodeCreateTable for this object
		/// </summary>
		public bool HardCodeCreateTable
		{
			get { return this.hardcodecreatetable; }
			set { this.hardcodecreatetable = value; }
		}

		/// <summary>
		/// Gets or sets the CustomCode for this object
		/// </summary>
		public ClassReadersCollection CustomCode
		{
			get { return this.customcode; }
			set { this.customcode = value; }
		}

		/// <summary>
		/// Gets or sets the CreateTableFromXml value.
		/// </summary>
		public bool CreateTableFromXml
		{
			get { return this.createtablefromxml; }
			set { this.createtablefromxml = value; }
		}

		/// <summary>
		/// Gets or sets the CreateTableFromDatabase value.
		/// </summary>
		public bool CreateTableFromDatabase
		{
			get { return this.createtablefromdatabase; }
			set { this.createtablefromdatabase = value; }
		}

		/// <summary>
		/// Returns a system abbreviation for each DataType
		/// </summary>
		/// <param name="DataType">DataType ("Autonumber","Boolean",etc.)</param>
		/// <returns>DataType Abbreviation ("aut","bool",etc.)</returns>
		public string AbbreviateDataType(DataManager.DataTypes DataType)
		{
			// Several types share a prefix: Currency, Double and Percentage all give "dbl", and
			// Boolean and YesNo give "bool". The prefix alone does not identify the source type.
			switch (DataType)
			{
				case DataManager.DataTypes.Autonumber:
					return "int";
				case DataManager.DataTypes.Boolean:
					return "bool";
				case DataManager.DataTypes.Currency:
					return "dbl";
				case DataManager.DataTypes.DataTable:
                    return "dt";
				case DataManager.DataTypes.DateTime:
					return "date";
				case DataManager.DataTypes.Double:
					return "dbl";
				case DataManager.DataTypes.Integer:
					return "int";
				case DataManager.DataTypes.Percentage:
                    return "dbl";
				case DataManager.DataTypes.String:
					return "str";
				case DataManager.DataTypes.YesNo:
					return "bool";
                case DataManager.DataTypes.Custom:
                    return "obj";
                // Types with no mapping give "void", in step with ConvertDataType's "Not
                // Supported".
                case DataManager.DataTypes.NotSupported:
                case DataManager.DataTypes.Unknown:
                case DataManager.DataTypes.DBNull:
                case DataManager.DataTypes.Binary:
                case DataManager.DataTypes.Guid:
                    return "void"; //Not Supported
				default:
					return "void"; //Not Supported
			}
		}

		/// <summary>
		/// Writes text for a "BeginClassRegion" as a whole.
		/// </summary>
		/// <param name="ClassName">Name of the class</param>
		private void BeginClassRegion(string ClassName)
		{
			//Build "BeginClassRegion"
			StringBuilder builder=new StringBuilder("#Region ");
			// Character 34 is the double quote, so the output reads #Region "class Customer".
			builder.Append((char)34);
			builder.Append("class ");
			builder.Append(ClassName);
			builder.Append((char)34);
			//Write Line
			this.WriteLine(builder.ToString());
		}

		/// <summary>
		/// Writes text for a "BeginRegion" as a whole.
		/// </summary>
		/// <param name="RegionText">Text of the region</param>
		private void BeginRegion(string RegionText)
		{
			//Build "BeginRegion"
			StringBuilder builder=new StringBuilder("#Region ");
			builder.Append((char)34);
			builder.Append(RegionText);
			builder.Append((char)34);
			//Write Line
			this.WriteLine(builder.ToString());
		}

        /// <summary>
        /// This will create a Case statement to be used in Select Case.
        /// </summary>
        /// <param name="CaseText">Text to be placed in the Case</param>
        /// <returns>String</returns>
        public string CaseString(string CaseText)
        {
            StringBuilder builder = new StringBuilder("Case ");
            builder.Append((char)34);
            builder.Append(CaseText);
            builder.Append((char)34);
            return builder.ToString();
        }

		/// <summary>
		/// This method will create a statement that clones a field.
		/// </summary>
		/// <param name="Field">DataField that will be cloned</param>
		/// <param name="NewObjectName">Name of the object being created</param>
		/// <returns>String containing code to Clone field</returns>
		public string CloneField(DataField Field, string NewObjectName)
		{
			//Create a StringBuilder
			StringBuilder builder=new StringBuilder(NewObjectName);
			builder.Append(".");
			// AbbreviateDataType already returns lowercase, so ToLower leaves the prefix
			// unchanged. The result is, e.g., NewCustomer.strname = Me.Name.
			builder.Append(this.AbbreviateDataType(Field.DataType).ToLower());
			builder.Append(Field.FieldName.ToLower());
			builder.Append(" = Me.");
			builder.Append(Field.FieldName);
			//Cast to string and return
			return builder.ToString();
		}

		/// <summary>
		/// Close File
		/// </summary>
		public void CloseFile()
		{
			this.Writer.Close();
		}

		/// <summary>
		/// This method will create a name for a collection class based on a class name.
		/// </summary>
		/// <param name="ClassName">Name of class</param>
		/// <returns>Name of collection class</returns>
		public string CollectionClassName(string ClassName)
		{
			StringBuilder builder=new StringBuilder(ClassName);
			// Collection names are the class name plus "Collection", e.g. CustomerCollection.
			// WriteCollectionConstructors, WriteCollectionMethods and WriteCollectionProperties
			// rebuild it this way to look up custom code.
			builder.Append("Collection");
			return builder.ToString();
		}

		/// <summary>
		/// This method will convert a DataType to a DataType that can be used in VB.NET source code.
		/// </summary>
		/// <param name="DataType">"Autonumber","Boolean",etc.</param>
		/// <returns>"Integer","Boolean",etc.</returns>
        public string ConvertDataType(DataManager.DataTypes DataType)
        {
            switch (DataType)
            {
                case DataManager.DataTypes.Integer:
                    return "Integer";
                case DataManager.DataTypes.Autonumber:
                    return "Integer";
                case DataManager.DataTypes.Percentage:
                    return "Double";
                case DataManager.DataTypes.Double:
                    return "Double";
                case DataManager.DataTypes.Currency:
                    return "Double";
                // Dates are held as text in the generated classes. ParseFieldValue copies the raw
                // field value for them with no parsing.
                case DataManager.DataTypes.DateTime:
                    return "String";
                case DataManager.DataTypes.String:
                    return "String";
                case DataManager.DataTypes.DataTable:
                    return "DataClassBuilder.Net.Dll.DataTable";
                case DataManager.DataTypes.Boolean:
                    return "Boolean";
                case DataManager.DataTypes.YesNo:
                    return "Boolean";
                case DataManager.DataTypes.NotSupported:
                case DataManager.DataTypes.Unknown:
                case DataManager.DataTypes.DBNull:
                case DataManager.DataTypes.Binary:
                case DataManager.DataTypes.Guid:
                    return "Not Supported"; //Not Supported
                default:
                    return "Not Supported"; //Not Supported
            }
        }

		/// <summary>
		/// Creates statement that Dims a name.
		/// </summary>
		/// <param name="ClassName">Name of the class</param>
		/// <param name="ObjectName">Name of the Object</param>
		/// <returns>String</returns>
		public string CreateDimLine(string ClassName, string ObjectName)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("Dim ");
			builder.Append(ObjectName);
			builder.Append(" As ");
			builder.Append(ClassName);
			//Cast to string and return
			return builder.ToString();
		}

		/// <summary>
		/// Create VBNetClass File
		/// </summary>
		/// <param name="FilePath">Path</param>
		public void CreateFile(string FilePath)
		{
			//If Exists Then Delete
			if(File.Exists(FilePath) == true)
			{
				File.Delete(FilePath);
			}
			//Create
			this.Writer = File.CreateText(FilePath);
		}

		/// <summary>
		/// Creates a string to use in a "for each" loop
		/// </summary>
		/// <param name="Table">DataTable</param>
		/// <returns>String with code to be used in loop</returns>
		public string CreateForEach(DataTable Table)
		{
			// Loop variable is the class name plus "Object", e.g. CustomerObject. GetCompareLine,
			// SaveObject and the Dim lines use the same name, so they must agree.
			string objectname = this.NewObjectName(Table.ClassName,false,"Object",true);
			//CreateLine
			StringBuilder builder=new StringBuilder("For Each ");
			builder.Append(objectname);
			builder.Append(" in Me");
			//Return
			return builder.ToString();
		}

		internal string CreateGetText(DataField Field)
		{
			StringBuilder builder=new StringBuilder("Return ");
			builder.Append(this.AbbreviateDataType(Field.DataType));
			builder.Append(Field.FieldName.ToLower());
			return builder.ToString();
		}

		internal string CreateSetText(DataField Field)
		{
			StringBuilder builder=new StringBuilder(this.AbbreviateDataType(Field.DataType));
			builder.Append(Field.FieldName.ToLower());
			builder.Append(" = value");
			return builder.ToString();
		}

		/// <summary>
		/// Creates first lines of Database Constructor
		/// </summary>
		/// <returns>String</returns>
		private string DatabaseConstructor()
		{
			// The database constructor's signature only. WriteDatabaseConstructor closes it
			// straight away with End Sub.
			return "Public Sub New(ByVal DB As DataClassBuilder.Net.Dll.Database, ByVal TableName As String)";
		}

		/// <summary>
		/// Creates first lines of Default Constructor
		/// </summary>
		/// <returns>String</returns>
		private string DefaultConstructor(string ClassName)
		{
			return "Public Sub New()";
		}

		/// <summary>
		/// Writes text equal to "#End Region".
		/// </summary>
		private void EndRegion()
		{
			this.WriteLine("#End Region");
		}

		/// <summary>
		/// Creates a string to be used in an "if" statement that compares the "_current" object with the "_current2" object.
		/// </summary>
		/// <param name="Table">DataTable</param>
		/// <param name="PrimaryKeyName">Name of primary key</param>
		/// <returns>String with code to be used in the if statement.</returns>
		public string GetCompareLine(DataTable Table, string PrimaryKeyName)
		{
			//Get Object Name
			string objectname = this.NewObjectName(Table.ClassName,false,"Object",true);
			//Create Line
			StringBuilder builder=new StringBuilder("If ");
			builder.Append(objectname);
			builder.Append(".");
			builder.Append(PrimaryKeyName);
			builder.Append(" = ");
			builder.Append(PrimaryKeyName);
			builder.Append(" Then");
			//Return
			return builder.ToString();
		}

		/// <summary>
		/// Creates a string to be used in an "if" statement that compares a the same "NewObjectName" to see if it has changed.
		/// </summary>
		/// <param name="NewObjectName">Name of the new object</param>
		/// <returns>if statement to be used in if logic</returns>
		public string GetCompareLine2(string NewObjectName)
		{
			//Create Line
			StringBuilder builder=new StringBuilder("If ");
			builder.Append(NewObjectName);
			builder.Append(".Changes = True Then");
			//Return
			return builder.ToString();
		}

		/// <summary>
		/// This will create the declaration text of the GetIndex function.
		/// </summary>
		/// <param name="DataType">DataType of the primary key</param>
		/// <param name="PrimaryKeyFieldName">Name of the primary key field</param>
		/// <returns>
		/// " Function GetIndex(BlueDot As Integer) As Integer"
		/// </returns>
		public string GetIndexDeclaration(string DataType, string PrimaryKeyFieldName)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("Public Function GetIndex(");
			builder.Append(PrimaryKeyFieldName);
			builder.Append(" As ");
			builder.Append(DataType);
			builder.Append(") As Integer");

			//Cast to string and return
			return builder.ToString();
		}

		/// <summary>
		/// Returns the Region Name for GetIndex
		/// </summary>
		/// <param name="DataType">DataType of the primary key</param>
		/// <param name="PrimaryKeyFieldName">Name of the primary key field</param>
		/// <returns>"GetIndex(DataType PrimaryKeyFieldName)"</returns>
		public string GetIndexRegion(string DataType, string PrimaryKeyFieldName)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("GetIndex(");
			builder.Append(DataType);
			builder.Append(" ");
			builder.Append(PrimaryKeyFieldName);
			builder.Append(")");

			//Cast to string and return
			return builder.ToString();
		}

		internal string GetReferenceLine(Reference Ref)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("Imports ");
			builder.Append(Ref.ReferenceName);

			//Cast to string and return
			return builder.ToString();
		}

        /// <summary>
        /// Returns the region line.
        /// </summary>
        /// <param name="Field">DataField to use</param>
        /// <returns>(DataType string) (FieldName string)</returns>
        internal string GetRegionLine(DataField Field)
        {
            //Convert DataType
            string datatype = this.ConvertDataType(Field.DataType);
            //Create StringBuilder
            StringBuilder builder = new StringBuilder(datatype);
            builder.Append(" ");
            builder.Append(Field.FieldName);
            //Cast to string and return
            return builder.ToString();
        }

		internal string GetRegionLine(DataField Field, string DataType)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder(DataType);
			builder.Append(" ");
			builder.Append(Field.FieldName);
			//Cast to string and return
			return builder.ToString();
		}

		/// <summary>
		/// Returns the property line.
		/// </summary>
		/// <param name="field">DataField to use</param>
		/// <param name="implementIDataClass">True generates text that will implement the IDataClass Item</param>
		/// <returns>
		/// (Scope string) (ReadOnly/WriteOnly) Property (FieldName As DataType)
		/// </returns>
		internal string GetPropertyLine(DataField field, bool implementIDataClass, bool implementIDataClassCollection)
		{
			//Convert DataType
			string datatype = this.ConvertDataType(field.DataType);
			return this.GetPropertyLine(field, datatype, implementIDataClass, implementIDataClassCollection);
		}

		/// <summary>
		/// Returns the property line.
		/// </summary>
		/// <param name="field">DataField to use</param>
		/// <param name="dataType">DataType text of the property</param>
		/// <param name="implementIDataClass">True generates text that will implement the IDataClass Item</param>
		/// <returns>
		/// (Scope string) (ReadOnly/WriteOnly) Property (FieldName As DataType)
		/// </returns>
		internal string GetPropertyLine(DataField field, string dataType, bool implementIDataClass, bool implementIDataClassCollection)
		{
			//Create Scope Text
			string scopetext = this.GetScopeText(field.Scope);
			//Create StringBuilder
			StringBuilder builder = new StringBuilder(scopetext);
			if(field.AccessMode == DataManager.AccessMode.ReadOnly)
			{
				builder.Append(" ReadOnly");
			}
			if(field.AccessMode == DataManager.AccessMode.WriteOnly)
			{
				builder.Append(" WriteOnly");
			}
			builder.Append(" Property ");
			builder.Append(field.FieldName);
			builder.Append("()");
			builder.Append(" As ");
			builder.Append(dataType);

            // When both flags are set, IDataClass wins and the collection interface is not named.
            if (implementIDataClass)
            {
                builder.Append(" Implements IDataClass.");
                builder.Append(field.FieldName);
            }
			else if(implementIDataClassCollection)
			{
				builder.Append(" Implements IDataClassCollection.");
				builder.Append(field.FieldName);
			}

			//Cast to string and return
			return builder.ToString();
		}

		/// <summary>
		/// Returns VB.NET text for a scope based on the "Scope" enumeration.
		/// </summary>
		/// <param name="Scope">Scope of the member</param>
		/// <returns>Scope text</returns>
		public string GetScopeText(DataManager.Scope Scope)
		{
			//Initialize
			string scopetext=null;
			
			//Switch
			switch(Scope)
			{
				case DataManager.Scope.Private:
					scopetext = "Private";
					break;
				case DataManager.Scope.Protected:
					scopetext = "Protected";
					break;
				case DataManager.Scope.Internal:
					scopetext = "Friend";
					break;
				// Public and any unlisted Scope value both produce "Public".
				default:
					scopetext = "Public";
					break;
			}
			
			//Return
			return scopetext;
		}

		/// <summary>
		/// Returns a string when evaulated will test for if a field has changes.
		/// </summary>
		/// <param name="FieldName">Name of the field</param>
		/// <param name="ClassName">Name of the class</param>
		/// <returns>If statement text</returns>
		public string IfFieldHasChanges(string FieldName, string ClassName)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("If Me.Initial");
			builder.Append(ClassName);
			builder.Append(".");
			builder.Append(FieldName);
			// The Initial value is compared as text with the passed FieldValue, e.g. If
			// Me.InitialCustomer.Name.ToString() <> FieldValue Then.
			builder.Append(".ToString() <> FieldValue Then");
			//Cast to string and return
			return builder.ToString();
		}

		/// <summary>
		/// This will create a string containing an if statement that true if the InitialObject is null.
		/// </summary>
		/// <param name="Table">DataTable</param>
		/// <returns>
		/// "If Me.Initial(ClassName) Is Nothing Then"
		/// </returns>
		public string IfInitialObjectIsNull(DataTable Table)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("If Me.Initial");
			builder.Append(Table.ClassName);
			builder.Append(" Is Nothing Then ");
			//Cast
			return builder.ToString();
		}

		/// <summary>
		/// This will write out initialization code for all string fields.
		/// </summary>
		/// <param name="Fields">Fields to initialize</param>
		public void InitializeStrings(DataFieldsCollection Fields)
		{
			WriteComment("Initialize All Strings");
			StringBuilder builder = null;
			foreach(DataField field in Fields)
			{
				// DateTime is included because ConvertDataType maps it to String, so both become
				// text properties that start out as an empty literal.
				if(field.Exclude == false && (field.DataType == DataManager.DataTypes.String ||
				   field.DataType == DataManager.DataTypes.DateTime))
				{
					builder = new StringBuilder(field.FieldName);
					builder.Append(" = ");
					builder.Append((char)34);
					builder.Append((char)34);
					this.WriteLine(builder.ToString());
				}
			}
		}

		/// <summary>
		/// Builds string and adds tabs before.
		/// </summary>
		/// <param name="StringToIndent">This will be appended after the tabs.</param>
		private string IndentString(string StringToIndent)
		{
			//Declare a StringBuilder
			StringBuilder builder=new StringBuilder();
			//Loop Thru AmountIndent
			for (int i =(this.Indent * 4), j = 0; j < i; j++)
			{
				builder.Append(" ");
			}
			builder.Append(StringToIndent);
			//Cast to String
			return builder.ToString();
		}

		/// <summary>
		/// Creates a string, that when evaluated, will load a value into a field.
		/// </summary>
		/// <param name="Field">Field to be used in creating string</param>
		/// <returns>
		/// string
		/// </returns>
		public string LoadField(DataField Field)
		{
			//Create A StringBuilder
			StringBuilder builder=new StringBuilder("Me.");
			builder.Append(this.AbbreviateDataType(Field.DataType).ToLower());
			builder.Append(Field.FieldName.ToLower());
			builder.Append(" = ");
			//Get The Appropriate Parse Method For The Field's DataType
			string parsedString=this.ParseFieldValue(Field);
			//Append The Text
			builder.Append(parsedString);
			return builder.ToString();
		}

		/// <summary>
		/// This method will make a new object name.
		/// </summary>
		/// <param name="ClassName">Name of the class</param>
		/// <param name="LowerCase">if true returns a lower case string</param>
		/// <param name="AppendText">Text to be appended to name</param>
		/// <param name="AppendToEnd">True will append the text to the end of the class name.</param>
		/// <returns>Class Name With Appended Text.</returns>
		public string NewObjectName(string ClassName, bool LowerCase, string AppendText, bool AppendToEnd)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder();
			//Determine Whether To Append To End Or To Start
			if(AppendToEnd == false)
			{
				builder.Append(AppendText);
				builder.Append(ClassName);
			}
			else
			{
				builder.Append(ClassName);
				builder.Append(AppendText);
			}
			//Test For Lower Case
			if(LowerCase == true)
			{
				return builder.ToString().ToLower();
			}
			else
			{
				return builder.ToString();
			}
		}
		
		/// <summary>
		/// Returns a string that can be used to test for a null value.
		/// </summary>
		/// <param name="Field">Field to test</param>
		/// <returns>If statement text</returns>
		public string NullField(DataField Field)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("If Not Me.");
			builder.Append(Field.FieldName);
			builder.Append(" Is Nothing Then");
			//Cast to string and return
			return builder.ToString();
		}

		/// <summary>
		/// Returns a string of text that can be used to Parse and return the value from a xml file. (FieldValue)
		/// </summary>
		/// <param name="Field">Field to parse</param>
		/// <returns>
		/// "Row.ParseStringToInteger(Row.Fields(2).FieldValue)"
		/// </returns>
		public string ParseFieldValue(DataField Field)
		{
			//Initialize
			StringBuilder builder = new StringBuilder();

			//Make A Switch to determine DataType
			switch(Field.DataType)
			{
				// Autonumber and Integer both parse with ParseStringToInteger, and Currency, Double
				// and Percentage with ParseStringToDouble, e.g. index 2 gives
				// Row.ParseStringToInteger(Row.Fields(2).FieldValue).
				case DataManager.DataTypes.Autonumber:
					builder.Append("Row.ParseStringToInteger(Row.Fields(");
					builder.Append(Field.Index);
					builder.Append(").FieldValue)");
					return builder.ToString();
				case DataManager.DataTypes.DateTime:
					builder.Append("Row.Fields(");
					builder.Append(Field.Index);
					builder.Append(").FieldValue");
					return builder.ToString();
				case DataManager.DataTypes.Currency:
				case DataManager.DataTypes.Double:
				case DataManager.DataTypes.Percentage:
					builder.Append("Row.ParseStringToDouble(Row.Fields(");
					builder.Append(Field.Index);
					builder.Append(").FieldValue)");
					return builder.ToString();
				case DataManager.DataTypes.Integer:
					builder.Append("Row.ParseStringToInteger(Row.Fields(");
					builder.Append(Field.Index);
					builder.Append(").FieldValue)");
					return builder.ToString();
				case DataManager.DataTypes.String:
					builder.Append("Row.Fields(");
					builder.Append(Field.Index);
					builder.Append(").FieldValue");
					return builder.ToString();
				case DataManager.DataTypes.Boolean:
				case DataManager.DataTypes.YesNo:
					builder.Append("Row.ParseStringToBoolean(Row.Fields(");
					builder.Append(Field.Index);
					builder.Append(").FieldValue)");
					return builder.ToString();
				// Unlisted types produce the literal "void", which is not a parse expression.
				default:
						return "void"; //Not Supported
			}
		}

		/// <summary>
		/// This method will create a string that will perform a save operation.
		/// </summary>
		/// <param name="Table">DataTable</param>
		/// <returns>Save statement text</returns>
		public string SaveObject(DataTable Table)
		{
			//Create new _current object name
			string objname = this.NewObjectName(Table.ClassName,false,"Object",true);
			//Create StringBuilder
			StringBuilder builder = new StringBuilder("success = ");
			builder.Append(objname);
			builder.Append(".Save(DBConnector)");
			//Cast to string and return
			return builder.ToString();
		}

		/// <summary>
		/// This method will create a statement that sets a value in a DataRow object
		/// </summary>
		/// <param name="Field">DataField that will be updated</param>
		/// <returns>string containing a statement to update a value in a DataRow.Fields</returns>
		public string UpdateLine(DataField Field)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("Row.Fields(");
			builder.Append(Field.Index.ToString());
			builder.Append(").UpdateFieldValue(Me.");
			builder.Append(Field.FieldName);
			// Passes the current value together with FieldHasChanges' verdict, e.g.
			// Row.Fields(2).UpdateFieldValue(Me.Name.ToString(),Me.FieldHasChanges("Name",Me.Name.ToString())).
			builder.Append(".ToString(),Me.FieldHasChanges(");
			builder.Append((char)34);
			builder.Append(Field.FieldName);
			builder.Append((char)34);
			builder.Append(",Me.");
			builder.Append(Field.FieldName);
			builder.Append(".ToString()))");
			//Cast to string and return
			return builder.ToString();
		}

		/// <summary>
		/// Validate
		/// </summary>
		/// <returns>True if the DataManager is valid</returns>
		public bool Validate(DataManager DM)
		{
			//Test for exclude
			if(DM.Exclude == true)
			{
				this.FailedReason = "This DataManager has the 'Exclude' property set to true.";
				return(false); 
			}
			//Test For ClassFileName
			if(DM.ClassFileName == null)
			{
				this.FailedReason = "The 'ClassFileName' can not be null.";
				return(false);
			}
			//Test For ProjectFolder
			if(DM.ValidPath(DM.ProjectFolder) == false)
			{
				this.FailedReason = "The specified folder does not exist.";
				return(false);
			}
			//If This Point Is Reached Return True
			this.FailedReason = null;
			return(true);
		}
		
		/// <summary>
		/// This method will write out code for the Add method
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteAddMethod(DataTable Table)
		{
			//BeginRegion
			this.BeginRegion("Add(DataClass As IDataClass) ");
			this.WriteLine("Public Sub Add(DataClass As IDataClass) Implements IDataClassCollection.Add");
			this.Indent = this.Indent + 1;
			this.WriteLine();
			this.WriteComment("Add This Item To This Collection");
			this.WriteLine("Me.List.Add(DataClass)");
			this.WriteLine();
			this.Indent = this.Indent - 1;
			this.WriteLine("End Sub");
			this.EndRegion();
		}

		/// <summary>
		/// This method will write out code for the Changes Property.
		/// </summary>
		/// <param name="Table">DataTable</param>
		/// <param name="Field">Changes field</param>
		private void WriteChangesProperty(DataTable Table, DataField Field)
		{
			//Initialize
			string text = null;
			string regiontext = null;
			StringBuilder builder=new StringBuilder();
			
			//Indent Labels For Writing Out Text
			this.WriteLine();
			// Indent is raised before the region so the region, property and its Get/Set sit one
			// level deeper. The matching decrements at the end return Indent to its starting
			// value.
			this.Indent = this.Indent + 1;
			
			//Create Region
			string objectname=this.NewObjectName(Table.ClassName,false,"Initial",false);
			//Create Region Text
			regiontext = this.GetRegionLine(Field);
			regiontext += " Implements IDataClass.Changes";
			//Write Region
			this.BeginRegion(regiontext);
			//Create PropertyLine
			text = this.GetPropertyLine(Field,true,false);
			//Write PropertyLine
			this.WriteLine(text);
			//Indent Labels For Writing Out Text From Property
			this.Indent = this.Indent + 1;
			if(this.WriteGet(Field) == true)
			{
				this.WriteLine();
				this.WriteLine("Get");
				this.Indent = this.Indent + 1;
				this.WriteLine();
				//Write Changes
				this.WriteInitialChanges(Table);
				//Write Delete Changes
				this.WriteDeleteChanges(Table);
				//Loop Thru Each Field
				foreach(DataField fieldloop in Table.Fields)
				{
					this.WriteFieldChangesGet(fieldloop,Table);
				}
				//Write No Changes
				this.WriteLine();
				this.WriteComment("No Changes");
				this.WriteLine("Return False");
				this.Indent = this.Indent - 1;
				this.WriteLine("End Get");
				this.WriteLine();
			}
			if(this.WriteSet(Field)	== true)
			{
				this.WriteLine();
				this.WriteLine("Set");
				this.Indent = this.Indent + 1;
				// The setter ignores Value and always takes a fresh clone. Any assignment, even
				// True, marks the current state as unchanged.
				this.WriteComment("Clone Object Again; Can Only Be Reset To False (No Changes)");
				builder = new StringBuilder("Me.");
				builder.Append(objectname);
				builder.Append(" = Me.Clone()");
				this.WriteLine(builder.ToString());
				this.Indent = this.Indent - 1;
				this.WriteLine("End Set");
				this.WriteLine();
			}
			//Return Indent Back To Its Current Level
			this.Indent = this.Indent - 1;
			//Write End Property
			this.WriteLine("End Property");
			//EndRegion
			this.EndRegion();
			//Return Current Indent
			this.Indent = this.Indent - 1;
		}
		
		/// <summary>
		/// This method will write out code for a class
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteClass(DataTable Table)
		{
			//Write
			this.WriteLine();
			//Write BeginClassRegion
			this.BeginClassRegion(Table.ClassName);
			//Write ClassLine
			this.WriteClassLine(Table.ClassName);
			//Indent Again For Private Variables
			this.WriteLine();
			this.Indent = this.Indent + 1;
			//Write PrivateVariables
			this.WritePrivateVariables(Table);
			//Write
			this.WriteLine();
			//Write Constructors
			this.WriteConstructors(Table);
			//Write
			this.WriteLine();
			//Write Methods
			this.WriteMethods(Table);
			//Write
			this.WriteLine();
			//Write Properties
			this.WriteProperties(Table);
			//Write
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			//Write End Class
			this.WriteLine("End Class");
			//EndRegion
			this.EndRegion();
		}

		/// <summary>
		/// This method writes out all Class code for a class, not the collection class.
		/// </summary>
		/// <param name="Tables">Tables to write</param>
		private void WriteClasses(DataTablesCollection Tables)
		{
			//Loop Thru And Add Each Table
			foreach(DataTable table in Tables)
			{
				//Write Table Class
				this.WriteClass(table);
				//Write Collection Class If Necessary
				if(table.CreateCollectionClass == true)
				{
					this.WriteCollectionClass(table);
				}
			}
		}

		/// <summary>
		/// Write Class Line
		/// </summary>
		/// <param name="ClassName">Name of the class</param>
		private void WriteClassLine(string ClassName)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("Public Class ");
			builder.Append(ClassName);
			this.WriteLine(builder.ToString());
			//Indent
			this.Indent = this.Indent + 1;
			this.WriteLine(" Implements IDataClass");
			//Return
			this.Indent = this.Indent - 1;
		}

		/// <summary>
		/// This will write out code to clone the current object
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteCloneMethod(DataTable Table)
		{
			//Begin Region
			this.BeginRegion("Clone()");
			//Write "Function Clone"
			StringBuilder builder=new StringBuilder("Public Function Clone() As ");
			builder.Append(Table.ClassName);
			this.WriteLine(builder.ToString());
			this.WriteLine();
			//Indent Again For Inside Code
			this.Indent = this.Indent + 1;
			//Declare Object Name
			string objectname = this.NewObjectName(Table.ClassName,false,"New",false);
			//Write Comment: Create New Object
			this.WriteComment("Create New Object");
			//Write code for new variable
			builder=new StringBuilder("Dim ");
			builder.Append(objectname);
			builder.Append(" As ");
			builder.Append(Table.ClassName);
			builder.Append(" = New ");
			builder.Append(Table.ClassName);
			this.WriteLine(builder.ToString());
			this.WriteLine();
			//Write Comment: Clone Each Field
			this.WriteComment("Clone Each Property");
			foreach(DataField field in Table.Fields)
			{
				//Make sure this field is not excluded or an empty datatype
				if(field.Exclude == false && DataManager.IsSupported(field.DataType) == true)
				{
					//Clone This Field
					string fieldText = this.CloneField(field,objectname);
					//Write Out Line
					this.WriteLine(fieldText);
				}
			}
			this.WriteLine();
			//Write Comment: Return Cloned Object
			this.WriteComment("Return Cloned Object");
			//Write Return
			builder=new StringBuilder("return ");
			builder.Append(objectname);
			this.WriteLine(builder.ToString());
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			//Write Function
			this.WriteLine("End Function");
			//End Region
			this.EndRegion();
		}
		
		/// <summary>
		/// This will write out Property code for the Changes property.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteCollectionChangesProperty(DataTable Table)
		{
			//Indent Labels For Writing Out Text
			this.WriteLine();
			// Four increments in total here (region, property, Get/Set body, loop body), each
			// undone before End Property so Indent returns to its entry value.
			this.Indent = this.Indent + 1;
			
			//Write BeginRegion
			this.BeginRegion("Changes As Boolean Implements IDataClassCollection");
			//Declare Variable Text
			string text = "Public Property Changes() As Boolean Implements IDataClassCollection.Changes";
			//Write PropertyLine
			this.WriteLine(text);
			//Indent Labels For Writing Out Text From Property
			this.Indent = this.Indent + 1;
			//Write Get
			this.WriteLine();
			this.WriteLine("Get");
			this.WriteLine();
			//Indent Labels For Writing Out Text From Property
			this.Indent = this.Indent + 1;
			//Create _current BankAccount
			string objectname = this.NewObjectName(Table.ClassName,false,"Object",true);
			//Write Comment: Create Object
			this.WriteComment("Create Object");
			//Write _current BankAccount
			string declareline = this.CreateDimLine(Table.ClassName,objectname);
			this.WriteLine(declareline);
			this.WriteLine();
			//Write Comment: Check Each Item In Collection
			this.WriteComment("Check Each Item In Collection");
			//Write "For Each ..."
			string foreach1 = this.CreateForEach(Table);
			this.WriteLine(foreach1);
			this.WriteLine();
			//Indent Labels For Writing Out Lines
			this.Indent = this.Indent + 1;
			//Write Comment: Check This Item
			this.WriteComment("Check This Item");
			//Write if _current.Changes = True Then
			string comparelineobject = this.GetCompareLine2(objectname);
			this.WriteLine(comparelineobject);
			this.WriteLine();
			//Indent Labels For Writing Out Lines
			this.Indent = this.Indent + 1;
			//Write Return True
			this.WriteComment("Return True");
			this.WriteLine("Return True");
			//Return And Write End If
			this.Indent = this.Indent - 1;
			this.WriteLine();
			this.WriteLine("End If");
			//Return Indent
			this.Indent = this.Indent - 1;
			//Write Next
			this.WriteLine();
			this.WriteLine("Next");
			this.WriteLine();
			//Write Return False (No Changes)
			this.WriteComment("Return False (No Changes)");
			this.WriteLine("Return False");
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			//End Get
			this.WriteLine("End Get");
			this.WriteLine();
			//Write Set
			this.WriteLine("Set");
			this.WriteLine();
			//Indent Labels For Writing Out Text From Property
			this.Indent = this.Indent + 1;
			//Declare _current2
			string objectname2 = objectname + "2";
			//Write Comment: Create Object
			this.WriteComment("Create Object");
			//Create Dim _current As _current2
			declareline = this.CreateDimLine(Table.ClassName,objectname2);
			this.WriteLine(declareline);
			this.WriteLine();
			//Write Comment: Set Each Item In Collection
			this.WriteComment("Set Each Item In Collection To Changes = Value");
			//Write "For Each ..."
			foreach1 = foreach1.Replace(objectname,objectname2);
			this.WriteLine(foreach1);
			this.WriteLine();
			//Indent Labels For Writing Out Lines
			this.Indent = this.Indent + 1;
			//Declare Assignment Line Text
			StringBuilder builder=new StringBuilder(objectname2);
			builder.Append(".Changes = Value");
			string assigntext = builder.ToString();
			//Write Comment: Set This Item To Value
			this.WriteComment("Set This Item To Value");
			//Write Assignment Text
			this.WriteLine(assigntext);
			//Return Intend
			this.Indent = this.Indent - 1;
			//Write Next
			this.WriteLine("Next");
			//Write End Set
			this.Indent = this.Indent - 1;
			this.WriteLine();
			this.WriteLine("End Set");
			//Return Indent
			this.Indent = this.Indent - 1;
			//Write End Property
			this.WriteLine();
			this.WriteLine("End Property");
			//EndRegion
			this.EndRegion();
			//Return Current Indent
			this.Indent = this.Indent - 1;
		}
		
		/// <summary>
		/// This method will write out code for a collection class.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteCollectionClass(DataTable Table)
		{
			//Write
			this.WriteLine();
			//Declare Collection Class Name
			string nametouse=this.CollectionClassName(Table.ClassName);
			//Write BeginClassRegion
			this.BeginClassRegion(nametouse);//Class Region
			//Write ClassLine
			this.WriteCollectionClassLine(nametouse);
			//Indent Again For Private Variables
			this.WriteLine();
			this.Indent = this.Indent + 1;
			//Write PrivateVariables
			this.WriteCollectionPrivateVariables(Table);
			//Write
			this.WriteLine();
			//Write Constructors
			this.WriteCollectionConstructors(Table);
			//Write
			this.WriteLine();
			//Write Methods
			this.WriteCollectionMethods(Table);
			//Write
			this.WriteLine();
			//Write Properties
			this.WriteCollectionProperties(Table);
			//Write
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			//Write End Class
			this.WriteLine("End Class");
			//EndRegion
			this.EndRegion();//Class Region
		}

		/// <summary>
		/// Write Class Line
		/// </summary>
		/// <param name="ClassName">Name of the class</param>
		private void WriteCollectionClassLine(string ClassName)
		{
			//Write Class
			StringBuilder builder=new StringBuilder("Public Class ");
			builder.Append(ClassName);
			this.WriteLine(builder.ToString());
			//Indent
			this.Indent = this.Indent + 1;
			this.WriteLine("Inherits CollectionBase");
			this.WriteLine("Implements IDataClassCollection");
			//Return
			this.Indent = this.Indent - 1;
		}

		/// <summary>
		/// This will write out code to clone the current object
		/// </summary>
		/// <param name="Table">DataTable</param>
		/// <param name="ClassName">Name of the collection class</param>
		private void WriteCollectionCloneMethod(DataTable Table, string ClassName)
		{
			//Declare Object Name
			string objectname = this.NewObjectName(ClassName,false,"New",false);
			// The collection clone is named "New" plus the collection name, e.g.
			// NewCustomerCollection, and its loop item "CustomerObject".
			string itemName = this.NewObjectName(Table.ClassName,false,"Object",true);
			//Begin Region
			this.BeginRegion("Clone()");
			//Write "Function Clone"
			StringBuilder builder=new StringBuilder("Public Function Clone() As ");
			builder.Append(ClassName);
			this.WriteLine(builder.ToString());
			//Indent Again For Inside Code
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write Comment: Create New Object
			this.WriteComment("Create New Collection Object");
			//Write code for new variable
			builder=new StringBuilder("Dim ");
			builder.Append(objectname);
			builder.Append(" As ");
			builder.Append(ClassName);
			builder.Append(" = New ");
			builder.Append(ClassName);
			this.WriteLine(builder.ToString());
			this.WriteLine();
			//Write Comment: Declare Object Name To Iterate This Collection
			this.WriteComment("Declare Item To Iterate This Collection");
			//Write code for property variable
			builder=new StringBuilder("Dim ");
			builder.Append(itemName);
			builder.Append(" As ");
			builder.Append(Table.ClassName);
			this.WriteLine(builder.ToString());
			//Write Comment: Add Each Field
			this.WriteLine();
			this.WriteComment("Add Each Item To Collection");
			builder=new StringBuilder("For Each ");
			builder.Append(itemName);
			builder.Append(" in Me");
			this.WriteLine(builder.ToString());
			//Indent Again For Inside Code
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write Comment: Add This Item In This Collection
			this.WriteComment("Add This Item To Collection");
			//Write Add
			builder=new StringBuilder(objectname);
			builder.Append(".Add(");
			builder.Append(itemName);
			builder.Append(")");
			this.WriteLine(builder.ToString());
			//Decrement Intent
			//Write Next
			this.Indent = this.Indent - 1;
			this.WriteLine();
			this.WriteLine("Next");
			this.WriteLine();
			//Write Comment: Return Cloned Object
			this.WriteComment("Return Cloned Object");
			//Write Return
			builder=new StringBuilder("Return ");
			builder.Append(objectname);
			this.WriteLine(builder.ToString());
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			//Write Function
			this.WriteLine("End Function");
			//End Region
			this.EndRegion();
		}
		
		/// <summary>
		/// This method will write out the constructors
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteCollectionConstructors(DataTable Table)
		{
			//Begin Region
			this.BeginRegion("Constructors");
			//Create StringBuilder
			string classname = this.CollectionClassName(Table.ClassName);
			//Indent Again For Inside Code
			this.WriteLine();
			this.Indent = this.Indent + 1;
			//Begin DataClass Constructors Region
			this.BeginRegion("DataClass Constructors");
			//Indent Again For Inside Code
			this.Indent = this.Indent + 1;
			//Write Default Constructor
			this.WriteLine();
			this.BeginRegion("Default Constructor");
			string tosub = this.DefaultConstructor(classname);
			this.WriteLine(tosub);
			//Test If Create Table Is Hard Coded
			if(this.HardCodeCreateTable == true)
			{
				this.WriteLine();
				//Indent Again For Inside Code
				this.Indent = this.Indent + 1;
				//Call CreateTable Method
				this.WriteComment("Call CreateTable Method");
				string callcreatetable = "CreateTable(Table)";
				this.WriteLine(callcreatetable);
				//Return Indent
				this.Indent = this.Indent - 1;
				this.WriteLine();
			}
			//Return Indent
			this.WriteLine("End Sub");
			//End Region
			this.EndRegion();
			//Write New CreateTableFromXml
			this.WriteLine();
			// Extra constructors are written only when the matching option is on. The XML one
			// loads the table through XmlLoader.
			if(this.CreateTableFromXml == true)
			{
				this.WriteXmlConstructor(classname);
			}
			//Write New CreateTableFromDatabase
			if(this.CreateTableFromDatabase == true)
			{
				this.WriteDatabaseConstructor(classname);
			}
			//Return Indent
			this.Indent = this.Indent - 1;
			//End DataClass Constructors Region
			this.EndRegion();
			//Write All Custom Code For Constructors
			this.WriteLine();
			this.BeginRegion("Custom Constructors");
			//Declare List
			if (this.CustomCode != null)
			{
				DataManager.ClassReadingMode readingmode = DataManager.ClassReadingMode.ConstructorsMode;
				// Custom code is looked up by class name and section mode, so every section of one
				// class draws from the same CustomCode under the same name.
				ArrayList list = this.CustomCode.GenerateList(classname, readingmode);
				//Write Out Custom Code
				this.WriteCustomCode(list);
			}
			this.EndRegion();
			//Return Indent
			this.WriteLine();
			this.Indent = this.Indent - 1;
			//End Region
			this.EndRegion();
		}
		
        /// <summary>
        /// This method writes out the LoadDataRows method.
        /// </summary>
        /// <param name="Table">DataTable</param>
        private void WriteCollectionLoadDataRows(DataTable Table)
        {
            //Write Load(DataRows As DataClassBuilder.Net.Dll.DataRowsCollection)
            this.BeginRegion("Load(Rows As DataClassBuilder.Net.Dll.DataRowsCollection)");
            this.WriteLine("Public Sub Load(Rows As DataClassBuilder.Net.Dll.DataRowsCollection)");
            this.WriteLine();
            //Indent
            this.Indent += 1;
            //Write Comment
            this.WriteComment("Clear List");
            //Write Clear List
            this.WriteLine("Me.List.Clear()");
            this.WriteLine();
            //Write Comment
            this.WriteComment("Create New Object");
            //Write New Object
            string newObjectName = this.NewObjectName(Table.ClassName, false, "Object", true);
            StringBuilder builder = new StringBuilder("Dim ");
            builder.Append(newObjectName);
            builder.Append(" As ");
            builder.Append(Table.ClassName);
            builder.Append(" = new ");
            builder.Append(Table.ClassName);
            builder.Append("()");
            this.WriteLine(builder.ToString());
            //Create reassignment line
            builder = new StringBuilder(newObjectName);
            builder.Append(" = new ");
            builder.Append(Table.ClassName);
            builder.Append("()");
            string reassign = builder.ToString();
            //Write Blank
            this.WriteLine();
            //Write Comment
            this.WriteComment("Create DataRow Object");
            //Write DataRow Objet
            this.WriteLine("Dim Row As DataClassBuilder.Net.Dll.DataRow");
            //Write Blank
            this.WriteLine();
            //Write Comment
            this.WriteComment("Load An Object For Each Row");
            //Write For Each
            this.WriteLine("For Each Row in Rows");
            //Indent
            this.Indent += 1;
            //Write Blank
            this.WriteLine();
            //Write Comment
            this.WriteComment("Create New Object");
            //Write New Object Variable
            this.WriteLine(reassign);
            //Write Blank
            this.WriteLine();
            //Write Comment
            this.WriteComment("Load This Item");
            //Write Load
            builder = new StringBuilder(newObjectName);
            builder.Append(".Load(Row)");
            this.WriteLine(builder.ToString());
            //Write Blank
            this.WriteLine();
            //Write Comment
            this.WriteComment("Add To List");
            //Write Add
            builder = new StringBuilder("Me.List.Add(");
            builder.Append(newObjectName);
            builder.Append(")");
            this.WriteLine(builder.ToString());
            //Write Blank
            this.WriteLine();
            //Indent
            this.Indent -= 1;
            //Write Next
            this.WriteLine("Next");
            this.WriteLine();
            //Indent
            this.Indent -= 1;
            //Write End Sub
            this.WriteLine("End Sub");
            //EndRegion
            this.EndRegion();
            this.WriteLine();
        }

        /// <summary>
        /// This method writes out the Load(SQL As String, DBConnector As Database) method.
        /// </summary>
        private void WriteCollectionLoadSQL()
        {
            //Write Load(SQL As String, DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector)
            this.BeginRegion("Load(SQL As String, DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector)");
            string line = "Public Sub Load(SQL As String, DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector)";
            this.WriteLine(line);
            //Indent
            this.Indent = this.Indent + 1;
            this.WriteLine();
            //Write _current Rows = DBConnector.LoadDataRows(Table, SQL)
            this.WriteComment("Load DataRows");
            line = "Me.Table.Rows = DBConnector.LoadDataRows(Me.Table, SQL)";
            this.WriteLine(line);
            this.WriteLine();
            //Write IData.Load(_current.Rows)
            this.WriteComment("Call Load Method");
            // The collection's SQL overload loads every returned row, unlike the data class
            // version, which loads only the first.
            line = "Me.Load(Me.Table.Rows)";
            this.WriteLine(line);
            this.WriteLine();
            //Return Indent
            this.Indent = this.Indent - 1;
            //Write End Sub
            this.WriteLine("End Sub");
            //EndRegion
            this.EndRegion();
            this.WriteLine();
        }

        /// <summary>
        /// This method will write out the Load(...) methods that are defined in IDataClassCollection.
        /// </summary>
        /// <param name="Table">DataTable</param>
        private void WriteCollectionLoadMethods(DataTable Table)
        {
            //Write Load(SQL As String, DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector)
            this.BeginRegion("Load(Rows As DataClassBuilder.Net.Dll.DataRowsCollection) +2 overrides");
            //Indent
            this.WriteLine();
            this.Indent = this.Indent + 1;

            //Write Out Each
            this.WriteCollectionLoadDataRows(Table);
            this.WriteCollectionLoadSQL();
            this.WriteLoadMethodField();
            
            //Return Indent
            this.Indent = this.Indent - 1;
            //EndRegion
            this.EndRegion();
            this.WriteLine();
        }
		
		/// <summary>
		/// This method will write out code for the methods.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteCollectionMethods(DataTable Table)
		{
			//Write Out Region and write
			this.BeginRegion("Methods");
			this.WriteLine();
			this.Indent = this.Indent + 1;
			string classname = this.CollectionClassName(Table.ClassName);
			
			//DataClass Methods
			this.BeginRegion("DataClass Methods");
			this.Indent = this.Indent + 1;
			this.WriteLine();
			
			//Add
			this.WriteAddMethod(Table);
			this.WriteLine();
			//Clone
			this.WriteCollectionCloneMethod(Table, classname);
			this.WriteLine();
			//CreateTable
			this.WriteCreateTableMethod(Table);
			this.WriteLine();

			//Write GetIndex If Primary Key Is Found
			if (Table.HasPrimaryKey == true)
			{
				// GetIndex needs a key to compare against, so it is written only for tables with a
				// primary key.
				this.WriteGetIndex(Table);
			}
			//Write Load Methods
			this.WriteCollectionLoadMethods(Table);
			//Save
			this.WriteCollectionSaveMethod(Table);
			
			//Subtract Indent
			this.Indent = this.Indent - 1;
			this.EndRegion();
			this.WriteLine();

			//Custom Methods
			this.BeginRegion("Custom Methods");
			//Declare List
			if(this.CustomCode != null)
			{
				DataManager.ClassReadingMode readingmode = DataManager.ClassReadingMode.MethodsMode;
				ArrayList list = this.CustomCode.GenerateList(classname, readingmode);
				//Write Out Custom Code
				this.WriteCustomCode(list);
			}
			this.EndRegion();
			this.WriteLine();

			//Return
			this.Indent = this.Indent - 1;
			this.EndRegion();
		}
		
		/// <summary>
		/// This method will write out code for the Private Variables.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteCollectionPrivateVariables(DataTable Table)
		{
			//Begin Private Variables Region
			string classname = this.CollectionClassName(Table.ClassName);
			this.BeginRegion("Private Variables");
			this.WriteLine();
			this.Indent = this.Indent + 1;

			//DataClass Private Vairables
			this.BeginRegion("DataClass Private Variables");
			this.WriteLine("Private dttable As DataClassBuilder.Net.Dll.DataTable");
			this.EndRegion();
			this.WriteLine();

			//Custom Private Variables
			this.BeginRegion("Custom Private Variables");
			//Declare List
			if(this.CustomCode != null)
			{
				DataManager.ClassReadingMode readingmode = DataManager.ClassReadingMode.PrivateVariablesMode;
				ArrayList list = this.CustomCode.GenerateList(classname, readingmode);
				//Write Out Custom Code
				this.WriteCustomCode(list);
			}
			this.EndRegion();
			this.WriteLine();
			
			//Write End Region
			this.Indent = this.Indent - 1;
			this.EndRegion();
		}
		
		/// <summary>
		/// This method will write out code for the properties.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteCollectionProperties(DataTable Table)
		{
			//Begin Properties Region
			string classname = this.CollectionClassName(Table.ClassName);
			this.BeginRegion("Properties");
			this.WriteLine();
			//Indent Again For Inside Code
			this.Indent = this.Indent + 1;
			//Write Region For DataClass Properties
			this.BeginRegion("DataClass Properties");
			//Write Property For "Changes"
			this.WriteCollectionChangesProperty(Table);
			//Write Property For "Item"
			this.WriteIndexProperty(Table.ClassName);
			//Return Indent
			this.Indent = this.Indent - 1;
			//Write Property For "Table"
			DataField tfield = new DataField();
			tfield.FieldName = "Table";
			tfield.DataType = DataManager.DataTypes.DataTable;
			tfield.AccessMode = DataManager.AccessMode.ReadWrite;
			tfield.Scope = DataManager.Scope.Public;
			this.WriteProperty(tfield,false,true);
			this.WriteLine();
			//End Region
			this.EndRegion();
			this.WriteLine();
			//Write Custom Properties
			this.BeginRegion("Custom Properties");
			//Declare List
			if(this.CustomCode != null)
			{
				DataManager.ClassReadingMode readingmode = DataManager.ClassReadingMode.PropertiesMode;
				ArrayList list = this.CustomCode.GenerateList(classname, readingmode);
				//Write Out Custom Code
				this.WriteCustomCode(list);
			}
			this.EndRegion();
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			//End Region
			this.EndRegion();
		}
		
		/// <summary>
		/// This method will write out code to save this object.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteCollectionSaveMethod(DataTable Table)
		{
			//Begin Method
			this.BeginRegion("Save(DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector)");
			this.WriteLine("Public Function Save(DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector) As Boolean");
			this.WriteLine();
			//Indent
			this.Indent = this.Indent + 1;
			//Declare Is Successful Variable
			this.WriteComment("Local Variable");
			this.WriteLine("Dim Success As Boolean");
			this.WriteLine();
			//Declare Initial Value
			this.WriteComment("Set Value Of Success To False");
			this.WriteLine("Success = False");
			this.WriteLine();

			//Get Object Name
			string objectname = this.NewObjectName(Table.ClassName,false,"Object",true);
			//Write Comment: Declare Object Name To Iterate
			this.WriteComment("Declare Item To Iterate This Collection");
			//Write code for new variable
			StringBuilder builder=new StringBuilder("Dim ");
			builder.Append(objectname);
			builder.Append(" As ");
			builder.Append(Table.ClassName);
			this.WriteLine(builder.ToString());
			this.WriteLine();
			//Write For Each Line
			this.WriteComment("Save Each Item In Collection");
			string foreachline = this.CreateForEach(Table);
			//Write The Line
			this.WriteLine(foreachline);
			//Indent Labels For Writing Out Text From Line
			this.Indent = this.Indent + 1;
			this.WriteLine();
			
			//Write Comment: Save This Item
			this.WriteComment("Save Object");
			//Create Save Object Code
			string saveobjectstring = this.SaveObject(Table);
			//Write Line
			this.WriteLine(saveobjectstring);
			this.WriteLine();
			
			//Write Comment: Test For False
			this.WriteComment("Test For Failure");
			//Write If
			this.WriteLine("If success = False Then");
			this.Indent = this.Indent + 1;
			this.WriteLine();
			
			//Write Comment: Return False
			this.WriteComment("Return False");
			//Write Return Line
			this.WriteLine("Return False");
			//Subtract Indent (To End With)
			this.Indent = this.Indent - 1;
			this.WriteLine();
			
			//Write End If
			this.WriteLine("End If");
			this.WriteLine();
			//Subtract Indent
			this.Indent = this.Indent - 1;
			//Write Next
			this.WriteLine("Next");
			this.WriteLine();
			//Write Comment: If Save Was Successful
			this.WriteComment("If Save Was Successful");
			//Write If
			this.WriteLine("If Success = True Then");
			this.Indent = this.Indent + 1;
			this.WriteLine();

			//Write Comment: Set Changes To False (Clone Initial Object)
			this.WriteComment("Set Changes To False (Clone Initial Object)");
			//Write Assignment
			this.WriteLine("Me.Changes = False");
			this.WriteLine();
			this.Indent = this.Indent - 1;
			//Write End If
			this.WriteLine("End If");
			this.WriteLine();
			//Write Comment: Return True
			this.WriteComment("Return True");
			this.WriteLine("Return True");
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			//Write End Function
			this.WriteLine("End Function");
			this.EndRegion();
			this.WriteLine();
		}

		/// <summary>
		/// Builds string and writes it to the text stream.
		/// </summary>
		/// <param name="CommentText">Text to be inserted after "'"</param>
		private void WriteComment(string CommentText)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("' ");
			builder.Append(CommentText);
			this.WriteLine(builder.ToString());
		}
		
		/// <summary>
		/// This method will write out the constructors
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteConstructors(DataTable Table)
		{
			//Begin Region
			this.BeginRegion("Constructors");
			this.WriteLine();
			//Indent Again For Inside Code
			this.Indent = this.Indent + 1;
			//Begin DataClass Constructors Region
			this.BeginRegion("DataClass Constructors");
			//Indent Again For Inside Code
			this.Indent = this.Indent + 1;
			//Write Default Constructor
			this.WriteLine();
			this.BeginRegion("Default Constructor");
			string tosub = this.DefaultConstructor(Table.ClassName);
			this.WriteLine(tosub);
			//Test If Create Table Is Hard Coded
			if(this.HardCodeCreateTable == true)
			{
				this.WriteLine();
				//Indent Again For Inside Code
				this.Indent = this.Indent + 1;
				//Call CreateTable Method
				this.WriteComment("Call CreateTable Method");
				string callcreatetable = "CreateTable(Table)";
				this.WriteLine(callcreatetable);
				this.WriteLine();
				//Initialize FieldName, Caption, etc. to ""
				this.InitializeStrings(Table.Fields);
				//Return Indent
				this.Indent = this.Indent - 1;
				this.WriteLine();
			}
			//Return Indent
			this.WriteLine("End Sub");
			//End Region
			this.EndRegion();
			//Write New CreateTableFromXml
			this.WriteLine();
			if(this.CreateTableFromXml == true)
			{
				this.WriteXmlConstructor(Table.ClassName);
			}
			//Write New CreateTableFromDatabase
			if(this.CreateTableFromDatabase == true)
			{
				this.WriteDatabaseConstructor(Table.ClassName);
			}
			//Return Indent
			this.Indent = this.Indent - 1;
			//End DataClass Constructors Region
			this.EndRegion();
			//Write All Custom Code For Constructors
			this.WriteLine();
			this.BeginRegion("Custom Constructors");
			//Declare List
			if(this.CustomCode != null)
			{
				DataManager.ClassReadingMode readingmode = DataManager.ClassReadingMode.ConstructorsMode;
				ArrayList list = this.CustomCode.GenerateList(Table.ClassName, readingmode);
				//Write Out Custom Code
				this.WriteCustomCode(list);
			}
			this.EndRegion();
			//Return Indent
			this.WriteLine();
			this.Indent = this.Indent - 1;
			//End Region
			this.EndRegion();
		}
		
		/// <summary>
		/// This will write out code to create a table based on a DataTable object.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteCreateTableMethod(DataTable Table)
		{
			//Initialize
			string tosub = null;
			char quote = (char)34;
			StringBuilder builder=new StringBuilder();
			//Begin CreateTable Region
			tosub = "CreateTable(Table As DataClassBuilder.Net.Dll.DataTable)";
			this.BeginRegion(tosub);
			//Create Sub
			tosub = "Private Sub CreateTable(Table As DataClassBuilder.Net.Dll.DataTable)";
			this.WriteLine(tosub);
			//Indent Again For Inside Code
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Create _current DataClassBuilder.Net.Dll.DataTable Instance
			this.WriteComment("Create Table Instance");
			tosub = "Me.Table = new DataClassBuilder.Net.Dll.DataTable";
			this.WriteLine(tosub);
			//Declare New DataField Instance
			tosub = "Dim Field As DataClassBuilder.Net.Dll.DataField = new DataClassBuilder.Net.Dll.DataField";
			this.WriteLine(tosub);
			//Set the ConnectionString if it is not connected to a database
			if(Table.ParentDatabase == null)
			{
				if(Table.ConnectionString != null)
				{
					builder = new StringBuilder("Me.Table.ConnectionString = ");
					builder.Append(quote);
					builder.Append(Table.ConnectionString);
					builder.Append(quote);
					tosub = builder.ToString();
					this.WriteLine(tosub);
				}
			}
			//Set CreateCollectionClass
			if(Table.CreateCollectionClass == true)
			{
				tosub = "Me.Table.CreateCollectionClass = True";
			}
			else
			{
				tosub = "Me.Table.CreateCollectionClass = False";
			}
			this.WriteLine(tosub);
			//Write the table name
			builder = new StringBuilder("Me.Table.Name = ");
			builder.Append(quote);
			builder.Append(Table.Name);
			builder.Append(quote);
			tosub = builder.ToString();
			this.WriteLine(tosub);
			//Write the XmlFileName if it is set
			if(Table.XmlFileName != null)
			{
				builder = new StringBuilder("Me.Table.XmlFileName = ");
				builder.Append(quote);
				builder.Append(Table.XmlFileName);
				builder.Append(quote);
				tosub = builder.ToString();
				this.WriteLine(tosub);
			}
			//Write Each DataField
			foreach(DataField field in Table.Fields)
			{
				//LineBreak For Better Readability
				this.WriteLine();
				//Write Comment For This DataField
				builder = new StringBuilder();
				builder.Append("Field: ");
				builder.Append(field.FieldName);
				this.WriteComment(builder.ToString());
				//Write Instance Of DataField
				tosub = "Field = new DataClassBuilder.Net.Dll.DataField()";
				this.WriteLine(tosub);
				//Create Field Text
				this.WriteFieldProperty("FieldName",field.FieldName);
				this.WriteFieldProperty("Caption",field.Caption);
				this.WriteFieldProperty("DataType",field.DataType);
				this.WriteFieldProperty("DecimalPlaces",field.DecimalPlaces);
				this.WriteFieldProperty("DefaultValue",field.DefaultValue);
				this.WriteFieldProperty("FieldOrdinal",field.FieldOrdinal);
				this.WriteFieldProperty("Index",field.Index);
				this.WriteFieldProperty("IsNullable",field.IsNullable);
				this.WriteFieldProperty("PrimaryKey",field.PrimaryKey);
				this.WriteFieldProperty("Required",field.Required);
				this.WriteFieldProperty("Size",field.Size);
				//Call DataField.Add(...)
				tosub = "Me.Table.Fields.Add(Field)";
				this.WriteLine(tosub);
			}
			//Decrement Intent
			this.Indent = this.Indent - 1;
			//Return Private Sub
			this.WriteLine("End Sub");
			//End Create Table Region
			this.EndRegion();
		}
		
		/// <summary>
		/// Write Custom Code
		/// </summary>
		/// <param name="List">Lines of custom code</param>
		private void WriteCustomCode(ArrayList List)
		{
			foreach (string item in List)
			{
				//Write Line
				this.WriteLine(item, true, false, true);
			}
		}
		
		/// <summary>
		/// This methods builds class source code for each DataTable in each Database
		/// of the DM that is passed in.
		/// </summary>
		/// <param name="DM">DataManager</param>
		/// <returns>True if the classes were written</returns>
		public bool WriteDataClasses(DataManager DM)
		{
			//Test For Validity
			if(this.Validate(DM) == false)
			{return(false);}
			//Create File
			string path = DM.ReturnFullPath(DM.ClassFileName);
			// The Writer is created here, and every WriteLine below depends on it. It is closed
			// only at the end of this method.
			this.CreateFile(path);
			//Write References
			this.WriteReferences(DM.References);
			//Everything Is All Set
			this.WriteLine();
			//Write Namespace
			this.WriteNamespace(DM.NamespaceName);
			//Indent For Inside Namespace
			this.Indent = this.Indent + 1;
			
			//Write Database Code
			foreach(Database DB in DM.Databases)
			{
				//Write Classes
				this.WriteClasses(DB.Tables);
			}

			//Return Indent
			this.WriteLine();
			this.Indent = this.Indent - 1;
			//End Namespace
			this.WriteLine("End Namespace");
			
			//Close File
			this.CloseFile();
			
			//Return True
			return(true);
		}
		
		/// <summary>
		/// Writes out code for all of the variables within a class.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteDataClassVariables(DataTable Table)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder();
			//Get Fields
			foreach(DataField field in Table.Fields)
			{
				//Skip Fields If Excluded
				if(field.Exclude == false)
				{
					//Check If DataType Is NotSupported
					if(DataManager.IsSupported(field.DataType))
					{
						//Write FieldLine
						builder = new StringBuilder("Private ");
						// Backing fields are named by prefix plus lowercased field name, e.g. a
						// String field "Name" becomes strname. CloneField, LoadField,
						// CreateGetText and CreateSetText build the same name and must stay in
						// step with this.
						builder.Append(" ");
						builder.Append(this.AbbreviateDataType(field.DataType));
						builder.Append(field.FieldName.ToLower());
						builder.Append(" As ");
						builder.Append(this.ConvertDataType(field.DataType));
						this.WriteLine(builder.ToString());
					}
				}
			}
			//Add Delete Field
			if(Table.HasPrimaryKey == true)
			{
				//Write FieldLine
				builder = new StringBuilder("Private ");
				builder.Append(" ");
				builder.Append(this.AbbreviateDataType(DataManager.DataTypes.Boolean));
				builder.Append("delete");
				builder.Append(" As ");
				builder.Append(this.ConvertDataType(DataManager.DataTypes.Boolean));
				this.WriteLine(builder.ToString());
			}
			//InitialClassName
			string initialobjectname = this.NewObjectName(Table.ClassName, true, "objinitial", false);
			//Initial
			builder = new StringBuilder("Private ");
			builder.Append(initialobjectname);
			builder.Append(" As ");
			builder.Append(Table.ClassName);
			this.WriteLine(builder.ToString());
            //DataTable
            this.WriteLine("Private dttable As DataClassBuilder.Net.Dll.DataTable");
		}

		/// <summary>
		/// This will write out the "Constructor Database" code for the Constructors region.
		/// </summary>
		/// <param name="ClassName">Name of the class</param>
		private void WriteDatabaseConstructor(string ClassName)
		{
			//Write Database Constructor
			this.BeginRegion("Database Constructor");
			string databaseconstructor = this.DatabaseConstructor();
			this.WriteLine(databaseconstructor);
			this.WriteLine("End Sub");
			this.EndRegion();
			this.WriteLine();
		}

		/// <summary>
		/// This will write out text for the delete changes section of the Property Get
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteDeleteChanges(DataTable Table)
		{
			this.WriteLine();
			if(Table.HasPrimaryKey == true)
			{
				
				this.WriteComment("If Delete = True");
				this.WriteLine("If Me.Delete = True Then");

				//Indent
				this.Indent = this.Indent + 1;
				this.WriteLine();
				//Comment
				this.WriteComment("Delete Counts As A Change");
				//Write
				this.WriteLine("Return True");
				//Indent
				this.Indent = this.Indent - 1;
				this.WriteLine();
				//Write
				this.WriteLine("End If");
				this.WriteLine();
				
			}
		}

		/// <summary>
		/// This will write out code to load this object with all available fields and if it is a new
		/// record to also set the new primary key
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteExportToDataRowMethod(DataTable Table)
		{
			//Initialize
			string textline = null;

			//Begin Method Call
			this.BeginRegion("ExportToDataRow()");
			// Rebuilds Me.Table.Rows as a single row, so the exported row is always at index 0.
			textline = "Public Function ExportToDataRow() As DataClassBuilder.Net.Dll.DataRow Implements IDataClass.ExportToDataRow";
			this.WriteLine(textline);
			//Indent 
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Comment
			this.WriteComment("Recreate Me.Table.Rows Collection");
			//Create New Table For Rows
			this.WriteLine("Me.Table.Rows = new DataRowsCollection()");
			this.WriteLine();
			//Comment
			this.WriteComment("Create DataRow For This Object");
			//Create A DataRow and Clone This Tables Fields
			this.WriteLine("Dim Row As DataClassBuilder.Net.Dll.DataRow = new DataClassBuilder.Net.Dll.DataRow(Me.Table)");
			// The row gets its own clone of the field list, so updating its values does not alter
			// Me.Table.Fields.
			this.WriteLine("Row.Fields = Me.Table.Fields.Clone()");
			this.WriteLine();
			//Comment
			this.WriteComment("Set Parent Table");
			//Create DataRow For This Object
			this.WriteLine("Row.ParentTable = Me.Table");
			this.WriteLine();
			//Comment
			this.WriteComment("Update Each Field");
			this.WriteLine();
			//New Row
			DataRow newrow = new DataRow(Table);
			//Write Each Field
			foreach(DataField field in Table.Fields)
			{
				//Skip Over Excluded And NotSupported
				if(field.Exclude == false && DataManager.IsSupported(field.DataType))
				{
					//Create Line: "Row.Value.UpdateFieldValue(_current.FieldName.ToString())"
					this.WriteComment(field.FieldName);
					// Non-numeric values are wrapped in an "Is Not Nothing" check before ToString
					// is called on them. Numeric and Boolean properties, which VB's Is does not
					// accept, are written without the guard.
					if (newrow.IsNumericDataType(field.DataType) == false && this.ConvertDataType(field.DataType) != "Boolean")
					{
						textline = this.NullField(field);
						this.WriteLine(textline);
						// The Indent raised here is matched by the identical test below, which
						// lowers it and closes the If.
						this.Indent = this.Indent + 1;
					}
					textline = this.UpdateLine(field);
					this.WriteLine(textline);
					if (newrow.IsNumericDataType(field.DataType) == false && this.ConvertDataType(field.DataType) != "Boolean")
					{
					// Restores the Indent raised by the matching test above.
					this.Indent = this.Indent - 1;
					this.WriteLine("End If");
					}
					this.WriteLine();
				}
			}
			//Update "Delete" Field If This Table Has A Primary Key
			if(Table.HasPrimaryKey == true)
			{
				//Comment
				this.WriteComment("Set Row.Delete");
				//Create Line: Row.Delete = Me.Delete
				this.WriteLine("Row.Delete = Me.Delete");
			}
			this.WriteLine();
			//Create Comment For Add To Collection
			this.WriteComment("Add Row To Me.Table.Rows Collection");
			//Create Add Statement
			this.WriteLine("Me.Table.Rows.Add(Row)");
			this.WriteLine();
			//Create Comment For Return
			this.WriteComment("Return Row");
			//Return Row
			this.WriteLine("return Row");
			this.WriteLine();
			//Decrement Indent
			this.Indent = this.Indent - 1;
			//Write End Function
			this.WriteLine("End Function");
			//EndRegion
			this.EndRegion();
		}

		/// <summary>
		/// This method will write out field changes for the property Get.
		/// </summary>
		/// <param name="Field">DataField to compare</param>
		/// <param name="Table">DataTable</param>
		private void WriteFieldChangesGet(DataField Field, DataTable Table)
		{
			//Test If Supported And Not Excluded
			if(Field.Exclude == false && DataManager.IsSupported(Field.DataType))
			{
				this.WriteLine();
				//Create _current Object Name
				string objectname = this.NewObjectName(Table.ClassName, false, "Initial", false);
				//Create Comment
				StringBuilder builder=new StringBuilder("If ");
				builder.Append(Field.FieldName);
				builder.Append(" Changed");
				this.WriteComment(builder.ToString());
				//Create If Statement
				builder=new StringBuilder();
				builder.Append("If Me.");
				builder.Append(Field.FieldName);
				builder.Append(" <> ");
				builder.Append(objectname);
				builder.Append(".");
				builder.Append(Field.FieldName);
				builder.Append(" Then");
				this.WriteLine(builder.ToString());
				this.Indent = this.Indent + 1;
				//Create Comment
				builder=new StringBuilder(Field.FieldName);
				builder.Append(" Changed");
				this.WriteComment(builder.ToString());
				this.WriteLine("Return True");
				//Unindent
				this.Indent = this.Indent - 1;
				this.WriteLine("End If");
			}
		}

		/// <summary>
		/// This method will write out the FieldHasChanges method.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteFieldHasChangesMethod(DataTable Table)
		{
			//Begin Method
			this.BeginRegion("FieldHasChanges(ByVal FieldName As String, ByVal FieldValue As String)");
			string tosub = "Public Function FieldHasChanges(ByVal FieldName As String, ByVal FieldValue As String) As Boolean";
			this.WriteLine(tosub);
			//Indent For Internal Code
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Create IfStatement To Test For Initial Object
			this.WriteComment("If The InitialObject Is Not Loaded");
			// A record whose Initial object was never set (never loaded) reports every field as
			// changed. This lets ExportToDataRow flag all fields of a new record for saving.
			tosub = this.IfInitialObjectIsNull(Table);
			this.WriteLine(tosub);
			this.Indent = this.Indent + 1;
			this.WriteComment("This Field Has Changes Since It Must Be A");
			this.WriteComment("New Record Since It Was Never Loaded");
			tosub = "Return True";
			this.WriteLine(tosub);
			this.Indent = this.Indent - 1;
			this.WriteLine("End If");
			this.WriteLine();
			//Done With Intitial Object
			this.WriteComment("Determine Which Field Is Passed In");
			//Create Select Case
			tosub = " Select Case FieldName.ToLower()";
			this.WriteLine(tosub);
			//Indent By One
			this.Indent = this.Indent + 1;
			//Create Cases
			foreach(DataField field in Table.Fields)
			{
				if(field.Exclude == false && DataManager.IsSupported(field.DataType))
				{
					//Create Case Lines
					tosub = this.CaseString(field.FieldName.ToLower());
					this.WriteLine(tosub);
					this.Indent = this.Indent + 1;
					//Create If
					tosub = this.IfFieldHasChanges(field.FieldName, Table.ClassName);
					this.WriteLine(tosub);
					this.Indent = this.Indent + 1;
					//Return True If Changes
					this.WriteLine("Return True");
					//End If
					this.Indent = this.Indent - 1;
					this.WriteLine("End If");
					//Exit Function
					tosub = "Exit Function";
					// After a case's If finds no difference, Exit Function leaves with the
					// function's default return value rather than falling to the Return False
					// below.
					this.WriteLine(tosub);
					//Return Current Indent
					this.Indent = this.Indent - 1;
				}
			}
			//Unindent
			this.Indent = this.Indent - 1;
			//End Case
			this.WriteLine("End Select");
			//Write Return (No Changes)
			this.WriteLine();
			this.WriteComment("Return False");
			tosub = "Return False";
			this.WriteLine(tosub);
			//Return Indent
			this.Indent = this.Indent - 1;
			//End Method
			this.WriteLine("End Function");
			//EndRegion
			this.EndRegion();
		}
		
		/// <summary>
		/// Writes a line for each parameter passed.
		/// </summary>
		/// <param name="PropertyName">Property Name</param>
		/// <param name="PropertyValue">Property Value to be placed inside of quotes, in "", each time it is used.</param>
		private void WriteFieldProperty(string PropertyName, string PropertyValue)
		{
			//Create StringBuilder
			char quote = (char)34;
			StringBuilder builder=new StringBuilder("Field.");
			builder.Append(PropertyName);
			builder.Append(" = ");
			builder.Append(quote);
			builder.Append(PropertyValue);
			builder.Append(quote);
			//Write Line
			this.WriteLine(builder.ToString());
		}

		/// <summary>
		/// Writes a DataField Property that uses an Enumeration.
		/// </summary>
		/// <param name="PropertyName">Property Name</param>
		/// <param name="DataType">Enumeration to be placed into property.</param>
		private void WriteFieldProperty(string PropertyName, DataManager.DataTypes DataType)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("Field.");
			builder.Append(PropertyName);
			builder.Append(" = DataClassBuilder.Net.Dll.DataManager.DataTypes.");
			// Enum.ToString gives the member name, e.g. String, so the generated line names the
			// same member of the library's enum.
			builder.Append(DataType.ToString());
			//Write Line
			this.WriteLine(builder.ToString());
		}

		/// <summary>
		/// Writes a line for each parameter passed.
		/// </summary>
		/// <param name="PropertyName">Property Name</param>
		/// <param name="PropertyValue">Property Value</param>
		private void WriteFieldProperty(string PropertyName, int PropertyValue)
		{
			//Create StringBuilder
			StringBuilder builder=new StringBuilder("Field.");
			builder.Append(PropertyName);
			builder.Append(" = ");
			builder.Append(PropertyValue);
			//Write Line
			this.WriteLine(builder.ToString());
		}

		/// <summary>
		/// Writes a line for each parameter passed.
		/// </summary>
		/// <param name="PropertyName">Property Name</param>
		/// <param name="PropertyValue">Property Value</param>
		private void WriteFieldProperty(string PropertyName, bool PropertyValue)
		{
			//Create StringBuilder
			StringBuilder builder = new StringBuilder("Field.");
			builder.Append(PropertyName);
			builder.Append(" = ");
			// Boolean.ToString gives "True" or "False". It is lowercased here before being
			// written.
			builder.Append(PropertyValue.ToString().ToLower());
			//Write Line
			this.WriteLine(builder.ToString());
		}

		/// <summary>
		/// This methods will return true if the DataField can be read.
		/// </summary>
		/// <param name="Field">DataField to test</param>
		/// <returns>True for ReadOnly and ReadWrite fields</returns>
		private bool WriteGet(DataField Field)
		{
			// ReadOnly and ReadWrite fields get a Get block. WriteOnly and any other mode do not.
			if(Field.AccessMode == DataManager.AccessMode.ReadOnly)
				{
					return(true);
				}
			else if(Field.AccessMode == DataManager.AccessMode.ReadWrite)
				{
					return(true);
				}
			else
			{
				return(false);
			}
			
		}
		
		/// <summary>
		/// This method will write out code for the GetIndex method.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteGetIndex(DataTable Table)
		{
			//Initialize
			string converteddatatype = this.ConvertDataType(Table.PrimaryKey.DataType);
			string fieldname = Table.PrimaryKey.FieldName;
			//Region Header
			string regionheader = this.GetIndexRegion(converteddatatype, fieldname);
			//Begin Region
			this.BeginRegion(regionheader);
			//Function Header
			string funcheader = this.GetIndexDeclaration(converteddatatype,fieldname);
			//Write Declaration
			this.WriteLine(funcheader);
			//Indent By One
			this.Indent = this.Indent + 1;
			//Write Body
			this.WriteLine();
			//Initial Value
			this.WriteComment("Initial Value");
			// Starts at -1 and is incremented before the comparison, so the first item in the list
			// reports index 0. A key that is never matched returns -1.
			this.WriteLine("Dim Index As Integer = -1");
			this.WriteLine();
			//Declare _current object
			string objectname = this.NewObjectName(Table.ClassName,false,"Object",true);
			StringBuilder builder=new StringBuilder("Dim ");
			builder.Append(objectname);
			builder.Append(" As ");
			builder.Append(Table.ClassName);
			string declare = builder.ToString();
			this.WriteComment("Create Object To Iterate Collection");
			this.WriteLine(declare);
			this.WriteLine();
			//Write For Each
			this.WriteComment("Check Each Item");
			string foreachstring = this.CreateForEach(Table);
			this.WriteLine(foreachstring);
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write Index Count
			this.WriteComment("Increment Index");
			this.WriteLine("Index = Index + 1");
			this.WriteLine();
			//Write If
			this.WriteComment("Check This Item");
			string comparestring = this.GetCompareLine(Table,fieldname);
			this.WriteLine(comparestring);
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write Comment
			this.WriteComment("Return Index");
			this.WriteLine("Return Index");
			//End If
			this.Indent = this.Indent - 1;
			this.WriteLine();
			this.WriteLine("End If");
			//Next
			this.Indent = this.Indent - 1;
			this.WriteLine();
			this.WriteLine("Next");
			this.WriteLine();
			//Write Comment
			this.WriteComment("Return Not Found (-1)");
			this.WriteLine("Return -1");
			this.WriteLine();
			//End Sub
			this.Indent = this.Indent - 1;
			this.WriteLine("End Function");
			//End Region
            this.EndRegion();
            this.WriteLine();
		}

		/// <summary>
		/// This method will write out code for the Index property.
		/// </summary>
		/// <param name="ClassName">Name of the class</param>
		private void WriteIndexProperty(string ClassName)
		{
			this.WriteLine();
			//Indent
			this.Indent = this.Indent + 1;

			//Write BeginRegion
			this.BeginRegion("Item As IDataClass Implements IDataClass.Item");
			//Declare Variable Text
			string text = "Public ReadOnly Property Item(Index As Integer) As IDataClass Implements IDataClassCollection.Item";
			//Write PropertyLine
			this.WriteLine(text);
			//Indent
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write Get
			this.WriteLine("Get");
			//Indent
			this.Indent = this.Indent + 1;
			// The index goes straight to the underlying list, so an out-of-range Index raises the
			// list's own exception in the generated code.
			this.WriteLine("Return Me.List(Index)");
			//Decrement Indent
			this.Indent = this.Indent - 1;
			this.WriteLine("End Get");
			//Decrement Indent
			this.Indent = this.Indent - 1;
			this.WriteLine();
			//Write End Property
			this.WriteLine("End Property");
			//EndRegion
			this.EndRegion();
		}

		/// <summary>
		/// This method will write out the InitialChanges for the Changes property Get.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteInitialChanges(DataTable Table)
		{
			this.WriteLine();
			//Declare Object Name
			string objectname = this.NewObjectName(Table.ClassName,false,"Initial",false);
			//Write Comment
			this.WriteComment("If This Is A New Record");
			//Write If
			StringBuilder builder=new StringBuilder("If ");
			builder.Append(objectname);
			builder.Append(" Is Nothing Then");
			string ifis = builder.ToString();
			this.WriteLine(ifis);
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write Comment
			this.WriteComment("Always True For New Records");
			//Write Return
			this.WriteLine("Return True");
			this.WriteLine();
			//Write End If
			this.Indent = this.Indent - 1;
			this.WriteLine("End If");
		}

		/// <summary>
		/// Write Line
		/// </summary>
		internal void WriteLine(string LineText, bool NewLine, bool SkipText, bool SkipIndent)
		{
			//Indent String
            string textline = null;
			// With SkipText set, only the newline is written, giving a blank line. LineText may
			// then be null.
			if(SkipText == false)
			{
                textline = LineText;
                // SkipIndent lets lines keep their own leading whitespace. Custom code is written
                // this way so it is not indented twice.
                if (SkipIndent == false)
                {
                    textline = this.IndentString(LineText);
                }
                //Write Line
                this.Writer.Write(textline);
			}
			if(NewLine == true)
			{
                //Write Line
                this.Writer.Write(this.Writer.NewLine);
			}
		}

		/// <summary>
		/// Write Line
		/// </summary>
		internal void WriteLine(string LineText, bool NewLine, bool SkipText)
		{
			this.WriteLine(LineText, NewLine, SkipText, false);
		}

		/// <summary>
		/// Write Line
		/// </summary>
		internal void WriteLine(string LineText, bool NewLine)
		{
			//Write Text
			this.WriteLine(LineText, NewLine, false, false);
		}

		/// <summary>
		/// Write Line
		/// </summary>
		internal void WriteLine(string LineText)
		{
			this.WriteLine(LineText, true, false, false);
		}

		/// <summary>
		/// WriteLine
		/// </summary>
		internal void WriteLine()
		{
			//Write Line
			this.WriteLine(null, true, true, false);
		}

		/// <summary>
		/// This method will write the BeginRegion for the Load(DataRow) method.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteLoadMethodDataRow(DataTable Table)
		{
			//BeginRegion
			this.BeginRegion("Load(Row As DataClassBuilder.Net.Dll.DataRow)");
			string loadmethod = "Public Sub Load(Row As DataClassBuilder.Net.Dll.DataRow)";
			this.WriteLine(loadmethod);
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write Comment
			this.WriteComment("Load Each Field");
			//Write LoadFields
			foreach(DataField field in Table.Fields)
			{
				//Make Sure That This Field Is Not Excluded And Is A Supported DataType
				if(field.Exclude == false && DataManager.IsSupported(field.DataType))
				{
					loadmethod = this.LoadField(field);
					this.WriteLine(loadmethod);
				}
			}
			this.WriteLine ();
			//Write Clone
			string objectname = this.NewObjectName(Table.ClassName, false, "Initial", false);
			// The snapshot is taken only after every field is loaded, so the Initial copy matches
			// the loaded values and Changes reads False straight after Load.
			this.WriteComment("Clone This Object Into InitialObject For Changes Comparison");
			StringBuilder builder=new StringBuilder("Me.");
			builder.Append(objectname);
			builder.Append(" = Me.Clone()");
			this.WriteLine(builder.ToString());
			this.WriteLine();
			//Write End Sub
			this.Indent = this.Indent - 1;
			this.WriteLine("End Sub");
			//EndRegion
			this.EndRegion();
			this.WriteLine();
		}

		/// <summary>
		/// This method writes out the Load(SQL As String, DBConnector As AccessDatabaseConnector) method.
		/// </summary>
		private void WriteLoadMethodSQL()
		{
			//Write Load(SQL As String, DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector)
			this.BeginRegion("Load(SQL As String, DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector)");
			string line = "Public Sub Load(SQL As String, DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector)";
			this.WriteLine(line);
			//Indent
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write _current Rows = DBConnector.LoadDataRows(Table, SQL)
			this.WriteComment("Load DataRows");
			line = "Me.Table.Rows = DBConnector.LoadDataRows(Me.Table, SQL)";
			this.WriteLine(line);
			this.WriteLine();
			//Write If
			this.WriteComment("Test For A Valid Row");
			// Only the first returned row is loaded. An empty result leaves the object as it was
			// and does not refresh the Initial snapshot.
			line = "If Me.Table.Rows.Count > 0 Then";
			this.WriteLine(line);
			//Indent
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write LoadCall
			this.WriteComment("Call Load Method");
			line = "Me.Load(Me.Table.Rows(0))";
			this.WriteLine(line);
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			this.WriteLine("End If");
			//Write End Sub
			this.WriteLine();
			this.Indent = this.Indent - 1;
			this.WriteLine("End Sub");
			//EndRegion
			this.EndRegion();
			this.WriteLine();
		}
		
		/// <summary>
		/// This method writes out the Load(FieldName As String, FieldValue As String, DBConnector As Database) method.
		/// </summary>
		private void WriteLoadMethodField()
		{
			//Write Load(FieldName As String, FieldValue As String, DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector) 
            this.BeginRegion("Load(FieldName As String, FieldValue As String, DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector)");
			string line = "Public Sub Load(FieldName As String, FieldValue As String, DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector)"; 
			this.WriteLine(line);
			//Indent
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write Generate SQL Code
			this.WriteComment("Create SQL Statement");
			// Builds the SELECT through the table's SQLGenerator, then loads through the SQL
			// overload.
			line = "Dim SQL As String = Me.Table.SQLGenerator.CreateSelectSQL(Me.Table, FieldName, FieldValue)";
			this.WriteLine(line);
			this.WriteLine();
			//Write LoadCall
			this.WriteComment("Call Load Method");
			line = "Me.Load(SQL, DBConnector)";
			this.WriteLine(line);
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			//Write End Sub
			this.WriteLine("End Sub");
			//EndRegion
			this.EndRegion();
			this.WriteLine();
		}

		/// <summary>
		/// This method will write out the Load(...) methods that are defined in IDataClass.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteLoadMethods(DataTable Table)
		{
			//Write Load(Row As DataClassBuilder.Net.Dll.DataRow)
			this.BeginRegion("Load(Row As DataClassBuilder.Net.Dll.DataRow) +2 overrides");
			//Indent
			this.WriteLine();
			this.Indent = this.Indent + 1;

			//Write Out The Seperate Load(...) Methods
			this.WriteLoadMethodDataRow(Table);
			this.WriteLoadMethodSQL();
			this.WriteLoadMethodField();

			//Return Indent
			this.Indent = this.Indent - 1;
			//EndRegion
			this.EndRegion();
		}
		
		/// <summary>
		/// This method will write out code for the methods.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteMethods(DataTable Table)
		{
			//Write Out Region and write
			this.BeginRegion("Methods");
			this.WriteLine();
			this.Indent = this.Indent + 1;
			//Write DataClass Methods
			this.BeginRegion("DataClass Methods");
			this.Indent = this.Indent + 1;
			this.WriteLine();

			//Clone
			this.WriteCloneMethod(Table);
			this.WriteLine();
			//Write CreateTable
			this.WriteCreateTableMethod(Table);
			this.WriteLine();
			//Write Export To DataRow
			this.WriteExportToDataRowMethod(Table);
			this.WriteLine();
			//Write FieldHasChanges
			this.WriteFieldHasChangesMethod(Table);
			this.WriteLine();
			//Write LoadMethods
			this.WriteLoadMethods(Table);
			this.WriteLine();
			//Write Save
			this.WriteSaveMethod();
			
			//Subtract Indent
			this.Indent = this.Indent - 1;
			this.WriteLine();
			this.EndRegion();
			this.WriteLine();

			//Write Custom Methods
			this.BeginRegion("Custom Methods");
			//Declare List
			if(this.CustomCode != null)
			{
				DataManager.ClassReadingMode readingmode = DataManager.ClassReadingMode.MethodsMode;
				ArrayList list = this.CustomCode.GenerateList(Table.ClassName, readingmode);
				//Write Out Custom Code
				this.WriteCustomCode(list);
			}
			this.EndRegion();
			this.WriteLine();

			//Return
			this.Indent = this.Indent - 1;
			this.EndRegion();
		}
		
		/// <summary>
		/// Namespace
		/// </summary>
		/// <param name="Namespace">Name of the namespace</param>
		private void WriteNamespace(string Namespace)
		{
			//Create Namespace
			StringBuilder builder=new StringBuilder("Namespace ");
			builder.Append(Namespace);
			this.WriteLine(builder.ToString());
		}
		
		/// <summary>
		/// This method will write out code for the Private Variables.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WritePrivateVariables(DataTable Table)
		{
			//Begin Private Variables Region
			this.BeginRegion("Private Variables");
			this.WriteLine();
			this.Indent = this.Indent + 1;
			//DataClass Private Vairables
			this.BeginRegion("DataClass Private Variables");
			this.WriteDataClassVariables(Table);
			this.EndRegion();
			this.WriteLine();
			//Custom Private Variables
			this.BeginRegion("Custom Private Variables");
			//Declare List
			if(this.CustomCode != null)
			{
				DataManager.ClassReadingMode readingmode = DataManager.ClassReadingMode.PrivateVariablesMode;
				ArrayList list = this.CustomCode.GenerateList(Table.ClassName, readingmode);
				//Write Out Custom Code
				this.WriteCustomCode(list);
			}
			this.EndRegion();
			this.WriteLine();
			//Write End Region
			this.Indent = this.Indent - 1;
			this.EndRegion();
		}
		
		/// <summary>
		/// This method will write out code for the properties.
		/// </summary>
		/// <param name="Table">DataTable</param>
		private void WriteProperties(DataTable Table)
		{
			//Declare List To Hold Custom Code
			ArrayList list = null;
			//Begin Properties Region
			this.BeginRegion("Properties");
			this.WriteLine();
			//Indent Again For Inside Code
			this.Indent = this.Indent + 1;
			//Write Region For DataClass Properties
			this.BeginRegion("DataClass Properties");
			//Write Properties For Each Field
			foreach(DataField field in Table.Fields)
			{
				//Dont Write The DataField If Exclude Is True;
				if((field.Exclude == false) && DataManager.IsSupported(field.DataType))
				{
					this.WriteProperty(field,false,false);
				}
			}

			//Write Changes Property
			DataField changesfield = new DataField();
			changesfield.FieldName = "Changes";
			changesfield.DataType = DataManager.DataTypes.Boolean;
			changesfield.AccessMode = DataManager.AccessMode.ReadWrite;
			changesfield.Scope = DataManager.Scope.Public;
			this.WriteChangesProperty(Table,changesfield);

			//Write Initial Property
			string intialobjectstring = this.NewObjectName(Table.ClassName, false, "Initial", false);
			DataField intialfield = new DataField();
			intialfield.FieldName = intialobjectstring;
			intialfield.DataType = DataManager.DataTypes.Custom;
			intialfield.AccessMode = DataManager.AccessMode.ReadWrite;
			intialfield.Scope = DataManager.Scope.Public;
			this.WriteProperty(intialfield, Table.ClassName ,false,false);

			//Write Delete Property
			if(Table.HasPrimaryKey == true)
			{
				DataField deletefield = new DataField();
				deletefield.FieldName = "Delete";
				deletefield.DataType = DataManager.DataTypes.Boolean;
				deletefield.AccessMode = DataManager.AccessMode.ReadWrite;
				deletefield.Scope = DataManager.Scope.Public;
				this.WriteProperty(deletefield,true,false);
			}
			
			//Write Property For "Table"
			DataField tablefield = new DataField();
			tablefield.FieldName = "Table";
			tablefield.DataType = DataManager.DataTypes.DataTable;
			tablefield.AccessMode = DataManager.AccessMode.ReadWrite;
			tablefield.Scope = DataManager.Scope.Public;
			this.WriteProperty(tablefield, true,false);
			//Write ALine
			this.WriteLine();
			//Write End Region
			this.EndRegion();
			this.WriteLine();
			//Write Custom Properties
			this.BeginRegion("Custom Properties");
			//Declare List
			if(this.CustomCode != null)
			{
				DataManager.ClassReadingMode readingmode = DataManager.ClassReadingMode.PropertiesMode;
				list = this.CustomCode.GenerateList(Table.ClassName, readingmode);
				//Write Out Custom Code
				this.WriteCustomCode(list);
			}
			this.EndRegion();
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			this.EndRegion();
		}

		/// <summary>
		/// Writes a "Property label" followed by a "Get And or Set label" depending on the DataField.
		/// </summary>
		/// <param name="field">DataField to write</param>
		/// <param name="implementIDataClass">True writes the "Implements IDataClass.(Prop Name)" command</param>
		private void WriteProperty(DataField field, bool implementIDataClass, bool implementIDataClassCollection)
		{
			//Convert DataType
			string converted = this.ConvertDataType(field.DataType);
			//PassDataType
			this.WriteProperty(field,converted, implementIDataClass, implementIDataClassCollection);
		}

		/// <summary>
		/// Writes a "Property label" followed by a "Get And or Set label" depending on the DataField.
		/// </summary>
		/// <param name="field">DataField to write</param>
		/// <param name="implementIDataClass">True writes the "Implements IDataClass.(Prop Name)" command</param>
		private void WriteProperty(DataField field, string dataType, bool implementIDataClass, bool implementIDataClassCollection)
		{
			//Initialize
			string text = null;
			string regiontext = null;
			//Indent Labels For Writing Out Text
			this.WriteLine();
			this.Indent = this.Indent + 1;
			//Write Region
			regiontext = this.GetRegionLine(field, dataType);
			this.BeginRegion(regiontext);
			//Write PropertyLine
			text = this.GetPropertyLine(field,dataType,implementIDataClass, implementIDataClassCollection);
			this.WriteLine(text);
			//Indent Labels For Writing Out Text From Property
			this.Indent = this.Indent + 1;
			if(this.WriteGet(field) == true)
			{
				this.WriteLine("Get");
				this.Indent = this.Indent + 1;
				//Return Text
				text =this.CreateGetText(field);
				this.WriteLine(text);
				this.Indent = this.Indent - 1;
				this.WriteLine("End Get");
			}
			if(this.WriteSet(field) == true)
			{
				this.WriteLine("Set");
				this.Indent = this.Indent + 1;
				text = this.CreateSetText(field);
				this.WriteLine(text);
				this.Indent = this.Indent - 1;
				this.WriteLine("End Set");
			}
			//Return Indent Back To Its Current Level
			this.Indent = this.Indent - 1;
			//Write End Property
			this.WriteLine("End Property");
			//EndRegion
			this.EndRegion();
			//Return Current Indent
			this.Indent = this.Indent - 1;
		}

		/// <summary>
		/// Write Reference
		/// </summary>
		/// <param name="Ref">Reference to write</param>
		private void WriteReference(Reference Ref)
		{
			//Get Reference
			string reference = null;
			reference = this.GetReferenceLine(Ref);
			this.WriteLine(reference);
		}

		/// <summary>
		/// Write References
		/// </summary>
		/// <param name="References">References to write</param>
		private void WriteReferences(ReferencesSet References)
		{
			//Declare Loop
			foreach(Reference reference in References)
			{
				//Write Reference
				this.WriteReference(reference);
			}
		}

		/// <summary>
		/// This method will write out code for the Save method.
		/// </summary>
		private void WriteSaveMethod()
		{
			//Begin Method
			this.BeginRegion("Save(DataClassBuilder.Net.Dll.AccessDatabaseConnector DBConnector");
			string savemethod = "Public Function Save(DBConnector As DataClassBuilder.Net.Dll.AccessDatabaseConnector) As Boolean";
			// The generated Save first checks Changes. An unchanged record returns True and never
			// touches the database, so the SaveChanges call below only runs when there are
			// changes.
			this.WriteLine(savemethod);
			this.Indent = this.Indent + 1;
			this.WriteLine();
			//Write Changes If
			this.WriteComment("Return True If There Are No Changes");
			savemethod = "If Me.Changes = False Then";
			this.WriteLine(savemethod);
			this.WriteLine();
			this.Indent = this.Indent + 1;

			//Write Comment: Return True
			this.WriteComment("Return True");
			this.WriteLine("Return True");
			//Decrement Intent
			this.Indent = this.Indent - 1;
			this.WriteLine();
			//Write End If
			this.WriteLine("End If");
			this.WriteLine();

			//Write Comment: Is Save Successful
			this.WriteComment ("Is Save Successful");
			//Write Success Variable
			this.WriteLine("Dim Success As Boolean");
			this.WriteLine();

			//Declare Initial Value
			this.WriteComment("Initial Value");
			this.WriteLine("Success = False");
			this.WriteLine();
			
			//Write Comment: Refresh Table.Rows
			this.WriteComment ("Call ExportToDataRow() Method To Update Me.Table.Rows[0]");
			//Write Refresh Table.Rows
			this.WriteLine("Me.ExportToDataRow()");
			this.WriteLine();
			
			//Write Comment: Save Changes
			this.WriteComment ("Save Changes");
			//Write Save Changes
			this.WriteLine("success = DBConnector.SaveChanges(Me.Table)");
			this.WriteLine();
			
			//Write Comment: If Save Was Successful
			this.WriteComment("If Save Was Successful");
			//Write If
			this.WriteLine("If Success = True Then");
			this.Indent = this.Indent + 1;
			this.WriteLine();

			//Write Comment: Set Changes To False (Clone Initial Object)
			this.WriteComment("Set Changes To False (Clone Initial Object)");
			//Write Assignment
			this.WriteLine("Me.Changes = False");
			this.WriteLine();
			this.Indent = this.Indent - 1;
			//Write End If
			this.WriteLine("End If");
			this.WriteLine();
			//Write Comment: Return Success
			this.WriteComment("Return Success");
			//Write Return Success
			this.WriteLine("Return success");
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			//Write End Function
			this.WriteLine("End Function");
			this.EndRegion();
		}

		/// <summary>
		/// This methods will return true if the DataField can be written.
		/// </summary>
		/// <param name="Field">DataField to test</param>
		/// <returns>True for WriteOnly and ReadWrite fields</returns>
		private bool WriteSet(DataField Field)
		{
			// WriteOnly and ReadWrite fields get a Set block. ReadOnly and any other mode do not.
			if(Field.AccessMode == DataManager.AccessMode.WriteOnly)
				{
					return(true);
				}
			else if(Field.AccessMode == DataManager.AccessMode.ReadWrite)
				{
					return(true);
				}
			else
			{
				return(false);
			}
			
		}

		/// <summary>
		/// This will write out the "Constructor -> XML" code for the Constructors region.
		/// </summary>
		/// <param name="ClassName">Name of the class</param>
		private void WriteXmlConstructor(string ClassName)
		{
			//Write Xml Constructor
			string xmlconstructor = this.XmlConstructor(ClassName);
			this.BeginRegion("Xml Constructor");
			this.WriteLine(xmlconstructor);
			this.Indent = this.Indent + 1;
			this.WriteLine();
			this.WriteComment("Create XmlLoader");
			this.WriteLine("Dim Loader As DataClassBuilder.Net.Dll.XmlLoader = new DataClassBuilder.Net.Dll.XmlLoader()");
			this.WriteLine();
			this.WriteComment("Load This Table");
			this.WriteLine("Me.Table = Loader.LoadDataTable(XmlFileName,TableName,LoadRowData)");
			this.WriteLine();
			//Return Indent
			this.Indent = this.Indent - 1;
			this.WriteLine("End Sub");
			this.EndRegion();
			this.WriteLine();
		}

		/// <summary>
		/// Writes first lines of Xml Constructor
		/// </summary>
		/// <returns>String</returns>
		private string XmlConstructor(string ClassName)
		{
			return "Public Sub New(XmlFileName As String, TableName As String, LoadRowData As Boolean)";
		}
	}
}
