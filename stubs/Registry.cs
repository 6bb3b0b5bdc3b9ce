// Stand-in for the Windows registry (Microsoft.Win32.Registry gives no keys on Linux). Keys are
// folders and values are files under a root folder: the STUB_REGISTRY_ROOT environment variable,
// or ~/.registry when it is not set. Only the members that ClassReader calls are here.
namespace Microsoft.Win32
{
    using System;
    using System.IO;

    /// <summary>
    /// The root keys.
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// HKEY_LOCAL_MACHINE, the folder of that name under the root folder.
        /// </summary>
        public static RegistryKey LocalMachine
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("STUB_REGISTRY_ROOT");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".registry");
                }
                return new RegistryKey(Path.Combine(root, "HKEY_LOCAL_MACHINE"), false);
            }
        }
    }

    /// <summary>
    /// A key: a folder whose subfolders are its subkeys and whose files are its values.
    /// </summary>
    public class RegistryKey
    {
        private readonly string folder;
        private readonly bool writable;

        internal RegistryKey(string folder, bool writable)
        {
            this.folder = folder;
            this.writable = writable;
        }

        /// <summary>
        /// The subkey opened for reading, or null when it does not exist.
        /// </summary>
        public RegistryKey OpenSubKey(string name)
        {
            return this.OpenSubKey(name, false);
        }

        /// <summary>
        /// The subkey, opened for writing when asked, or null when it does not exist.
        /// </summary>
        public RegistryKey OpenSubKey(string name, bool writable)
        {
            string path = Path.Combine(this.folder, name);
            return Directory.Exists(path) ? new RegistryKey(path, writable) : null;
        }

        /// <summary>
        /// The value's text, or null when the key has no value of that name.
        /// </summary>
        public object GetValue(string name)
        {
            string path = Path.Combine(this.folder, name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        /// <summary>
        /// Stores the value's text; a key opened for reading refuses, as the registry does.
        /// </summary>
        public void SetValue(string name, object value)
        {
            if (!this.writable)
            {
                throw new UnauthorizedAccessException("Cannot write to the registry key.");
            }
            File.WriteAllText(Path.Combine(this.folder, name), value.ToString());
        }
    }
}
