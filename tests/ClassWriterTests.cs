/*
 * Drives ClassWriter.WriteDataClasses over a DataManager built by TestDatabase.LoadDataManager,
 * then reads the written file through ReturnFullPath and checks its text with substring and regex
 * assertions. The tests cover C# and VB.NET output and the three switches that add table-creation
 * code. They also cover per-field scope, exclusion and data type, and the Note table without a
 * primary key. Finally they check the FailedReason messages given when WriteDataClasses returns
 * false.
 */
namespace Backend.Tests
{
    using System.IO;
    using System.Text.RegularExpressions;
    using DataClassBuilder.Net.Dll;
    using Xunit;

    public class ClassWriterTests
    {
        [Fact]
        public void WriteDataClasses_CSharp()
        {
            DataManager dataManager = TestDatabase.LoadDataManager("Classes.cs");
            // Setting this flag is what makes the CustomerCollection class appear.
            TestDatabase.Table(dataManager, "Customer").CreateCollectionClass = true;
            ClassWriter writer = new ClassWriter(DataManager.ClassOutputLanguage.CSharp, false);

            Assert.True(writer.WriteDataClasses(dataManager));

            string code = File.ReadAllText(dataManager.ReturnFullPath("Classes.cs"));
            // The System.Collections reference added by LoadDataManager becomes the first using
            // line.
            Assert.StartsWith("using System.Collections;", code);
            Assert.Contains("namespace Sample", code);
            Assert.Contains("public class Customer : IDataClass", code);
            Assert.Contains("public class CustomerCollection : CollectionBase", code);
            Assert.Contains("public int CustomerId", code);
            Assert.Contains("public string Name", code);
            Assert.Contains("public double Balance", code);
            Assert.Contains("public bool Active", code);
            // GetIndex takes the primary key field, CustomerId, as its parameter.
            Assert.Contains("public int GetIndex(int CustomerId)", code);
            // The regex takes the CustomerId property text up to the next '#', which is the
            // following region marker. With carriage returns removed, "set\n" is absent for either
            // line ending, so the key property has no setter, as the VB test's ReadOnly Property
            // also shows.
            Assert.DoesNotContain("set\n", Regex.Match(code, @"public int CustomerId\s*\{[^#]*").Value.Replace("\r", ""));
            foreach (string region in new[] { "Private Variables", "Constructors", "Methods", "Properties" })
            {
                // Each of the four custom regions must appear exactly three times with #endregion
                // on the very next line, so generated regions start empty.
                Assert.Equal(3, Regex.Matches(code, @"\n +#region Custom " + region + @"\r?\n +#endregion").Count);
            }
            // With every switch off, no XML loading or CreateTable call is written, and success
            // leaves FailedReason null.
            Assert.DoesNotContain("XmlLoader", code);
            Assert.DoesNotContain("this.CreateTable(this.Table);", code);
            Assert.Null(writer.FailedReason);
        }

        [Fact]
        public void WriteDataClasses_VBNet()
        {
            DataManager dataManager = TestDatabase.LoadDataManager("Classes.vb");
            TestDatabase.Table(dataManager, "Customer").CreateCollectionClass = true;
            ClassWriter writer = new ClassWriter(DataManager.ClassOutputLanguage.VBNet, false);

            Assert.True(writer.WriteDataClasses(dataManager));

            string code = File.ReadAllText(dataManager.ReturnFullPath("Classes.vb"));
            Assert.StartsWith("Imports System.Collections", code);
            Assert.Contains("Namespace Sample", code);
            Assert.Contains("Public Class Customer", code);
            Assert.Contains("Public Class CustomerCollection", code);
            Assert.Contains("Public ReadOnly Property CustomerId() As Integer", code);
            Assert.Contains("#Region \"Custom Methods\"", code);
        }

        [Theory]
        [InlineData(DataManager.ClassOutputLanguage.CSharp, "this.CreateTable(this.Table);", "XmlLoader Loader")]
        [InlineData(DataManager.ClassOutputLanguage.VBNet, "CreateTable(Table)", "XmlLoader = new")]
        public void WriteDataClasses_SwitchesAddTheirCode(DataManager.ClassOutputLanguage language, string createTableCall, string xmlLoader)
        {
            // The file name ends in neither .cs nor .vb; the language parameter alone chooses the
            // output.
            DataManager dataManager = TestDatabase.LoadDataManager("Switches.txt");
            ClassWriter writer = new ClassWriter(language, false);
            writer.HardCodeCreateTable = true;
            writer.CreateTableFromXml = true;
            writer.CreateTableFromDatabase = true;

            Assert.True(writer.WriteDataClasses(dataManager));

            string code = File.ReadAllText(dataManager.ReturnFullPath("Switches.txt"));
            // Setting all three switches together leaves each one true, so none resets another.
            Assert.True(writer.HardCodeCreateTable && writer.CreateTableFromXml && writer.CreateTableFromDatabase);
            Assert.Contains(createTableCall, code);
            Assert.Contains(xmlLoader, code);
            Assert.Contains("Database Constructor", code);
        }

        /// <summary>
        /// An excluded field is named nowhere, an internal one has the language's keyword, and
        /// YesNo, Percentage and Binary (Note.Photo) fields give no text that fails to compile.
        /// </summary>
        [Theory]
        [InlineData(DataManager.ClassOutputLanguage.CSharp, "internal int Qty", "this.boolactive = Row.ParseStringToBoolean(Row.Fields[4].FieldValue);", "this.Active != null")]
        [InlineData(DataManager.ClassOutputLanguage.VBNet, "Friend Property Qty() As Integer", "Me.boolactive = Row.ParseStringToBoolean(Row.Fields(4).FieldValue)", "Me.Active Is Nothing")]
        public void WriteDataClasses_FieldSettingsAndTypesGiveDeclaredMembers(DataManager.ClassOutputLanguage language, string internalProperty, string booleanLoad, string booleanNullCheck)
        {
            DataManager dataManager = TestDatabase.LoadDataManager("Fields.txt");
            DataTable customer = TestDatabase.Table(dataManager, "Customer");
            // Fields are found by name with GetIndex and then changed in place before writing.
            customer.Fields[customer.Fields.GetIndex("Qty")].Scope = DataManager.Scope.Internal;
            customer.Fields[customer.Fields.GetIndex("Name")].Exclude = true;
            customer.Fields[customer.Fields.GetIndex("Balance")].DataType = DataManager.DataTypes.Percentage;
            ClassWriter writer = new ClassWriter(language, false);
            writer.HardCodeCreateTable = true;

            Assert.True(writer.WriteDataClasses(dataManager));

            string code = File.ReadAllText(dataManager.ReturnFullPath("Fields.txt"));
            Assert.Contains(internalProperty, code);
            // Active is still loaded from Fields[4] although Name is excluded. The columns are
            // CustomerId 0, Name 1, Qty 2, Balance 3 and Active 4, so the index follows the
            // table's column order, not the members written.
            Assert.Contains(booleanLoad, code);
            // The Percentage type is parsed as a double into dblbalance.
            Assert.Contains("dblbalance = Row.ParseStringToDouble(Row.Fields", code);
            Assert.DoesNotContain(booleanNullCheck, code);
            Assert.DoesNotContain("strname", code);
            Assert.DoesNotContain("\"name\"", code);
            // Checks that the excluded Name is gone as a member access or an assignment, while the
            // lookbehind still allows Table.Name.
            Assert.DoesNotMatch(@"(?m)(?<!Table)\.Name\b|^\s*Name = ", code);
            Assert.DoesNotContain("Not Supported", code);
            Assert.DoesNotContain("= void", code);
        }

        [Fact]
        public void WriteDataClasses_CollectionAndKeyMembersFollowTheTable()
        {
            // No table has CreateCollectionClass set here, so no collection class is written.
            DataManager dataManager = TestDatabase.LoadDataManager("Note.cs");

            Assert.True(new ClassWriter(DataManager.ClassOutputLanguage.CSharp, false).WriteDataClasses(dataManager));

            string code = File.ReadAllText(dataManager.ReturnFullPath("Note.cs"));
            // Takes the text from the first "class Note" to the end of the file, so the Delete
            // checks separate Note from the classes written before it.
            string note = code.Substring(code.IndexOf("class Note"));
            Assert.DoesNotContain("Collection :", code);
            Assert.Contains("public string Body", note);
            // Note has no primary key and gets no Delete; Customer, written before it, does.
            Assert.DoesNotContain("Delete", note);
            Assert.Contains("Delete", code.Substring(0, code.IndexOf("class Note")));
        }

        [Fact]
        public void WriteDataClasses_FailsValidation()
        {
            DataManager dataManager = TestDatabase.LoadDataManager(null);
            ClassWriter writer = new ClassWriter(DataManager.ClassOutputLanguage.CSharp, false);

            Assert.False(writer.WriteDataClasses(dataManager));
            Assert.Equal("The 'ClassFileName' can not be null.", writer.FailedReason);

            dataManager.ClassFileName = "Classes.cs";
            dataManager.ProjectFolder = "/no/such/folder";
            Assert.False(writer.WriteDataClasses(dataManager));
            Assert.Equal("The specified folder does not exist.", writer.FailedReason);

            writer = new ClassWriter(DataManager.ClassOutputLanguage.VBNet, false);
            dataManager.Exclude = true;
            // The folder is still absent here, yet the Exclude message is given, so that check
            // comes before the folder check.
            Assert.False(writer.WriteDataClasses(dataManager));
            Assert.Equal("This DataManager has the 'Exclude' property set to true.", writer.FailedReason);
        }
    }
}
