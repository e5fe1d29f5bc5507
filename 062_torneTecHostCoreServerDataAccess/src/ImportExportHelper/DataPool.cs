using System;
using System.Xml;
using System.Globalization;
using System.Threading;

namespace torneTec.HostCoreServer.DataAccess.ImportExportHelper
{
    /// <summary>
    /// Wrapper class to fetch resource from Resources.resx file
    /// </summary>
    public class CustomResourceManager
    {
        #region Fields
        
        /// <summary>
        /// Underlying <see cref="System.Resources.ResourceManager"/> instance
        /// </summary>
        private System.Resources.ResourceManager resManager; 

        #endregion

        #region Construction
        
        /// <summary>
        /// Private default constructor just to prevent possible instantiation of the class from outside.
        /// </summary>
        private CustomResourceManager()
        {
            // Wraps the generated Resources manager, so lookups here resolve against the same
            // embedded resource set.
            this.resManager = Resources.ResourceManager;
        }

        #endregion
        
        #region Properties
        
        /// <summary>
        /// Custom manager handling resources
        /// </summary>
        public static CustomResourceManager Instance
        {
            get
            {
                // Lazy creation without locking: two threads reaching this at once can each build
                // an instance, and the last assignment wins.
                if (instance == null)
                {
                    instance = new CustomResourceManager();
                }
                return instance;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Retrieves a string for the given identifier. Returns null if no string exists.
        /// </summary>
        /// <param name="identifier">Identifier for the string to be retrieved</param>
        /// <returns>String representing for the identifier</returns>
        public string GetString(string identifier)
        {
            // No culture argument is passed, so the lookup uses the current thread's UI culture
            // rather than Resources.Culture.
            return this.resManager.GetString(identifier); 
        }

        #endregion
        
        #region Variable Declaration
        
        /// <summary>
        /// Static instance
        /// </summary>
        private static CustomResourceManager instance = null;

        #endregion
    }

    #region CommonHelper
    
    /// <summary>
    /// Class containing some common helper functions used in some places of the project
    /// </summary>
    public static class CommonHelper
    {
        #region Static functionality

        #region CalculateCRC
        /// <summary>
        /// Return a CRC-32 for the given byte array
        /// </summary>
        /// <param name="buffer">byte array for which CRC is to be calculated</param>
        /// <returns>CRC of the given byte array</returns>
        public static uint CalculateCRC(byte [] buffer)
        {
            uint crc;
            uint[] table = new uint[256];
            // The standard CRC-32 polynomial in normal form; the loop below bit-reverses it for
            // the reflected, least-significant-bit-first table.
            uint polynomial = 0x4c11db7;
            uint initial = 0;
            uint length = (uint)buffer.Length;
            uint temp = polynomial;
            polynomial = 0;
            // Reverses all 32 bits, so 0x04C11DB7 becomes 0xEDB88320.
            for(uint i = 0; i < 32; ++i)
            {
                polynomial <<= 1;
                if ( (temp & 1) != 0 )
                    ++polynomial;
                temp >>= 1;
            }
            // Builds the 256-entry lookup on every call; each entry is the byte value shifted
            // through eight reflected division steps.
            for(uint i = 0; i < 256; ++i)
            { 
                crc = i;
                for(uint j = 8; j > 0; --j)
                {
                    if ( (crc & 1) != 0 )
                        crc = (crc >> 1) ^ polynomial;
                    else
                        crc >>= 1;
                }
                table[i] = crc;
            }
            // Starting from 0xFFFFFFFF and inverting at the end gives the common CRC-32 result,
            // e.g. the ASCII bytes "123456789" yield 0xCBF43926.
            crc = initial ^ 0xffffffff;
            uint position = 0;
            while (length-- > 0)
            {
                // Shifting the byte left by 24 and back right by 24 leaves just the byte, so only
                // its low eight bits reach the table index.
                temp = ((uint)buffer[position++] << 24);
                crc = (crc >> 8) ^ table[(crc ^ (temp >> 24)) & 0xff];
            }
            return crc ^ 0xffffffff;
        }
        #endregion 
  
        #region Find longest string
        
        /// <summary>
        /// Finds longest string form the given array
        /// </summary>
        /// <param name="values">string collection to find longest item</param>
        /// <returns>longest string</returns>
        public static string FindLongest(string [] values)
        {
            // Null entries are skipped; for an empty or all-null array the result is the empty
            // string, never null.
            string longest = string.Empty;
            for(int i=0; i<values.Length; ++i)
            {
                // Strict greater-than keeps the first of several equally long strings.
                if (values[i] != null && 
                    values[i].Length > longest.Length)
                {
                    longest = values[i];
                }
            }
            return longest;
        }        
        #endregion

        /// <summary>
        /// Gets the the specified <see cref="XmlAttribute"/> from the given collection
        /// </summary>
        /// <param name="attributes">Collection of attributes to be searched</param>
        /// <param name="name">Name of attribute</param>
        /// <returns>XML attributes with the given name</returns>
        public static T GetAttribute<T>(XmlAttributeCollection attributes, string name) where T : IConvertible
        {
            // Missing input, a missing attribute and an empty value all give default(T): false for
            // bool, null for string, 0 for numbers.
            if (attributes == null || name == null)
            {
                return default(T);
            }
            XmlAttribute attrib = attributes[name];
            if (attrib == null || string.IsNullOrEmpty(attrib.Value))
            {
                return default(T);
            }
        
            // A null format provider means the current culture governs number parsing; a value
            // that cannot be converted throws.
            return (T)Convert.ChangeType(attrib.Value, typeof(T), null);
        }

        /// <summary>
        /// Locates index of an object in the array
        /// </summary>
        /// <param name="items">Array containing searchable items</param>
        /// <param name="item">object to search in the array</param>
        /// <returns>Index of the object in the array</returns>
        public static int FindIndex(string [] items, string item)
        {
            for(int i=0; i < items.Length; ++i)
            {
                // Case-insensitive match; the first matching position is returned, and -1 if none
                // matches.
                if (string.Compare(item, items[i], true) == 0)
                {
                    return i;
                }
            }
            return -1;
        }
        
        /// <summary>
        /// Sets the specified curreny culture in the Thread for the user
        /// </summary>
        /// <param name="name">Name of the culture to be set</param>
        /// <returns>Previously set culture</returns>
        public static CultureInfo SetCultureInfo(string name)
        {
            // Changes only the calling thread; the caller is expected to restore the returned
            // culture.
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            CultureInfo sudaneseCulture = new CultureInfo(name);
            Thread.CurrentThread.CurrentCulture = sudaneseCulture;
            return previous;
        }        
        #endregion
    } 
    #endregion
}
