/*
 * Holds the settings for searching the Mouser distributor: branding, which fields to fill when a
 * part is created from a search result, character replacements, and country, language and
 * currency. A single instance is created lazily under a lock. LoadFromConfiguration deserializes
 * Mouser.config from the application path, then overrides the locale settings with database
 * properties. Unload drops the instance, so the next call rereads both the file and the
 * properties. Several setters and getters substitute defaults for blank values, and
 * FindFieldMappingsForTable merges the common mappings with those of a matching table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace SYDALIX.CIP.DistributorSearch.Mouser
{
  /// <summary>
  /// Sets the XML root element name that both deserializing and saving use.
  /// </summary>
  [XmlRoot("Configuration")]
	public class MouserConfiguration : IDistributorConfiguration
	{
    /// <summary>
    /// A fixed limit exposed through MaxResults; it is not read from the file.
    /// </summary>
    private const int MAXRESULTS = 50;

    private const string MOUSER_CONFIG_FILE = "Mouser.config";

    public const string DEFAULT_BRAND = "Mouser";
    public const string DEFAULT_BRAND_LOGO = "distributor-mouser.png";
    
    public const string DB_COUNTRY_PROPERTY = "MouserCountry";
    public const string DB_LANGUAGE_PROPERTY = "MouserLanguage";
    public const string DB_CURRENCY_PROPERTY = "MouserCurrency";
    public const string DEFAULT_COUNTRY = "US";
    public const string DEFAULT_LANGUAGE = "en-US";
    public const string DEFAULT_CURRENCY = "USDu";

    #region Singleton

    private static object _lock = new object();
    private static MouserConfiguration _uniqueInstance;

    #endregion Singleton


    #region Attributes

        // Mouser brand name and logo to show in the search results.
        private string brand = DEFAULT_BRAND;
        private string brandLogo = DEFAULT_BRAND_LOGO;

        // Specifics about which fields to populate from Mouser's part when creating a CIP part.
        private List<FieldMapping> _commonMappings;
        private List<TableMapping> _tableMappings;
        private List<ManufacturerFieldMapping> _manufacturerPartMappings;

        // Specifics about certain fields with generated data.
        private string _schematicSymbolField;
        /// <summary>
        /// The size fields are left at 0 when the file does not set them.
        /// </summary>
        private int _schematicSymbolFieldSize;
        private string _defaultSchematicSymbol;
        private string _footprintField;
        private int _footprintFieldSize;
        private string _defaultFootprint;

        // Name of the time field in which to store 
        // the update time when creating a new entry.
        private string _updateTimeField;

        // Mouser search configuration.
        private string country = DEFAULT_COUNTRY;
        private string language = DEFAULT_LANGUAGE;
        private string currency = DEFAULT_CURRENCY;

        // Character replacements to perform on search results.
        private List<Replacement> _charsToReplace;

        // Part image field.
        private string _imageField;

        /// <summary>
        /// The fields with standard, hard-coded names.
        /// </summary>
        private List<DataField> _standardFields;
        #endregion Attributes



        /// <summary>
        /// Gets the current configuration by loading the configuration file if required.
        /// </summary>
        /// <returns></returns>
        internal static MouserConfiguration LoadFromConfiguration()
        {
          // The file read and the three database reads all happen while the lock is held. If Load
          // throws, for example because the file is missing, _uniqueInstance stays null and the
          // next call tries again.
          lock(_lock)
          {
            // Load the file if required.
            if (_uniqueInstance == null)
            {
              // Determine the path to the configuration XML file.
              string configPath = Path.Combine(Global.ApplicationPath, MOUSER_CONFIG_FILE);
              _uniqueInstance = Load(configPath);
              // Database values take precedence over anything the file set. A null or empty result
              // falls back to the default through the property setters.
              _uniqueInstance.Country = Global.dbAdapter.GetProperty(DB_COUNTRY_PROPERTY, DEFAULT_COUNTRY);
              _uniqueInstance.Currency = Global.dbAdapter.GetProperty(DB_CURRENCY_PROPERTY, DEFAULT_CURRENCY);
              _uniqueInstance.Language = Global.dbAdapter.GetProperty(DB_LANGUAGE_PROPERTY, DEFAULT_LANGUAGE);
            }

            return _uniqueInstance;
          }
        }

        /// <summary>
        /// Builds a new object on every call, without caching or locking. FileMode.Open throws if
        /// the file does not exist, and the finally block closes the stream even when Deserialize
        /// throws.
        /// </summary>
        public static MouserConfiguration Load(string path)
        {
            MouserConfiguration toReturn;
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(MouserConfiguration));
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            try
            {
                toReturn = (MouserConfiguration)xmlSerializer.Deserialize(fileStream);
            }
            finally
            {
                fileStream.Close();
            }
            xmlSerializer = null;
            fileStream = null;
            return toReturn;
        }

        /// <summary>
        /// Takes the lock so that clearing the instance cannot interleave with a load in progress.
        /// </summary>
        public static void Unload()
        {
            lock (_lock)
            {
                _uniqueInstance = null;
            }
        }

        #region Properties
            /// <summary>
            /// Gets the search distributor's name.
            /// </summary>
            public string Name{
                get{
                    return Brand;
                }
            }

            /// <summary>
            /// Gets the location of the DistributorLogo for Mouser.
            /// </summary>
            public string Logo{
                get{
                    return BrandLogo;
                }
            }


            public string Country {
              get {
                return country;
              }
              set {
                // Only null or empty values fall back to "US". Unlike Brand, whitespace is not
                // trimmed, so "  " is stored as-is. Language and Currency below behave the same
                // way.
                if (string.IsNullOrEmpty(value))
                {
                  country = DEFAULT_COUNTRY;
                }
                else
                {
                  country = value;
                }
              }
            }

            public string Language {
              get {
                return language;
              }
              set {
                if (string.IsNullOrEmpty(value))
                {
                  language = DEFAULT_LANGUAGE;
                }
                else
                {
                  language = value;
                }
              }
            }

            public string Currency {
              get {
                return currency;
              }
              set {
                if (string.IsNullOrEmpty(value))
                {
                  currency = DEFAULT_CURRENCY;
                }
                else
                {
                  currency = value;
                }
              }
            }


            public string SearchServiceUrl
            {
                get
                {
                    return "";
                }

                set
                {
                }
            }

            public string SchematicSymbolField {
              get {
                return _schematicSymbolField;
              }
              set {
                _schematicSymbolField = value;
              }
            }

            public int SchematicSymbolFieldSize {
              get {
                return _schematicSymbolFieldSize;
              }
              set {
                _schematicSymbolFieldSize = value;
              }
            }

            public string DefaultSchematicSymbol {
              get {
                // A blank value is replaced by "UNASSIGNED" and written back into the field on
                // read, so a later SaveToFile writes "UNASSIGNED" too. DefaultFootprint behaves
                // the same way.
                if (_defaultSchematicSymbol == null || _defaultSchematicSymbol.Trim() == string.Empty)
                {
                  _defaultSchematicSymbol = "UNASSIGNED";
                }
                return _defaultSchematicSymbol;
              }
              set {
                _defaultSchematicSymbol = value;
              }
            }

            public string FootprintField {
              get {
                return _footprintField;
              }
              set {
                _footprintField = value;
              }
            }

            public int FootprintFieldSize {
              get {
                return _footprintFieldSize;
              }
              set {
                _footprintFieldSize = value;
              }
            }

            public string DefaultFootprint {
              get {
                if (_defaultFootprint == null || _defaultFootprint.Trim() == string.Empty)
                {
                  _defaultFootprint = "UNASSIGNED";
                }
                return _defaultFootprint;
              }
              set {
                _defaultFootprint = value;
              }
            }

            public string UpdateTimeField {
              get {
                return _updateTimeField;
              }
              set {
                _updateTimeField = value;
              }
            }

            /// <summary>
            /// Serialized as a CharacterReplacements element with one Replacement child for each
            /// entry.
            /// </summary>
            [XmlArray(ElementName = "CharacterReplacements"), XmlArrayItem(ElementName = "Replacement")]
            public List<Replacement> CharacterReplacements
            {
                get
                {
                    return _charsToReplace;
                }
                set
                {
                    _charsToReplace = value;
                }
            }

            public List<TableMapping> TableMappings
            {
                get
                {
                    return _tableMappings;
                }
            }

            public List<FieldMapping> CommonMappings
            {
                get
                {
                    return _commonMappings;
                }
            }

            public List<ManufacturerFieldMapping> ManufacturerPartMappings {
                get {
                    return _manufacturerPartMappings;
                }
            }

            public string ImageField {
              get
              {
                return _imageField;
              }
              set
              {
                _imageField = value;
              }
            }

            public int MaxResults
            {
                get
                {
                    return MAXRESULTS;
                }
            }

            /// <summary>
            /// Serialized as a StandardFields element with one Field child per entry; it is filled
            /// on deserialization through the list the constructor allocated.
            /// </summary>
            [XmlArray(ElementName = "StandardFields"), XmlArrayItem(ElementName = "Field")]
            public List<DataField> StandardFields {
              get {
                return _standardFields;
              }
            }


            /// <summary>
            /// Gets or sets the brand to be used when displaying search results.
            /// </summary>
            /// <remarks>Defaults to 'Mouser'.</remarks>
            public string Brand {
              get {
                return brand;
              }

              set {
                // Blank includes whitespace: "  " resets the brand to "Mouser". BrandLogo below
                // follows the same rule.
                if (value == null || value.Trim() == "")
                {
                  brand = DEFAULT_BRAND;
                }
                else
                {
                  brand = value;
                }
              }
            }

            /// <summary>
            /// Gets or sets the brand logo to be used when displaying search results.
            /// </summary>
            /// <remarks>Defaults to 'distributor-mouser.png'.</remarks>
            public string BrandLogo {
              get {
                return brandLogo;
              }

              set {
                if (value == null || value.Trim() == "")
                {
                  brandLogo = DEFAULT_BRAND_LOGO;
                }
                else
                {
                  brandLogo = value;
                }
              }
            }


        #endregion Properties




		/// <summary>
		/// The four lists must exist before XmlSerializer fills the getter-only collection
		/// properties.
		/// </summary>
		public MouserConfiguration()
		{
			_tableMappings = new List<TableMapping>();
			_commonMappings = new List<FieldMapping>();
            _manufacturerPartMappings = new List<ManufacturerFieldMapping>();
            _standardFields = new List<DataField>();
		}

        public MouserConfiguration(string searchServiceUrl)
        {
            _tableMappings = new List<TableMapping>();
            _commonMappings = new List<FieldMapping>();
            _manufacturerPartMappings = new List<ManufacturerFieldMapping>();
            _standardFields = new List<DataField>();
            SearchServiceUrl = searchServiceUrl;
        }

        /// <summary>
        /// Serializes the current instance to XML.
        /// </summary>
        /// <returns>The serialized object in XML.</returns>
        public string XmlEncode()
        {
            // Unlike SaveToFile, this serializes without taking _lock.
            StringBuilder xml = new StringBuilder();
            StringWriter writer = new StringWriter(xml);
            XmlSerializer xmlSerializer = new XmlSerializer(GetType());
            xmlSerializer.Serialize(writer, this);
            writer.Close();
            return xml.ToString();
        }


        /// <summary>
        /// The result starts with the common mappings, followed by the field mappings of every
        /// TableMapping whose name matches. The match ignores case under the current culture, so
        /// "resistors" matches "Resistors". Duplicates are kept, and a new list is returned on each
        /// call, although the mapping objects inside it are shared.
        /// </summary>
        public List<FieldMapping> FindFieldMappingsForTable(string table)
        {
            List<FieldMapping> fieldMappings = new List<FieldMapping>();

            // Add the common mappings.
            fieldMappings.AddRange(_commonMappings);

            // Search the table mappings and return all that match the given table name.
            foreach (TableMapping tableMapping in _tableMappings)
            {
                if (tableMapping.Table.Equals(table, StringComparison.CurrentCultureIgnoreCase))
                {
                    fieldMappings.AddRange(tableMapping.FieldMappings);
                }
            }

            return fieldMappings;
        }


        /// <summary>
        /// Saves the current configuration to an XML file.
        /// Note that this method will overwrite any existing file.
        /// </summary>
        /// <param name="path"></param>
        public void SaveToFile(string path)
        {
            XmlSerializer serializer = null;
            StreamWriter writer = null;
            try
            {
                serializer = new XmlSerializer(GetType());
                // Passing false truncates any existing file. The finally block closes the writer
                // even if serialization throws, which can leave a partial file.
                writer = new StreamWriter(path, false);
                lock (_lock)
                {
                    serializer.Serialize(writer, this);
                    writer.Flush();
                }
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
                serializer = null;
                writer = null;
            }
        }
	}
}
