using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;


  /// <summary>
  /// Create a New INI file to store or load data
  /// </summary>
public class IniFileXS
    {
        #region External calls
        /// <summary>
        /// Writes data to the INI file
        /// </summary>
        /// <param name="Section">INI section</param>
        /// <param name="Key">INI key</param>
        /// <param name="VALUE">Value</param>
        /// <param name="FilePath">INI file path</param>
        /// <returns></returns>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern int WritePrivateProfileString(string Section, string Key, string VALUE, string FilePath);

        /// <summary>
        /// Gets data from the INI file
        /// </summary>
        /// <param name="Section">INI section</param>
        /// <param name="Key">INI Key</param>
        /// <param name="DEFAULT">Default value if Key not found</param>
        /// <param name="RetVal">INI Key value</param>
        /// <param name="Size">Size of retreived value</param>
        /// <param name="FilePath">INI file path</param>
        /// <returns></returns>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileString(string Section, string Key, string DEFAULT, StringBuilder RetVal, int Size, string FilePath);
        #endregion

        #region Variables
        /// <summary>
        /// Name of the current executable
        /// </summary>
        private string EXE = Assembly.GetExecutingAssembly().GetName().Name;

        /// <summary>
        /// Full path of the INI file
        /// </summary>
        private string Path;
        #endregion

        #region Constructors
        /// <summary>
        /// Sets full path to INI file
        /// </summary>
        /// <param name="IniPath">INI file (including full path of directory)</param>
        public IniFileXS(string IniPath = null)
        {
            // With no path, the file is the assembly name plus ".ini", resolved against the
            // current working directory.
            Path = new FileInfo(IniPath ?? EXE + ".ini").FullName;
        }
        #endregion

        #region Methods
        #region Read
        /// <summary>
        /// Read data from the INI file
        /// </summary>
        /// <param name="Key">INI Key</param>
        /// <param name="Section">INI Key section</param>
        /// <returns>Value of the INI Key</returns>
        public string Read(string Key, string Section = null)
        {
            var RetVal = new StringBuilder(255);
            // The buffer holds 255 chars, so longer values come back cut short, and a missing key
            // returns "".
            GetPrivateProfileString(Section ?? EXE, Key, "", RetVal, 255, Path);
            return RetVal.ToString();
        }
        #endregion

        #region Write
        /// <summary>
        /// Write data to the INI file
        /// </summary>
        /// <param name="Key">INI Key</param>
        /// <param name="VALUE">Value of the INI Key</param>
        /// <param name="Section">INI Key Section (INI Key will be created if it does not exist)</param>
        public void Write(string Key, string VALUE, string Section = null)
        {
            WritePrivateProfileString(Section ?? EXE, Key, VALUE, Path);
        }
        #endregion

        #region DeleteKey
        /// <summary>
        /// Delete the given Key from the INI file
        /// </summary>
        /// <param name="Key">INI Key</param>
        /// <param name="Section">INI Key Section</param>
        public void DeleteKey_(string Key, string Section = null)
        {
            // A null value makes WritePrivateProfileString remove the key.
            Write(Key, null, Section ?? EXE);
        }
        #endregion

        #region DeleteSection
        /// <summary>
        /// Delete all INI Keys in the given Key Section
        /// </summary>
        /// <param name="Section">INI Key Section to be deleted</param>
        public void DeleteSection_(string Section = null)
        {
            // A null key makes WritePrivateProfileString remove the whole section.
            Write(null, null, Section ?? EXE);
        }
        #endregion

        #region KeyExists
        /// <summary>
        /// Check if the given INI Key exists
        /// </summary>
        /// <param name="Key">Key to be checked</param>
        /// <param name="Section">INI Key section</param>
        /// <returns>TRUE if Key exists, otherwise FALSE</returns>
        public bool KeyExists(string Key, string Section = null)
        {
            // A key with an empty value counts as missing.
            return Read(Key, Section).Length > 0;
        }
        #endregion
        #endregion
        /// <summary>
        /// Takes section, key, value, unlike Write(key, value, section).
        /// </summary>
        public void WriteString(string xSection, string xKey, string xValue)
        {
         Write(xKey, xValue, xSection);
        }
         
        /// <summary>
        /// On a missing or empty key, the default is written to the file and returned, so the first
        /// read creates the entry.
        /// </summary>
        public string GetString(string xSection, string xKey, string XValue)
        {
         if (KeyExists(xKey, xSection)) return Read(xKey,xSection);
         else 
         {
           Write(xKey, XValue, xSection);  
           return XValue;
         }
        }

       public void DeleteKey(string xSection, string xKey)
       {
        DeleteKey_(xKey, xSection);
       }

       public void DeleteSection(string xSection)
       {
        DeleteSection_(xSection);
       }

    }
