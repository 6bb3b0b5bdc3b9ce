/*
 * Checks that ClassReadersCollection.ReadClasses pulls the lines inside each "Custom" region of a
 * class file, and that GenerateList returns them by class name and reading mode. Each test writes
 * a class file, either generated by ClassWriter and then marked, or written by hand. It reads that
 * file against a DBCollection whose table names decide which classes are looked up, then compares
 * the lists. The constructor prepares the registry root through STUB_REGISTRY_ROOT, and the last
 * test swaps in an empty root to reach the failure path.
 */
namespace Backend.Tests
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using DataClassBuilder.Net.Dll;
    using Xunit;

    /// <summary>
    /// Each test points the registry stand-in at its own root, with the key an installer makes,
    /// and sets TempPath through ClassReader.
    /// </summary>
    public class ClassReaderTests
    {
        /// <summary>
        /// A new folder for each test instance, used as the reader's TempPath and as the place for
        /// hand-written class files.
        /// </summary>
        private readonly string tempPath = Directory.CreateTempSubdirectory("backend-temp-").FullName;

        public ClassReaderTests()
        {
            string root = Directory.CreateTempSubdirectory("backend-registry-").FullName;
            // The variable is process-wide, so every later ClassReader and ClassReadersCollection
            // call sees this root until another test sets it again.
            Environment.SetEnvironmentVariable("STUB_REGISTRY_ROOT", root);
            // Creating this key folder is what lets TempPath be stored; the last test shows that
            // under a root without it the value reads back null and ReadClasses fails.
            Directory.CreateDirectory(Path.Combine(root, "HKEY_LOCAL_MACHINE", "Software", "VelmeRix Automation", "DataClassBuilder.Net"));
            ClassReader reader = new ClassReader(DataManager.ClassOutputLanguage.CSharp);
            reader.TempPath = this.tempPath;
            Assert.Equal(this.tempPath, reader.TempPath);
        }

        [Theory]
        [InlineData(DataManager.ClassOutputLanguage.CSharp, "Classes.cs", "#region Custom ")]
        [InlineData(DataManager.ClassOutputLanguage.VBNet, "Classes.vb", "#Region \"Custom ")]
        public void ReadClasses_GivesTheLinesOfEachCustomRegion(DataManager.ClassOutputLanguage language, string fileName, string regionStart)
        {
            DataManager dataManager = TestDatabase.LoadDataManager(fileName);
            TestDatabase.Table(dataManager, "Customer").CreateCollectionClass = true;
            Assert.True(new ClassWriter(language, false).WriteDataClasses(dataManager));
            string classFile = dataManager.ReturnFullPath(fileName);
            StringBuilder edited = new StringBuilder();
            string className = null;
            // Copies the file line by line, keeping the name from the latest line that matches
            // "class (\w+)" so each marker names the class around its region.
            foreach (string line in File.ReadAllLines(classFile))
            {
                edited.AppendLine(line);
                Match classLine = Regex.Match(line, "class (\\w+)");
                className = classLine.Success ? classLine.Groups[1].Value : className;
                if (line.Contains(regionStart))
                {
                    // Adds one marker line right after each region start, built from the third
                    // word of the trimmed line: "#region Custom Methods" gives "Methods", and
                    // "#Region \"Custom Private Variables\"" gives "Private" once the quote is
                    // trimmed, so Customer's private region yields "            ' Customer
                    // Private".
                    edited.AppendLine("            ' " + className + " " + line.Trim().Split(' ')[2].Trim('"'));
                }
            }
            File.WriteAllText(classFile, edited.ToString());
            ClassReadersCollection readers = new ClassReadersCollection();

            // The generated regions are otherwise empty, so each list should hold just its marker
            // with its indentation, which shows that lines come back untrimmed.
            Assert.True(readers.ReadClasses(classFile, dataManager.Databases, language));

            Assert.Equal(new[] { "            ' Customer Methods" }, readers.GenerateList("Customer", DataManager.ClassReadingMode.MethodsMode).ToArray());
            Assert.Equal(new[] { "            ' Customer Private" }, readers.GenerateList("Customer", DataManager.ClassReadingMode.PrivateVariablesMode).ToArray());
            Assert.Equal(new[] { "            ' Customer Constructors" }, readers.GenerateList("Customer", DataManager.ClassReadingMode.ConstructorsMode).ToArray());
            Assert.Equal(new[] { "            ' Customer Properties" }, readers.GenerateList("Customer", DataManager.ClassReadingMode.PropertiesMode).ToArray());
            // CustomerCollection exists only because CreateCollectionClass was set above.
            Assert.Equal(new[] { "            ' CustomerCollection Methods" }, readers.GenerateList("CustomerCollection", DataManager.ClassReadingMode.MethodsMode).ToArray());
            Assert.Equal(new[] { "            ' Note Properties" }, readers.GenerateList("Note", DataManager.ClassReadingMode.PropertiesMode).ToArray());

            // A fresh collection reads the edited file, so the list must follow the file's current
            // text.
            File.WriteAllText(classFile, edited.ToString().Replace("' Customer Methods", "' Customer Methods, edited"));
            readers = new ClassReadersCollection();
            Assert.True(readers.ReadClasses(classFile, dataManager.Databases, language));
            Assert.Equal(new[] { "            ' Customer Methods, edited" }, readers.GenerateList("Customer", DataManager.ClassReadingMode.MethodsMode).ToArray());
        }

        [Fact]
        public void ReadClasses_KeepsNestedRegionsAndSkipsMissingClasses()
        {
            string classFile = Path.Combine(this.tempPath, "Widget.cs");
            File.WriteAllLines(classFile, new[]
            {
                "namespace Sample",
                "{",
                "    class Widget",
                "    {",
                "        #region Custom Methods",
                "        void A() { }",
                "        #region Helpers",
                "        void B() { }",
                "        #endregion",
                "        #endregion",
                "        #region Custom Properties",
                "        int P;",
                "        #endregion",
                "        #region Custom Methods",
                "        void AfterTheClassEnded() { }",
                "        #endregion",
                "    }",
                "}"
            });
            ClassReadersCollection readers = new ClassReadersCollection();

            Assert.True(readers.ReadClasses(classFile, Databases("Widget", "Gadget"), DataManager.ClassOutputLanguage.CSharp));

            // The inner #region and #endregion lines are kept, so a region ends only at the
            // #endregion matching its own start, and only the first Custom Methods region counts,
            // since the later one holding AfterTheClassEnded adds nothing. The lines are trimmed
            // because the file keeps its indentation.
            ArrayList methods = readers.GenerateList("Widget", DataManager.ClassReadingMode.MethodsMode);
            Assert.Equal(new[] { "void A() { }", "#region Helpers", "void B() { }", "#endregion" }, Array.ConvertAll(methods.ToArray(), line => ((string)line).Trim()));
            Assert.Single(readers.GenerateList("Widget", DataManager.ClassReadingMode.PropertiesMode));
            // Gadget has a table but no class in the file, so its list is empty and, as
            // Assert.Single shows, no reader is added for it.
            Assert.Empty(readers.GenerateList("Gadget", DataManager.ClassReadingMode.MethodsMode));
            Assert.Single(readers);
        }

        [Fact]
        public void ReadClasses_WithoutTheRegistryKeyFails()
        {
            // Points at a new, empty root, so the key folder is absent for this reader.
            Environment.SetEnvironmentVariable("STUB_REGISTRY_ROOT", Directory.CreateTempSubdirectory("backend-registry-").FullName);
            ClassReader reader = new ClassReader(DataManager.ClassOutputLanguage.CSharp);
            string classFile = Path.Combine(this.tempPath, "Widget.cs");
            File.WriteAllLines(classFile, new[] { "    class Widget" });
            ClassReadersCollection readers = new ClassReadersCollection();

            reader.TempPath = this.tempPath;
            // Without the key the setter stores nothing, and ReadClasses puts the registry failure
            // in LastErrorMessage.
            Assert.Null(reader.TempPath);
            Assert.False(readers.ReadClasses(classFile, Databases("Widget"), DataManager.ClassOutputLanguage.CSharp));
            Assert.Equal("The TempPath value could not be read from the registry.", readers.LastErrorMessage);
        }

        /// <summary>
        /// One database holding a table of each name.
        /// </summary>
        private static DBCollection Databases(params string[] tableNames)
        {
            // Tables get only a name and no fields, which is enough for the reader to pick the
            // class names here.
            Database database = new Database(new DataManager());
            foreach (string name in tableNames)
            {
                DataTable table = new DataTable(database);
                table.Name = name;
                database.Tables.Add(table);
            }
            DBCollection databases = new DBCollection();
            databases.Add(database);
            return databases;
        }
    }
}
