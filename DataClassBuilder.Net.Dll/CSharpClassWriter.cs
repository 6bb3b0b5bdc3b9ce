/*
 * Generates C# source for data classes from the tables of a DataManager and writes it line by line
 * into one class file. WriteDataClasses checks the input through a VBNetClassWriter, opens the
 * file and goes through every table of every database; WriteClass lays each class out in four
 * sections, and WriteSection hands each section's generated part to a dedicated writer method. All
 * text goes through WriteLine, which indents by the shared Indent value; BeginBlock and EndBlock
 * raise and lower that value around braces, so they must always be called in pairs. The Writer
 * field exists only while WriteDataClasses runs. The CreateTableFromXml, CreateTableFromDatabase
 * and HardCodeCreateTable flags must be set before that call, because WriteConstructors reads
 * them.
 */
namespace DataClassBuilder.Net.Dll
{
    using System;
    using System.IO;

    /// <summary>
    /// Writes data classes in C#: what VBNetClassWriter writes in VB.NET, with the same regions,
    /// members and method bodies. The checks, the type prefixes of the private variables, the
    /// data type mapping and the scopes (internal for VB's Friend) come from VBNetClassWriter, so
    /// both languages agree.
    /// </summary>
    internal class CSharpClassWriter
    {
        #region Private Variables
        /// <summary>
        /// Fully qualified type names that are written into the generated code exactly as they
        /// stand.
        /// </summary>
        private const string DataTableType = "DataClassBuilder.Net.Dll.DataTable";
        private const string DataRowType = "DataClassBuilder.Net.Dll.DataRow";
        private const string DataFieldType = "DataClassBuilder.Net.Dll.DataField";
        /// <summary>
        /// A complete parameter declaration, type and name together. It is pasted into both the
        /// region text and the signature of Save and the two SQL Load overloads, so all of them get
        /// the same parameter name, DBConnector.
        /// </summary>
        private const string ConnectorParameter = "DataClassBuilder.Net.Dll.AccessDatabaseConnector DBConnector";

        private bool businessobjectpass;
        private bool createtablefromdatabase;
        private bool createtablefromxml;
        private string failedreason;
        private bool hardcodecreatetable;
        /// <summary>
        /// Counts nesting levels. WriteLine turns each level into four spaces.
        /// </summary>
        private int indent;
        /// <summary>
        /// This class calls only Validate, FailedReason, ParseFieldValue, ConvertDataType,
        /// AbbreviateDataType and GetScopeText on it. It never writes text here.
        /// </summary>
        private VBNetClassWriter rules = new VBNetClassWriter();
        /// <summary>
        /// Stays null until WriteDataClasses opens the file. Every write helper depends on it, so
        /// they can only run inside that call.
        /// </summary>
        private StreamWriter writer;
        #endregion

        public CSharpClassWriter(bool businessObjectPass)
        {
            // Only stored. Nothing in the generated text depends on this value.
            this.BusinessObjectPass = businessObjectPass;
        }

        #region Methods
        /// <summary>
        /// Writes a class, and a collection class where the table asks for one, for each table of
        /// each database into the DataManager's class file; false with a FailedReason when the
        /// DataManager is not valid.
        /// </summary>
        public bool WriteDataClasses(DataManager dataManager)
        {
            // When validation fails, no file is created or touched. The VB writer's reason is
            // copied so callers read it from this object.
            if (this.Rules.Validate(dataManager) == false)
            {
                this.FailedReason = this.Rules.FailedReason;
                return false;
            }
            // Clears any reason left over from an earlier failed call, so a success always leaves
            // FailedReason as null.
            this.FailedReason = null;
            // File.CreateText creates the file, or overwrites an existing one, at the path that
            // ReturnFullPath builds from ClassFileName.
            this.Writer = File.CreateText(dataManager.ReturnFullPath(dataManager.ClassFileName));
            // Writes one using directive per reference, in list order, ahead of the namespace. The
            // generated code also names CollectionBase, IDataClass and IDataClassCollection
            // without qualification.
            foreach (Reference reference in dataManager.References)
            {
                this.WriteLine("using " + reference.ReferenceName + ";");
            }
            this.WriteLine();
            // Opens the namespace block, which moves Indent from 0 to 1. Every class below is
            // written inside it.
            this.BeginBlock("namespace " + dataManager.NamespaceName);
            foreach (Database database in dataManager.Databases)
            {
                foreach (DataTable table in database.Tables)
                {
                    // The plain class is always written first. For a table whose ClassName is
                    // Order, Order comes before OrderCollection.
                    this.WriteClass(table, false);
                    if (table.CreateCollectionClass == true)
                    {
                        this.WriteClass(table, true);
                    }
                }
            }
            this.WriteLine();
            // Closes the namespace block and brings Indent back to 0. Close then flushes
            // everything written and releases the file.
            this.EndBlock();
            this.Writer.Close();
            return true;
        }

        /// <summary>
        /// Writes the table's class, or its collection class, with its four sections.
        /// </summary>
        private void WriteClass(DataTable table, bool collection)
        {
            // Example: ClassName Order gives Order for the plain class and OrderCollection for the
            // collection.
            string className = collection ? table.ClassName + "Collection" : table.ClassName;
            this.WriteLine();
            this.BeginRegion("class " + className);
            // A collection class inherits CollectionBase and implements IDataClassCollection. A
            // plain class implements only IDataClass.
            this.BeginBlock("public class " + className + (collection ? " : CollectionBase, IDataClassCollection" : " : IDataClass"));
            this.WriteLine();
            this.WriteSection("Private Variables", () =>
            {
                // A collection keeps only its table. The items live in the List that
                // CollectionBase provides.
                if (collection)
                {
                    this.WriteLine("private " + DataTableType + " dttable;");
                }
                else
                {
                    this.WriteDataClassVariables(table);
                }
            });
            this.WriteLine();
            // The sections always come in this order: Private Variables, Constructors, Methods,
            // Properties. Each one gets the same region layout from WriteSection.
            this.WriteSection("Constructors", () => this.WriteConstructors(table, className, collection));
            this.WriteLine();
            this.WriteSection("Methods", () => this.WriteMethods(table, className, collection));
            this.WriteLine();
            this.WriteSection("Properties", () => this.WriteProperties(table, collection));
            this.WriteLine();
            this.EndBlock();
            this.EndRegion();
        }

        /// <summary>
        /// A section region holding its DataClass region, written by the given part, and its
        /// empty Custom region, where ClassReader finds the hand-written code.
        /// </summary>
        private void WriteSection(string name, Action writeDataClassPart)
        {
            // The outer region line is written at the caller's indent. The DataClass region sits
            // one level deeper, and its contents two levels deeper. For Methods, this writes the
            // regions Methods, DataClass Methods and Custom Methods.
            this.BeginRegion(name);
            this.WriteLine();
            this.Indent = this.Indent + 1;
            this.BeginRegion("DataClass " + name);
            this.Indent = this.Indent + 1;
            // The part writer runs between the two Indent changes. Any block it opens must be
            // closed before it returns, or the closing region lines end up misaligned.
            writeDataClassPart();
            this.Indent = this.Indent - 1;
            this.EndRegion();
            this.WriteLine();
            // The Custom region is written with nothing inside it.
            this.BeginRegion("Custom " + name);
            this.EndRegion();
            this.WriteLine();
            // Undoes the first increase, so the net change to Indent across the whole section is
            // zero.
            this.Indent = this.Indent - 1;
            this.EndRegion();
        }

        private void WriteDataClassVariables(DataTable table)
        {
            // Excluded fields and unsupported data types are skipped. The same two checks guard
            // Clone, ExportToDataRow, FieldHasChanges, Load and the properties, so every variable
            // declared here is used by them.
            foreach (DataField field in table.Fields)
            {
                if (field.Exclude == false && DataManager.IsSupported(field.DataType))
                {
                    this.WriteLine("private " + this.ConvertDataType(field.DataType) + " " + this.VariableName(field) + ";");
                }
            }
            // booldelete is declared only for tables with a primary key. It matches the Delete
            // property, the Delete check in Changes, and Row.Delete in ExportToDataRow.
            if (table.HasPrimaryKey == true)
            {
                this.WriteLine("private bool booldelete;");
            }
            // The name has to match the variable used for the Initial property in WriteProperties.
            // For Order, the variable is objinitialorder.
            this.WriteLine("private " + table.ClassName + " objinitial" + table.ClassName.ToLower() + ";");
            this.WriteLine("private " + DataTableType + " dttable;");
        }

        private void WriteConstructors(DataTable table, string className, bool collection)
        {
            this.WriteLine();
            this.BeginRegion("Default Constructor");
            this.BeginBlock("public " + className + "()");
            // Without HardCodeCreateTable, the default constructor is written with an empty body.
            if (this.HardCodeCreateTable == true)
            {
                this.WriteLine();
                this.WriteComment("Call CreateTable Method");
                // The generated CreateTable assigns this.Table a new DataTable of its own.
                this.WriteLine("this.CreateTable(this.Table);");
                if (collection == false)
                {
                    this.WriteLine();
                    this.WriteComment("Initialize All Strings");
                    foreach (DataField field in table.Fields)
                    {
                        // Assigns through the property named after the field. Both String and
                        // DateTime fields get an empty string, and no IsSupported check is made
                        // here.
                        if (field.Exclude == false && (field.DataType == DataManager.DataTypes.String || field.DataType == DataManager.DataTypes.DateTime))
                        {
                            this.WriteLine("this." + field.FieldName + " = \"\";");
                        }
                    }
                }
                this.WriteLine();
            }
            this.EndBlock();
            this.EndRegion();
            this.WriteLine();
            if (this.CreateTableFromXml == true)
            {
                // The generated constructor loads the named table from the XML file through
                // XmlLoader. LoadRowData is passed on unchanged.
                this.WriteMethod("Xml Constructor", "public " + className + "(string XmlFileName, string TableName, bool LoadRowData)", () =>
                {
                    this.WriteLine();
                    this.WriteStep("Create XmlLoader", "DataClassBuilder.Net.Dll.XmlLoader Loader = new DataClassBuilder.Net.Dll.XmlLoader();");
                    this.WriteStep("Load This Table", "this.Table = Loader.LoadDataTable(XmlFileName, TableName, LoadRowData);");
                });
                this.WriteLine();
            }
            if (this.CreateTableFromDatabase == true)
            {
                // The Database constructor is written with an empty body.
                this.WriteMethod("Database Constructor", "public " + className + "(DataClassBuilder.Net.Dll.Database DB, string TableName)", () => { });
                this.WriteLine();
            }
        }

        private void WriteMethods(DataTable table, string className, bool collection)
        {
            this.WriteLine();
            // The order of the generated methods is: Add (collections only), Clone, CreateTable,
            // then either ExportToDataRow and FieldHasChanges for a plain class or GetIndex for a
            // collection, then the Load region, and finally Save.
            if (collection)
            {
                this.WriteMethod("Add(IDataClass DataClass)", "public void Add(IDataClass DataClass)", () =>
                {
                    this.WriteLine();
                    this.WriteStep("Add This Item To This Collection", "this.List.Add(DataClass);");
                });
            }
            this.WriteLine();
            this.WriteCloneMethod(table, className, collection);
            this.WriteLine();
            this.WriteCreateTableMethod(table);
            this.WriteLine();
            if (collection == false)
            {
                this.WriteExportToDataRowMethod(table);
                this.WriteLine();
                this.WriteFieldHasChangesMethod(table);
                this.WriteLine();
            }
            else if (table.HasPrimaryKey == true)
            {
                this.WriteGetIndex(table);
                this.WriteLine();
            }
            this.WriteLoadMethods(table, collection);
            this.WriteLine();
            // Both kinds of class share the Save signature; only the body written inside differs.
            this.WriteMethod("Save(" + ConnectorParameter + ")", "public bool Save(" + ConnectorParameter + ")", () =>
            {
                if (collection)
                {
                    this.WriteCollectionSaveBody(table);
                }
                else
                {
                    this.WriteSaveBody();
                }
            });
            this.WriteLine();
        }

        private void WriteCloneMethod(DataTable table, string className, bool collection)
        {
            // Example: className Order gives the local name NewOrder in the generated Clone.
            string newObject = "New" + className;
            this.WriteMethod("Clone()", "public " + className + " Clone()", () =>
            {
                this.WriteLine();
                if (collection)
                {
                    string item = table.ClassName + "Object";
                    this.WriteStep("Create New Collection Object", className + " " + newObject + " = new " + className + "();");
                    this.WriteComment("Add Each Item To Collection");
                    // Adds the same item objects to the new collection, so the clone and the
                    // original share items rather than holding copies.
                    this.BeginBlock("foreach (" + table.ClassName + " " + item + " in this)");
                    this.WriteLine();
                    this.WriteStep("Add This Item To Collection", newObject + ".Add(" + item + ");");
                    this.EndBlock();
                }
                else
                {
                    this.WriteStep("Create New Object", className + " " + newObject + " = new " + className + "();");
                    this.WriteComment("Clone Each Property");
                    foreach (DataField field in table.Fields)
                    {
                        if (field.Exclude == false && DataManager.IsSupported(field.DataType) == true)
                        {
                            // Copies each property value straight into the clone's private
                            // variable, for example NewOrder.<variable> = this.Name. booldelete,
                            // objinitial and dttable keep whatever the clone's constructor gave
                            // them.
                            this.WriteLine(newObject + "." + this.VariableName(field) + " = this." + field.FieldName + ";");
                        }
                    }
                }
                this.WriteLine();
                this.WriteStep("Return Cloned Object", "return " + newObject + ";");
            });
        }

        private void WriteCreateTableMethod(DataTable table)
        {
            string parameter = DataTableType + " Table";
            // The generated CreateTable is private. Only the hard-coded default constructor calls
            // it.
            this.WriteMethod("CreateTable(" + parameter + ")", "private void CreateTable(" + parameter + ")", () =>
            {
                this.WriteLine();
                this.WriteComment("Create Table Instance");
                this.WriteLine("this.Table = new " + DataTableType + "();");
                this.WriteLine(DataFieldType + " Field = new " + DataFieldType + "();");
                // The connection string is written only for a table with no parent database. Quote
                // writes it escaped.
                if (table.ParentDatabase == null && table.ConnectionString != null)
                {
                    this.WriteLine("this.Table.ConnectionString = " + this.Quote(table.ConnectionString) + ";");
                }
                // bool.ToString gives True or False; ToLower turns that into the C# literals true
                // and false. The same applies to the other bool properties below.
                this.WriteLine("this.Table.CreateCollectionClass = " + table.CreateCollectionClass.ToString().ToLower() + ";");
                this.WriteLine("this.Table.Name = " + this.Quote(table.Name) + ";");
                if (table.XmlFileName != null)
                {
                    this.WriteLine("this.Table.XmlFileName = " + this.Quote(table.XmlFileName) + ";");
                }
                // Every field is added, including excluded ones, so the generated table describes
                // the whole source table.
                foreach (DataField field in table.Fields)
                {
                    this.WriteLine();
                    this.WriteComment("Field: " + field.FieldName);
                    this.WriteLine("Field = new " + DataFieldType + "();");
                    this.WriteLine("Field.FieldName = " + this.Quote(field.FieldName) + ";");
                    this.WriteLine("Field.Caption = " + this.Quote(field.Caption) + ";");
                    // The enum member name comes from the field's DataType, written after the
                    // qualified DataTypes path.
                    this.WriteLine("Field.DataType = DataClassBuilder.Net.Dll.DataManager.DataTypes." + field.DataType + ";");
                    this.WriteLine("Field.DecimalPlaces = " + field.DecimalPlaces + ";");
                    this.WriteLine("Field.DefaultValue = " + this.Quote(field.DefaultValue) + ";");
                    this.WriteLine("Field.FieldOrdinal = " + field.FieldOrdinal + ";");
                    this.WriteLine("Field.Index = " + field.Index + ";");
                    this.WriteLine("Field.IsNullable = " + field.IsNullable.ToString().ToLower() + ";");
                    this.WriteLine("Field.PrimaryKey = " + field.PrimaryKey.ToString().ToLower() + ";");
                    this.WriteLine("Field.Required = " + field.Required.ToString().ToLower() + ";");
                    this.WriteLine("Field.Size = " + field.Size + ";");
                    this.WriteLine("this.Table.Fields.Add(Field);");
                }
            });
        }

        /// <summary>
        /// Non-numeric values other than bools are checked against null before ToString is called
        /// on them.
        /// </summary>
        private void WriteExportToDataRowMethod(DataTable table)
        {
            // The generated method rebuilds this.Table.Rows as a single new row, fills that row
            // from the properties, and returns it.
            this.WriteMethod("ExportToDataRow()", "public " + DataRowType + " ExportToDataRow()", () =>
            {
                this.WriteLine();
                this.WriteStep("Recreate this.Table.Rows Collection", "this.Table.Rows = new DataRowsCollection();");
                // Clones the table's Fields so that the row's values can change without altering
                // the field definitions in this.Table.
                this.WriteStep("Create DataRow For This Object", DataRowType + " Row = new " + DataRowType + "(this.Table);", "Row.Fields = this.Table.Fields.Clone();");
                this.WriteStep("Set Parent Table", "Row.ParentTable = this.Table;");
                this.WriteComment("Update Each Field");
                this.WriteLine();
                // This row is built only so that IsNumericDataType can be asked; it is never
                // written out.
                DataRow newRow = new DataRow(table);
                foreach (DataField field in table.Fields)
                {
                    if (field.Exclude == false && DataManager.IsSupported(field.DataType))
                    {
                        string value = "this." + field.FieldName + ".ToString()";
                        // Each field's update receives the property's text and the result of
                        // FieldHasChanges for that text. For Index 2 and Name, this writes
                        // Row.Fields[2].UpdateFieldValue(this.Name.ToString(),
                        // this.FieldHasChanges("Name", this.Name.ToString())).
                        string update = "Row.Fields[" + field.Index + "].UpdateFieldValue(" + value + ", this.FieldHasChanges(" + this.Quote(field.FieldName) + ", " + value + "));";
                        this.WriteComment(field.FieldName);
                        // For types that are neither numeric nor bool, the update is wrapped in a
                        // null check, because calling ToString on a null reference would throw.
                        if (newRow.IsNumericDataType(field.DataType) == false && this.ConvertDataType(field.DataType) != "bool")
                        {
                            this.BeginBlock("if (this." + field.FieldName + " != null)");
                            this.WriteLine(update);
                            this.EndBlock();
                        }
                        else
                        {
                            this.WriteLine(update);
                        }
                        this.WriteLine();
                    }
                }
                if (table.HasPrimaryKey == true)
                {
                    this.WriteComment("Set Row.Delete");
                    // The Delete flag is carried into the row only when the table has a primary
                    // key.
                    this.WriteLine("Row.Delete = this.Delete;");
                }
                this.WriteLine();
                this.WriteStep("Add Row To this.Table.Rows Collection", "this.Table.Rows.Add(Row);");
                this.WriteStep("Return Row", "return Row;");
            });
        }

        /// <summary>
        /// A record that was never loaded has changes in every field.
        /// </summary>
        private void WriteFieldHasChangesMethod(DataTable table)
        {
            // Example: ClassName Order gives this.InitialOrder, the property backed by
            // objinitialorder.
            string initial = "this.Initial" + table.ClassName;
            this.WriteMethod("FieldHasChanges(string FieldName, string FieldValue)", "public bool FieldHasChanges(string FieldName, string FieldValue)", () =>
            {
                this.WriteLine();
                this.WriteComment("If The InitialObject Is Not Loaded");
                this.BeginBlock("if (" + initial + " == null)");
                this.WriteComment("This Field Has Changes Since It Must Be A");
                this.WriteComment("New Record Since It Was Never Loaded");
                this.WriteLine("return true;");
                this.EndBlock();
                this.WriteLine();
                this.WriteComment("Determine Which Field Is Passed In");
                // Matching is case-insensitive because both FieldName and the case labels are
                // lowercased. For example, NAME and Name both reach case "name".
                this.BeginBlock("switch (FieldName.ToLower())");
                foreach (DataField field in table.Fields)
                {
                    if (field.Exclude == false && DataManager.IsSupported(field.DataType))
                    {
                        // A case label is not a block, so the statements under it are indented by
                        // hand and then put back.
                        this.WriteLine("case " + this.Quote(field.FieldName.ToLower()) + ":");
                        this.Indent = this.Indent + 1;
                        // Compares the text of the loaded value with FieldValue. Each case ends in
                        // a return, so no case falls through.
                        this.BeginBlock("if (" + initial + "." + field.FieldName + ".ToString() != FieldValue)");
                        this.WriteLine("return true;");
                        this.EndBlock();
                        this.WriteLine("return false;");
                        this.Indent = this.Indent - 1;
                    }
                }
                this.EndBlock();
                this.WriteLine();
                this.WriteComment("Return False");
                // Reached only for a name that matches no case. An unknown field is reported as
                // unchanged.
                this.WriteLine("return false;");
            });
        }

        /// <summary>
        /// Written only for a table with a primary key: the position of the item with that key,
        /// or -1.
        /// </summary>
        private void WriteGetIndex(DataTable table)
        {
            // The parameter takes its type from the primary key and its name from the key field,
            // for example int ID. The generated comparison is then Item.ID == ID.
            string parameter = this.ConvertDataType(table.PrimaryKey.DataType) + " " + table.PrimaryKey.FieldName;
            string item = table.ClassName + "Object";
            this.WriteMethod("GetIndex(" + parameter + ")", "public int GetIndex(" + parameter + ")", () =>
            {
                this.WriteLine();
                this.WriteStep("Initial Value", "int Index = -1;");
                this.WriteComment("Check Each Item");
                this.BeginBlock("foreach (" + table.ClassName + " " + item + " in this)");
                this.WriteLine();
                // Index is incremented before the comparison, so the first item yields 0. A key
                // found in the third item returns 2.
                this.WriteStep("Increment Index", "Index = Index + 1;");
                this.WriteComment("Check This Item");
                this.BeginBlock("if (" + item + "." + table.PrimaryKey.FieldName + " == " + table.PrimaryKey.FieldName + ")");
                this.WriteLine();
                this.WriteStep("Return Index", "return Index;");
                this.EndBlock();
                this.EndBlock();
                this.WriteLine();
                this.WriteStep("Return Not Found (-1)", "return -1;");
            });
        }

        /// <summary>
        /// Load from a row (a class) or from rows (a collection), from SQL, and from a field's
        /// value. From SQL, a class loads only the first row, a collection every row.
        /// </summary>
        private void WriteLoadMethods(DataTable table, bool collection)
        {
            // A collection loads from a DataRowsCollection; a plain class loads from a single
            // DataRow.
            string rows = collection ? "DataClassBuilder.Net.Dll.DataRowsCollection Rows" : DataRowType + " Row";
            this.BeginRegion("Load(" + rows + ") +2 overrides");
            this.WriteLine();
            this.Indent = this.Indent + 1;
            this.WriteMethod("Load(" + rows + ")", "public void Load(" + rows + ")", () =>
            {
                this.WriteLine();
                if (collection)
                {
                    this.WriteCollectionLoadBody(table);
                }
                else
                {
                    this.WriteComment("Load Each Field");
                    foreach (DataField field in table.Fields)
                    {
                        if (field.Exclude == false && DataManager.IsSupported(field.DataType))
                        {
                            // ParseFieldValue gives the VB expression. Only its Fields(n) indexing
                            // is turned into C# brackets, so for Index 3, Fields(3) becomes
                            // Fields[3]. The rest is used as returned.
                            string parse = this.Rules.ParseFieldValue(field).Replace("Fields(" + field.Index + ")", "Fields[" + field.Index + "]");
                            this.WriteLine("this." + this.VariableName(field) + " = " + parse + ";");
                        }
                    }
                    this.WriteLine();
                    // Must come after every field has been assigned. The clone becomes the
                    // baseline that Changes and FieldHasChanges compare against.
                    this.WriteStep("Clone This Object Into InitialObject For Changes Comparison", "this.Initial" + table.ClassName + " = this.Clone();");
                }
            });
            this.WriteLine();
            this.WriteMethod("Load(string SQL, " + ConnectorParameter + ")", "public void Load(string SQL, " + ConnectorParameter + ")", () =>
            {
                this.WriteLine();
                // Both the class and the collection replace this.Table.Rows with whatever the
                // connector returns for the SQL.
                this.WriteStep("Load DataRows", "this.Table.Rows = DBConnector.LoadDataRows(this.Table, SQL);");
                if (collection)
                {
                    this.WriteStep("Call Load Method", "this.Load(this.Table.Rows);");
                }
                else
                {
                    this.WriteComment("Test For A Valid Row");
                    // With no rows, nothing is loaded, and the object keeps its previous values
                    // and Initial copy.
                    this.BeginBlock("if (this.Table.Rows.Count > 0)");
                    this.WriteLine();
                    this.WriteStep("Call Load Method", "this.Load(this.Table.Rows[0]);");
                    this.EndBlock();
                    this.WriteLine();
                }
            });
            this.WriteLine();
            this.WriteMethod("Load(string FieldName, string FieldValue, " + ConnectorParameter + ")", "public void Load(string FieldName, string FieldValue, " + ConnectorParameter + ")", () =>
            {
                this.WriteLine();
                // Builds the SELECT text and hands it to the SQL overload, so the first-row versus
                // every-row difference applies here too.
                this.WriteStep("Create SQL Statement", "string SQL = this.Table.SQLGenerator.CreateSelectSQL(this.Table, FieldName, FieldValue);");
                this.WriteStep("Call Load Method", "this.Load(SQL, DBConnector);");
            });
            this.WriteLine();
            this.Indent = this.Indent - 1;
            this.EndRegion();
        }

        private void WriteCollectionLoadBody(DataTable table)
        {
            string item = table.ClassName + "Object";
            // The list is cleared first, so loading again replaces the items instead of adding to
            // them.
            this.WriteStep("Clear List", "this.List.Clear();");
            this.WriteStep("Create New Object", table.ClassName + " " + item + " = new " + table.ClassName + "();");
            this.WriteComment("Load An Object For Each Row");
            this.BeginBlock("foreach (" + DataRowType + " Row in Rows)");
            this.WriteLine();
            // A new object is made for each row, so every list entry is a separate object. The one
            // created before the loop is replaced on the first pass.
            this.WriteStep("Create New Object", item + " = new " + table.ClassName + "();");
            this.WriteStep("Load This Item", item + ".Load(Row);");
            this.WriteStep("Add To List", "this.List.Add(" + item + ");");
            this.EndBlock();
            this.WriteLine();
        }

        /// <summary>
        /// An unchanged record returns true without touching the database.
        /// </summary>
        private void WriteSaveBody()
        {
            this.WriteLine();
            this.WriteComment("Return True If There Are No Changes");
            // An unchanged record skips ExportToDataRow and SaveChanges entirely.
            this.BeginBlock("if (this.Changes == false)");
            this.WriteLine();
            this.WriteComment("Return True");
            this.WriteLine("return true;");
            this.EndBlock();
            this.WriteLine();
            this.WriteStep("Is Save Successful", "bool success;");
            this.WriteStep("Initial Value", "success = false;");
            // Must run before SaveChanges, because the connector saves this.Table, whose Rows only
            // ExportToDataRow fills.
            this.WriteStep("Call ExportToDataRow() Method To Update this.Table.Rows[0]", "this.ExportToDataRow();");
            this.WriteStep("Save Changes", "success = DBConnector.SaveChanges(this.Table);");
            // Only after a successful save does the baseline move to the current values.
            this.WriteSuccessReset();
            this.WriteStep("Return Success", "return success;");
        }

        /// <summary>
        /// Saves each item and stops at the first that fails.
        /// </summary>
        private void WriteCollectionSaveBody(DataTable table)
        {
            string item = table.ClassName + "Object";
            this.WriteLine();
            this.WriteStep("Local Variable", "bool success;");
            this.WriteStep("Set Value Of Success To False", "success = false;");
            this.WriteComment("Save Each Item In Collection");
            // Items saved before a failure stay saved and have their own Changes reset by their
            // own Save. The items after the failure are not tried.
            this.BeginBlock("foreach (" + table.ClassName + " " + item + " in this)");
            this.WriteLine();
            this.WriteStep("Save Object", "success = " + item + ".Save(DBConnector);");
            this.WriteComment("Test For Failure");
            this.BeginBlock("if (success == false)");
            this.WriteLine();
            this.WriteComment("Return False");
            this.WriteLine("return false;");
            this.EndBlock();
            this.EndBlock();
            this.WriteLine();
            // With an empty collection, the loop never runs and success stays false, so the reset
            // is skipped but the method still returns true. After a full success, the collection
            // setter resets every item.
            this.WriteSuccessReset();
            this.WriteStep("Return True", "return true;");
        }

        /// <summary>
        /// Shared by both Save bodies. In each, success is the local variable declared just before.
        /// </summary>
        private void WriteSuccessReset()
        {
            this.WriteComment("If Save Was Successful");
            this.BeginBlock("if (success == true)");
            this.WriteLine();
            this.WriteStep("Set Changes To False (Clone Initial Object)", "this.Changes = false;");
            this.EndBlock();
            this.WriteLine();
        }

        private void WriteProperties(DataTable table, bool collection)
        {
            string className = table.ClassName;
            if (collection)
            {
                // A collection gets its own Changes property and an indexer that casts List
                // entries to IDataClass.
                this.WriteCollectionChangesProperty(table);
                this.WriteLine();
                this.BeginRegion("IDataClass Item");
                this.BeginBlock("public IDataClass this[int Index]");
                this.BeginBlock("get");
                this.WriteLine("return (IDataClass)this.List[Index];");
                this.EndBlock();
                this.EndBlock();
                this.EndRegion();
            }
            else
            {
                foreach (DataField field in table.Fields)
                {
                    if ((field.Exclude == false) && DataManager.IsSupported(field.DataType))
                    {
                        // Each field's property uses that field's own scope and access mode. Its
                        // backing variable is the one WriteDataClassVariables declared.
                        this.WriteProperty(field.Scope, this.ConvertDataType(field.DataType), field.FieldName, field.AccessMode, this.VariableName(field));
                    }
                }
                this.WriteChangesProperty(table);
                // The variable name here must match the one declared in WriteDataClassVariables;
                // for Order both are objinitialorder.
                this.WriteProperty(DataManager.Scope.Public, className, "Initial" + className, DataManager.AccessMode.ReadWrite, "objinitial" + className.ToLower());
                if (table.HasPrimaryKey == true)
                {
                    this.WriteProperty(DataManager.Scope.Public, "bool", "Delete", DataManager.AccessMode.ReadWrite, "booldelete");
                }
            }
            // Written for both kinds of class. It is backed by the dttable variable that both
            // kinds declare.
            this.WriteProperty(DataManager.Scope.Public, DataTableType, "Table", DataManager.AccessMode.ReadWrite, "dttable");
            this.WriteLine();
        }

        /// <summary>
        /// A get for ReadOnly and ReadWrite properties, a set for WriteOnly and ReadWrite ones.
        /// </summary>
        private void WriteProperty(DataManager.Scope scope, string dataType, string name, DataManager.AccessMode accessMode, string variable)
        {
            this.WriteLine();
            this.BeginRegion(dataType + " " + name);
            // Internal is written directly as internal. Every other scope takes the VB keyword and
            // lowercases it, so Public becomes public.
            this.BeginBlock((scope == DataManager.Scope.Internal ? "internal" : this.Rules.GetScopeText(scope).ToLower()) + " " + dataType + " " + name);
            // ReadOnly gives only a get, WriteOnly gives only a set, and any other mode gives
            // both.
            if (accessMode != DataManager.AccessMode.WriteOnly)
            {
                this.BeginBlock("get");
                this.WriteLine("return this." + variable + ";");
                this.EndBlock();
            }
            if (accessMode != DataManager.AccessMode.ReadOnly)
            {
                this.BeginBlock("set");
                this.WriteLine("this." + variable + " = value;");
                this.EndBlock();
            }
            this.EndBlock();
            this.EndRegion();
        }

        /// <summary>
        /// Changes is true for a new record, a record marked for deletion, or a field that differs
        /// from the Initial copy; setting it takes a fresh copy, so it can only be reset.
        /// </summary>
        private void WriteChangesProperty(DataTable table)
        {
            string initial = "this.Initial" + table.ClassName;
            this.WriteLine();
            this.BeginRegion("bool Changes");
            this.BeginBlock("public bool Changes");
            this.BeginBlock("get");
            this.WriteLine();
            this.WriteComment("If This Is A New Record");
            // The checks run in order: no Initial copy, then Delete, then each field. The first
            // one that holds returns true.
            this.BeginBlock("if (" + initial + " == null)");
            this.WriteLine();
            this.WriteStep("Always True For New Records", "return true;");
            this.EndBlock();
            this.WriteLine();
            if (table.HasPrimaryKey == true)
            {
                this.WriteComment("If Delete = True");
                this.BeginBlock("if (this.Delete == true)");
                this.WriteLine();
                this.WriteStep("Delete Counts As A Change", "return true;");
                this.EndBlock();
                this.WriteLine();
            }
            foreach (DataField field in table.Fields)
            {
                if (field.Exclude == false && DataManager.IsSupported(field.DataType))
                {
                    this.WriteLine();
                    this.WriteComment("If " + field.FieldName + " Changed");
                    // Compares each property with the same property on the Initial copy. For C#
                    // strings, != compares the text, not the reference.
                    this.BeginBlock("if (this." + field.FieldName + " != " + initial + "." + field.FieldName + ")");
                    this.WriteComment(field.FieldName + " Changed");
                    this.WriteLine("return true;");
                    this.EndBlock();
                }
            }
            this.WriteLine();
            this.WriteComment("No Changes");
            this.WriteLine("return false;");
            this.EndBlock();
            this.WriteLine();
            this.BeginBlock("set");
            this.WriteComment("Clone Object Again; Can Only Be Reset To False (No Changes)");
            // The setter ignores value. Even setting true takes a fresh copy, which leaves no
            // changes.
            this.WriteLine(initial + " = this.Clone();");
            this.EndBlock();
            this.EndBlock();
            this.EndRegion();
        }

        /// <summary>
        /// A collection has changes when any item has; setting it sets every item.
        /// </summary>
        private void WriteCollectionChangesProperty(DataTable table)
        {
            string item = table.ClassName + "Object";
            this.WriteLine();
            this.BeginRegion("bool Changes");
            this.BeginBlock("public bool Changes");
            this.BeginBlock("get");
            this.WriteLine();
            this.WriteComment("Check Each Item In Collection");
            this.BeginBlock("foreach (" + table.ClassName + " " + item + " in this)");
            this.WriteLine();
            this.WriteComment("Check This Item");
            // An empty collection has no items to check, so its getter returns false.
            this.BeginBlock("if (" + item + ".Changes == true)");
            this.WriteLine();
            this.WriteStep("Return True", "return true;");
            this.EndBlock();
            this.EndBlock();
            this.WriteLine();
            this.WriteStep("Return False (No Changes)", "return false;");
            this.EndBlock();
            this.WriteLine();
            this.BeginBlock("set");
            this.WriteLine();
            this.WriteComment("Set Each Item In Collection To Changes = Value");
            this.BeginBlock("foreach (" + table.ClassName + " " + item + "2 in this)");
            this.WriteLine();
            this.WriteComment("Set This Item To Value");
            // Passes value to each item. Each item's setter takes a fresh copy whatever value is
            // given.
            this.WriteLine(item + "2.Changes = value;");
            this.EndBlock();
            this.EndBlock();
            this.EndBlock();
            this.EndRegion();
        }

        /// <summary>
        /// The C# type of a data type: VBNetClassWriter's VB type, in C#.
        /// </summary>
        private string ConvertDataType(DataManager.DataTypes dataType)
        {
            // Only the VB names Integer, Double, String and Boolean are renamed. Any other name
            // the VB mapping returns is used unchanged. For example, Integer becomes int.
            string vbType = this.Rules.ConvertDataType(dataType);
            switch (vbType)
            {
                case "Integer":
                    return "int";
                case "Double":
                    return "double";
                case "String":
                    return "string";
                case "Boolean":
                    return "bool";
            }
            return vbType;
        }

        /// <summary>
        /// The private variable behind a field's property, named as VBNetClassWriter names it.
        /// </summary>
        private string VariableName(DataField field)
        {
            // The lowercased abbreviation is followed by the lowercased field name. If the
            // abbreviation were Str, the field Name would give strname.
            return this.Rules.AbbreviateDataType(field.DataType).ToLower() + field.FieldName.ToLower();
        }

        private string Quote(string text)
        {
            // Backslashes are doubled before quotes are escaped, so the backslash added in front
            // of a quote is not doubled again. For example, C:\a"b becomes "C:\\a\"b". Null
            // becomes "".
            return "\"" + (text ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private void WriteMethod(string regionText, string declaration, Action writeBody)
        {
            this.BeginRegion(regionText);
            this.BeginBlock(declaration);
            // The body is written inside the block, one level deeper than the declaration.
            writeBody();
            this.EndBlock();
            this.EndRegion();
        }

        /// <summary>
        /// A comment, its lines and a blank line.
        /// </summary>
        private void WriteStep(string comment, params string[] lines)
        {
            this.WriteComment(comment);
            foreach (string line in lines)
            {
                this.WriteLine(line);
            }
            this.WriteLine();
        }

        private void BeginBlock(string line)
        {
            // The brace is written at the current level, and only the lines after it go deeper.
            this.WriteLine(line);
            this.WriteLine("{");
            this.Indent = this.Indent + 1;
        }

        private void EndBlock()
        {
            // Indent is lowered first, so the closing brace lines up with its opening line.
            this.Indent = this.Indent - 1;
            this.WriteLine("}");
        }

        private void BeginRegion(string regionText)
        {
            this.WriteLine("#region " + regionText);
        }

        private void EndRegion()
        {
            this.WriteLine("#endregion");
        }

        private void WriteComment(string commentText)
        {
            this.WriteLine("// " + commentText);
        }

        private void WriteLine()
        {
            // A blank line carries no indent spaces.
            this.Writer.WriteLine();
        }

        private void WriteLine(string lineText)
        {
            // Example: Indent 3 gives twelve spaces before the text. A negative Indent would make
            // the string constructor throw ArgumentOutOfRangeException.
            this.Writer.WriteLine(new string(' ', this.Indent * 4) + lineText);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set by the constructor; nothing written depends on it.
        /// </summary>
        private bool BusinessObjectPass
        {
            get
            {
                return this.businessobjectpass;
            }
            set
            {
                this.businessobjectpass = value;
            }
        }

        /// <summary>
        /// Read by WriteConstructors. When true, it adds the empty Database constructor.
        /// </summary>
        public bool CreateTableFromDatabase
        {
            get
            {
                return this.createtablefromdatabase;
            }
            set
            {
                this.createtablefromdatabase = value;
            }
        }

        /// <summary>
        /// Read by WriteConstructors. When true, it adds the constructor that loads through
        /// XmlLoader.
        /// </summary>
        public bool CreateTableFromXml
        {
            get
            {
                return this.createtablefromxml;
            }
            set
            {
                this.createtablefromxml = value;
            }
        }

        /// <summary>
        /// Null after a successful WriteDataClasses; after a failed validation, it holds the VB
        /// writer's reason.
        /// </summary>
        public string FailedReason
        {
            get
            {
                return this.failedreason;
            }
            set
            {
                this.failedreason = value;
            }
        }

        /// <summary>
        /// Read by WriteConstructors. When true, the default constructor calls CreateTable and, for
        /// plain classes, clears string and date fields.
        /// </summary>
        public bool HardCodeCreateTable
        {
            get
            {
                return this.hardcodecreatetable;
            }
            set
            {
                this.hardcodecreatetable = value;
            }
        }

        /// <summary>
        /// Changed only by BeginBlock and EndBlock and by the matched increases and decreases in
        /// WriteSection, FieldHasChanges and WriteLoadMethods.
        /// </summary>
        private int Indent
        {
            get
            {
                return this.indent;
            }
            set
            {
                this.indent = value;
            }
        }

        /// <summary>
        /// The VB writer, for the rules that both languages share.
        /// </summary>
        private VBNetClassWriter Rules
        {
            get
            {
                return this.rules;
            }
        }

        /// <summary>
        /// Set only in WriteDataClasses, and closed at the end of that same call.
        /// </summary>
        private StreamWriter Writer
        {
            get
            {
                return this.writer;
            }
            set
            {
                this.writer = value;
            }
        }
        #endregion
    }
}
