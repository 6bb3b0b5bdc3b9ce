using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.IO;
using Microsoft.Win32;

namespace DataClassBuilder.Net.Dll
{
	/// <summary>
	/// Collects the lines inside the four custom regions of one named class in a source file, so
	/// they can be carried into regenerated code. One instance holds one class, and Language
	/// decides which region markers are matched.
	/// </summary>
	public class ClassReader
	{
		#region Custom Private Variables

		private const string csvariablesregion = "#region Custom Private Variables";
		private const string csconstructorsregion = "#region Custom Constructors";
		private const string csmethodsregion = "#region Custom Methods";
		private const string cspropertiesregion = "#region Custom Properties";

		private const string csbeginregion = "#region";
		private const string csendregion = "#endregion";

		/// <summary>
		/// VB markers hold only the region title, so they match a line like #Region "Custom
		/// Methods" whatever the keyword is followed by.
		/// </summary>
		private const string vbvariablesregion = "Custom Private Variables";
		private const string vbconstructorsregion = "Custom Constructors";
		private const string vbmethodsregion = "Custom Methods";
		private const string vbpropertiesregion = "Custom Properties";

		private const string vbbeginregion = "#Region";
		private const string vbendregion = "#End Region";


		private StreamReader reader;
		private string lasterrormessage;
		private bool classended;
		private bool classstarted;
		private string classname;
		private ArrayList constructors;
		private string filename;
		private DataManager.ClassReadingMode readingmode;
		private int regioncount;
		private ArrayList methods;
		private ArrayList privatevariables;
		private ArrayList properties;
		private DataManager.ClassOutputLanguage language;
		private bool collectionclass;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ClassLanguage">Output Language</param>
		public ClassReader(DataManager.ClassOutputLanguage ClassLanguage)
		{
			PrivateVariables = new ArrayList();
			Constructors = new ArrayList();
			Methods = new ArrayList();
			Properties = new ArrayList();
			this.language = ClassLanguage;
		}

		/// <summary>
		/// Adds a string to the list collections
		/// </summary>
		/// <param name="line">String to Add</param>
		public void AddLine(string line)
		{
			// A line arriving while ReadingMode is NotSet matches no case and is dropped.
			switch (this.ReadingMode)
			{
				case DataManager.ClassReadingMode.PrivateVariablesMode:
					this.PrivateVariables.Add(line);
					break;
				case DataManager.ClassReadingMode.ConstructorsMode:
					this.Constructors.Add(line);
					break;
				case DataManager.ClassReadingMode.MethodsMode:
					this.Methods.Add(line);
					break;
				case DataManager.ClassReadingMode.PropertiesMode:
					this.Properties.Add(line);
					break;
			}
		}

		/// <summary>
		/// Copies the list collection to a new list collection
		/// </summary>
		/// <param name="Source">Original list to copy</param>
		/// <returns>Duplicate of the original list</returns>
		public ArrayList CopyListItems(ArrayList Source)
		{
			// Each item is cast to string, so a non-string element throws InvalidCastException.
			// The result is a new list, so changes to it leave the reader's own lists as they
			// were.
			ArrayList tlist = new ArrayList();
			foreach (string s in Source)
			{
				tlist.Add(s);
			}

			return tlist;
		}

		/// <summary>
		/// Checks to see if the reader has reached the end of a region or not
		/// </summary>
		/// <param name="line">String to Check</param>
		/// <returns>True is this end of a region, False if not</returns>
		private bool EndOfRegion(string line)
		{
			// Check if we are at the end of a region
			if (this.Language == DataManager.ClassOutputLanguage.CSharp)
			{
				// The depth test runs before any decrement. A nested #endregion (depth 1)
				// therefore stays as section content, and only the one at depth 0 ends the custom
				// region.
				if (line.IndexOf(csendregion) > 0)		// found end of a region!
				{
					if (this.RegionCount == 0)
					{
						return true;
					}
				}

				// Nested region markers are not consumed here. ProcessLine adds those lines to the
				// section like any other content.
				if (line.IndexOf(csbeginregion) > 0)	// found the beginning of another region!
				{
					// Increment Region Count - this just means we are walking in a region
					// inside of another region
					this.RegionCount += 1;
				}

				if (line.IndexOf(csendregion) > 0)
				{
					// Decrement the Count
					this.RegionCount -= 1;
				}
			}


			if (this.Language == DataManager.ClassOutputLanguage.VBNet)
			{
				if (line.IndexOf(vbendregion) > 0)		// found end of a region!
				{
					if (this.RegionCount == 0)
					{
						return true;
					}
				}

				if (line.IndexOf(vbbeginregion) > 0)	// found the beginning of another region!
				{
					// Increment Region Count - this just means we are walking in a region
					// inside of another region
					this.RegionCount += 1;
				}

				if (line.IndexOf(vbendregion) > 0)
				{
					// Decrement the Count
					this.RegionCount -= 1;
				}
			}

			// For a language other than CSharp or VBNet this always returns false, so a section
			// never closes.
			return false;
		}

		/// <summary>
		/// For example, "C:\src\Customer.cs" gives "Customer.cs".
		/// </summary>
		public string GetFileNameOnly(string FullPath)
		{
			FileInfo f = new FileInfo(FullPath);
			return f.Name;
		}

		/// <summary>
		/// Reads TempPath from the product's key under HKLM\Software. A missing key or value throws
		/// inside the try, so the getter returns null rather than failing.
		/// </summary>
		public string TempFileDirectory
		{
			get
			{
				string retstring = null;

				try
				{
					RegistryKey HKLM = Registry.LocalMachine;
					HKLM = Registry.LocalMachine.OpenSubKey("Software");
					HKLM = HKLM.OpenSubKey("VelmeRix Automation");
					HKLM = HKLM.OpenSubKey("DataClassBuilder.Net");
					return HKLM.GetValue("TempPath").ToString();
				}
				catch
				{
					return retstring;
				}
			}

			set
			{
				// Only the last subkey is opened writable. When any key in the chain is missing,
				// the value is silently not written.
				RegistryKey HKLM = Registry.LocalMachine;
				HKLM = Registry.LocalMachine.OpenSubKey("Software");
				HKLM = HKLM?.OpenSubKey("VelmeRix Automation");
				HKLM = HKLM?.OpenSubKey("DataClassBuilder.Net", true);

				if (HKLM != null)
				{
					HKLM.SetValue("TempPath", value);
				}
			}
		}

		/// <summary>
		/// Checks to see if any items were added to this object
		/// </summary>
		/// <returns>True if there is any, else false</returns>
		public bool HasItems()
		{
			if (this.PrivateVariables.Count > 0) return true;
			if (this.Constructors.Count > 0) return true;
			if (this.Methods.Count > 0) return true;
			if (this.Properties.Count > 0) return true;
			return false;
		}

		/// <summary>
		/// Processes a Line of .cs code and sees if it is special or not
		/// </summary>
		/// <param name="line">String to parse</param>
		public void ProcessLine(string line)
		{
			// are we NOT in a section yet, if not then lets look for them
			if (this.ReadingMode != DataManager.ClassReadingMode.NotSet)
			{
				if (this.EndOfRegion(line))
				{
					// If we are done with the properties, then we are at the end
					if (this.ReadingMode == DataManager.ClassReadingMode.PropertiesMode)
					{
						this.ClassEnded = true;
					}
					// Returning to NotSet lets RegionCheck look at the next line for another
					// section.
					this.ReadingMode = DataManager.ClassReadingMode.NotSet;
				}
				else
				{
					// the line has no region marks and we are in a section
					this.AddLine(line);
				}
			}
			else
			{
				// check the region to see what section it is!
				this.RegionCheck(line);
			}
		}

		/// <summary>
		/// Routine to read the file, gather up all items and save them for later
		/// </summary>
		/// <param name="ClassName">Name of the Class</param>
		/// <param name="FileName">FileName with the class</param>
		public bool ReadClass(string ClassName, string FileName)
		{
			// Returns false with LastErrorMessage set when TempPath is missing or reading throws.
			// File.Copy and OpenText run before the try, so their exceptions reach the caller
			// instead.
			string fileNameOnly;
			string tString = null;
			string tempFile;

			fileNameOnly = GetFileNameOnly(FileName);

			tempFile = TempFileDirectory;
			if (tempFile == null)
			{
				this.LastErrorMessage = "The TempPath value could not be read from the registry.";
				return false;
			}
			// For example, "C:\Temp" plus "Customer.cs" gives "C:\Temp\Customer.cs".
			if (!tempFile.EndsWith("\\")) tempFile += "\\";
			tempFile += fileNameOnly;

			// Copied each time, so a class file edited since its last read is not read from an old copy
			File.Copy(FileName, tempFile, true);

			WaitForFile(FileName, tempFile);

			// The flags are reset but the four lists are not, so calling ReadClass again on the
			// same instance appends to the lines already gathered.
			this.ClassEnded = false;
			this.ClassStarted = false;

			this.Reader = File.OpenText(tempFile);
			this.LastErrorMessage = "";

			try
			{
				this.Reader.Close();
				this.Reader = new StreamReader(tempFile);
				// For example, ClassName "Customer" gives "class Customer".
				System.Text.StringBuilder sb = new System.Text.StringBuilder("class ");
				sb.Append(ClassName);
				string classSig = sb.ToString();

				this.ClassName = ClassName;			// record the class name so we can find ourselves later

				// Reading stops at end of file or once the properties region closes. If the class
				// is never found, this still returns true with empty lists.
				while ((tString = this.Reader.ReadLine()) != null)
				{
					// Check to see if we are in correct class yet
					if ((this.ClassStarted))
					{
						this.ProcessLine(tString);

						// jump out if we are done
						if (this.ClassEnded) break;
					}
					else
					{
						// we havent found the correct class yet, so keep checking
						if (tString.IndexOf(classSig) > 0)
						{
							this.ClassStarted = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.LastErrorMessage = ex.ToString();
				this.Reader.Close();
				this.Reader = null;
				return false;
			}
			finally			// lets make sure we close it
			{
				try 
				{
					this.Reader.Close();
					this.Reader = null;
				}
				catch{};
			}

			return true;
		}

		/// <summary>
		/// Checks a string to see if it is a special region
		/// </summary>
		/// <param name="line">Code to look at</param>
		public void RegionCheck(string line)
		{
			// check to see if my region indicator is at the start of this line.  If it is then we have
			// found a section line.
			// variables region
			// constructors region
			// methods region
			// properties region

			if (language == DataManager.ClassOutputLanguage.CSharp)
			{
				if (line.IndexOf(csvariablesregion) > 0) 
				{ 
					this.ReadingMode = DataManager.ClassReadingMode.PrivateVariablesMode; 
					this.regioncount = 0;
				}

				if (line.IndexOf(csconstructorsregion) >0) 
				{
					this.ReadingMode = DataManager.ClassReadingMode.ConstructorsMode;
					this.regioncount = 0;
				}
	
				if (line.IndexOf(csmethodsregion) > 0)
				{
					this.ReadingMode = DataManager.ClassReadingMode.MethodsMode;
					this.regioncount = 0;
				}

				if (line.IndexOf(cspropertiesregion) > 0)
				{
					this.ReadingMode = DataManager.ClassReadingMode.PropertiesMode;
					this.regioncount = 0;
				}
			}


			if (language == DataManager.ClassOutputLanguage.VBNet)
			{
				if (line.IndexOf(vbvariablesregion) > 0) 
				{ 
					this.ReadingMode = DataManager.ClassReadingMode.PrivateVariablesMode; 
					this.regioncount = 0;
				}

				if (line.IndexOf(vbconstructorsregion) >0) 
				{
					this.ReadingMode = DataManager.ClassReadingMode.ConstructorsMode;
					this.regioncount = 0;
				}
	
				if (line.IndexOf(vbmethodsregion) > 0)
				{
					this.ReadingMode = DataManager.ClassReadingMode.MethodsMode;
					this.regioncount = 0;
				}

				if (line.IndexOf(vbpropertiesregion) > 0)
				{
					this.ReadingMode = DataManager.ClassReadingMode.PropertiesMode;
					this.regioncount = 0;
				}
			}
		}
		public bool WaitForFile(string SourceFile, string DestFile)
		{
			FileInfo sourceinfo = new FileInfo(SourceFile);
			FileInfo destinfo = new FileInfo(DestFile);
			long sourcesize;
			long destsize;
			sourcesize = sourceinfo.Length;

			for (int counter = 0; counter < 1000; counter++)
			{
				destsize = destinfo.Length;
				if (sourcesize == destsize) return true;
			}
			return false;
		}

		#region Properties


		public string ClassName
		{
			get { return this.classname; }
			set { this.classname = value; }
		}
		public bool ClassEnded
		{
			get { return this.classended; }
			set { this.classended = value; }
		}
		public bool ClassStarted
		{
			get { return this.classstarted; }
			set { this.classstarted = value; }
		}
		public bool CollectionClass
		{
			get { return this.collectionclass; }
			set { this.collectionclass = value; }
		}
		public ArrayList Constructors
		{
			get { return this.constructors; }
			set { this.constructors = value; }
		}
		public string FileName
		{
			get { return this.filename; }
			set { this.filename = value; }
		}
		public DataManager.ClassOutputLanguage Language
		{
			get { return this.language; }
			set { this.language = value; }
		}
		public string LastErrorMessage
		{
			get { return this.lasterrormessage; }
			set { this.lasterrormessage = value; }
		}
		public ArrayList Methods
		{
			get { return this.methods; }
			set { this.methods = value; }
		}
		public ArrayList PrivateVariables
		{
			get { return this.privatevariables; }
			set { this.privatevariables = value; }
		}
		public ArrayList Properties
		{
			get { return this.properties; }
			set { this.properties = value; }
		}
		public DataManager.ClassReadingMode ReadingMode
		{
			get { return this.readingmode; }
			set { this.readingmode = value; }	 
		}
		public StreamReader Reader
		{
			get { return this.reader; }
			set { this.reader = value; }
		}
		public int RegionCount
		{
			get { return this.regioncount; }
			set { this.regioncount = value; }
		}
		/// <summary>
		/// An alias for TempFileDirectory; every access goes to the registry.
		/// </summary>
		public string TempPath
		{
			get { return this.TempFileDirectory; }
			set { this.TempFileDirectory = value; }
		}
		#endregion
	}

	/// <summary>
	/// Holds one ClassReader per class that yielded at least one line.
	/// </summary>
	public class ClassReadersCollection : CollectionBase
	{
		#region Custom Private Variables
		private string lasterrormessage;
		#endregion

		public ClassReadersCollection()
		{

		}

		public void Add(ClassReader Reader)
		{
			// Readers with no lines are never stored, so GenerateList returns an empty list for
			// their class.
			if (Reader.HasItems())
			{
				this.List.Add(Reader);
			}
		}

		public ArrayList GenerateList(string ClassName, DataManager.ClassReadingMode ReadingMode)
		{
			ArrayList tlist = new ArrayList();

			foreach (ClassReader item in this.List)
			{
				// Names are compared case-insensitively and the first matching reader wins. An
				// unknown name, or the NotSet mode, gives an empty list.
				if (item.ClassName.ToLower() == ClassName.ToLower())
				{
					switch (ReadingMode)
					{
						case DataManager.ClassReadingMode.PrivateVariablesMode:
							tlist = item.CopyListItems(item.PrivateVariables);
							return tlist;
						case DataManager.ClassReadingMode.ConstructorsMode:
							tlist = item.CopyListItems(item.Constructors);
							return tlist;
						case DataManager.ClassReadingMode.MethodsMode:
							tlist = item.CopyListItems(item.Methods);
							return tlist;
						case DataManager.ClassReadingMode.PropertiesMode:
							tlist = item.CopyListItems(item.Properties);
							return tlist;
					}	
					
				}
			}

			return tlist;
		}

		/// <summary>
		/// For example, ("Customer", false, "Collection", true) gives "CustomerCollection". Spaces
		/// are removed only after joining the parts.
		/// </summary>
		public string NewObjectName(string ClassName, bool LowerCase, string AppendText, bool AppendToEnd)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			if (AppendToEnd == false)
			{
				sb.Append(AppendText);
				sb.Append(ClassName);
			}
			else
			{
				sb.Append(ClassName);
				sb.Append(AppendText);
			}

			string temp;
			temp = sb.ToString();
			temp = temp.Replace(" ", "");

			if (LowerCase)
			{
				return temp.ToLower();
			}
			else
			{
				return temp;
			}
		}
		/// <summary>
		/// Reads each table's ClassName, plus "&lt;ClassName&gt;Collection" when
		/// CreateCollectionClass is set, copying and scanning the file once per class. It stops at
		/// the first failure; readers already added stay in the collection.
		/// </summary>
		public bool ReadClasses(string ClassFileName, DBCollection DBCol, DataManager.ClassOutputLanguage Language)
		{
			bool ret = true;
			ClassReader item = null;
			foreach (Database db in DBCol)
			{
				foreach (DataTable dt in db.Tables)
				{
					item = new ClassReader(Language);
					ret = item.ReadClass(dt.ClassName, ClassFileName);
					if (ret == false)
					{
						this.LastErrorMessage = item.LastErrorMessage;
						return false;
					}
					this.Add(item);

					if (dt.CreateCollectionClass)
					{
						// Create the class name
						string ClassName;

						ClassName = NewObjectName(dt.ClassName, false, "Collection", true);

						// create the collection class
						item = new ClassReader(Language);
						ret = item.ReadClass(ClassName, ClassFileName);
						if (ret == false)
						{
							this.LastErrorMessage = item.LastErrorMessage;
							return false;
						}
						this.Add(item);

					}
				}
			}

			return true;
		}

		#region Properties

		public ClassReader this[int Index]
		{
			get { return (ClassReader)this.List[Index]; }
		}

		public string LastErrorMessage
		{
			get { return this.lasterrormessage; }
			set { this.lasterrormessage = value; }
		}
		#endregion
	}
}
