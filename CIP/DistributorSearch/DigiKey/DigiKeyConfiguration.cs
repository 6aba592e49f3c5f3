using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Configuration;
using System.Collections.Generic;
using System.Xml.XmlConfiguration;
using System.Data.SqlClient;

namespace SYDALIX.CIP.DistributorSearch.DigiKey
{
    /// <summary>
    /// DigiKey's configuration.
    /// 
    /// Only use settings that are not necessary for communicating with Digi-Key and/or for DigiKey search only here.
    /// For example, settings for Threshold Analog should live under SYDALIX.CIP.DistributorSearch.
    /// </summary>
    [XmlRoot("Configuration")]
    public class DigiKeyConfiguration : IDistributorConfiguration
    {
        #region Constants
        private const int MAXRESULTS = 100;
        private const string DIGIKEY_CONFIG_FILE = "Digikey.config";
        public const string DB_SITE_PROPERTY = "DigiKeyCustomerSite";
        public const string DB_LANGUAGE_PROPERTY = "DigiKeyCustomerLanguage";
        /// <summary>
        /// Default DigiKey site
        /// </summary>
        public const string DEFAULT_SITE = "US";
        /// <summary>
        /// Default language
        /// </summary>
        public const string DEFAULT_LANGUAGE = "EN";
        /// <summary>
        /// Default currency
        /// </summary>
        public const string DEFAULT_CURRENCY = "USD";

        private static object _lock = new object();
        public const string DEFAULT_NAME = "Digi-Key";
        public const string DEFAULT_LOGO = "distributor-digi-key.jpg";
        #endregion

        #region Class variables
        private static DigiKeyConfiguration _uniqueInstance = null;
        private List<FieldMapping> _commonMappings;
        private List<TableMapping> _tableMappings;
        private List<ManufacturerFieldMapping> _manufacturerPartMappings;
        private string _searchServiceUrl;
        private string _schematicSymbolField;
        private int _schematicSymbolFieldSize;
        private string _defaultSchematicSymbol;
        private string _footprintField;
        private int _footprintFieldSize;
        private string _defaultFootprint;
        private List<Replacement> _charsToReplace;
        private List<DataField> _standardFields;
        private string _updateTimeField;
        private string _imageField;
        private string site = DEFAULT_SITE;
        private string language = DEFAULT_LANGUAGE;
        private string currency = DEFAULT_CURRENCY;
        #endregion

        #region Class methods
        /// <summary>
        /// Get the configuration from the disk file
        /// </summary>
        /// <returns>A configuration object initialized with values from the file</returns>
        public static DigiKeyConfiguration LoadFromConfiguration()
        {
            lock (_lock)
            {
                if (_uniqueInstance == null)
                {
                    string filePath = Path.Combine(Global.ApplicationPath, DIGIKEY_CONFIG_FILE);
                    _uniqueInstance = Load(filePath);
                    _uniqueInstance.Site = Global.dbAdapter.GetProperty(DB_SITE_PROPERTY, DEFAULT_SITE);
                    _uniqueInstance.Language = Global.dbAdapter.GetProperty(DB_LANGUAGE_PROPERTY, DEFAULT_LANGUAGE);
                }
                return _uniqueInstance;
            }
        }

        public static DigiKeyConfiguration Load(string path)
        {
            DigiKeyConfiguration tConfig = null;
            XmlSerializer xs = new XmlSerializer(typeof(DigiKeyConfiguration));
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            tConfig = (DigiKeyConfiguration)xs.Deserialize(fs);
            fs.Close();
            xs = null;
            fs = null;
            return tConfig;
        }

        public static void Unload()
        {
            _uniqueInstance = null;
        }

        public static string GetCurrenctyCodeForCountry(string countryCode)
        {
            string returnValue = "";
            switch (countryCode)
            {
                case "AT":
                    returnValue = "EUR";
                    break;
                case "BE":
                    returnValue = "EUR";
                    break;
                case "CA":
                    returnValue = "CAD";
                    break;
                case "CN":
                    returnValue = DEFAULT_CURRENCY;
                    break;
                case "DK":
                    returnValue = "EUR";
                    break;
                case "FI":
                    returnValue = "EUR";
                    break;
                case "FR":
                    returnValue = "EUR";
                    break;
                case "DE":
                    returnValue = "EUR";
                    break;
                case "GR":
                    returnValue = "EUR";
                    break;
                case "HK":
                    returnValue = "HKD";
                    break;
                case "IE":
                    returnValue = "EUR";
                    break;
                case "IT":
                    returnValue = "EUR";
                    break;
                case "JP":
                    returnValue = "JPY";
                    break;
                case "LU":
                    returnValue = "EUR";
                    break;
                case "NL":
                    returnValue = "EUR";
                    break;
                case "NZ":
                    returnValue = "NZD";
                    break;
                case "NO":
                    returnValue = "EUR";
                    break;
                case "PT":
                    returnValue = "EUR";
                    break;
                case "SG":
                    returnValue = "SGD";
                    break;
                case "KR":
                    returnValue = "KRW";
                    break;
                case "ES":
                    returnValue = "EUR";
                    break;
                case "SE":
                    returnValue = "EUR";
                    break;
                case "TW":
                    returnValue = "TWD";
                    break;
                case "GB":
                    returnValue = "£";
                    break;
                case "US":
                    returnValue = "$";
                    break;
                default:
                    returnValue = DEFAULT_CURRENCY;
                    break;
            }

            return returnValue;
        }
        #endregion

        #region Constructors/Destructors
        public DigiKeyConfiguration() : this("") { }

        public DigiKeyConfiguration(string searchServiceUrl)
        {
            _tableMappings = new List<TableMapping>();
            _commonMappings = new List<FieldMapping>();
            _manufacturerPartMappings = new List<ManufacturerFieldMapping>();
            _standardFields = new List<DataField>();
            _searchServiceUrl = searchServiceUrl;
        }
        #endregion

        #region IDistributorConfiguration members
        /// <summary>
        /// Returns the distributor name
        /// </summary>
        public string Name
        {
            get { return DEFAULT_NAME; }
        }

        /// <summary>
        /// Returns the distributor logo
        /// </summary>
        public string Logo
        {
            get { return DEFAULT_LOGO; }
        }

        /// <summary>
        /// Digi-Key site to use in requests.
        /// If null value, defaults to "US"
        /// </summary>
        [XmlIgnore]
        public string Site
        {
            get { return site; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    site = DigiKeyConfiguration.DEFAULT_SITE;
                }
                else
                {
                    site = value;
                }
                Currency = DigiKeyConfiguration.GetCurrenctyCodeForCountry(site);
            }
        }

        /// <summary>
        /// Digi-Key language to use in requests.
        /// If null value, defaults to "EN"
        /// </summary>
        [XmlIgnore]
        public string Language
        {
            get { return language; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    language = DigiKeyConfiguration.DEFAULT_LANGUAGE;
                }
                else
                {
                    language = value;
                }
            }
        }

        /// <summary>
        /// Digi-Key currency value to use for filtering results.
        /// If null value, defaults to "USD"
        /// </summary>
        [XmlIgnore]
        public string Currency
        {
            get { return currency; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    currency = DigiKeyConfiguration.DEFAULT_CURRENCY;
                }
                else
                {
                    currency = value;
                }
            }
        }

        /// <summary>
        /// The distributor search service to use.  The search service
        /// will vary depending on the language, site, and currency required.
        /// </summary>
        [XmlIgnore]
        public string SearchServiceUrl
        {
            get { return _searchServiceUrl; }
            set { _searchServiceUrl = value; }
        }

        /// <summary>
        /// The name of the schematic symbol field that should be used in projects
        /// instead of the Digi-Key column.
        /// </summary>
        public string SchematicSymbolField
        {
            get { return _schematicSymbolField; }
            set { _schematicSymbolField = value; }
        }

        /// <summary>
        /// The length of the schematic symbol field.
        /// </summary>
        public int SchematicSymbolFieldSize
        {
            get { return _schematicSymbolFieldSize; }
            set { _schematicSymbolFieldSize = value; }
        }

        /// <summary>
        /// The default schematic symbol field value to use.
        /// Only exposed for completeness and should not return null
        /// </summary>
        public string DefaultSchematicSymbol
        {
            get 
            {
                if (this._defaultSchematicSymbol == null || this._defaultSchematicSymbol.Trim() == string.Empty)
                {
                    this._defaultSchematicSymbol = "UNASSIGNED";
                }
                return _defaultSchematicSymbol; 
            }
            set { _defaultSchematicSymbol = value; }
        }

        /// <summary>
        /// The name of the footprint field that should be used in projects
        /// instead of the Digi-Key column.
        /// </summary>
        public string FootprintField
        {
            get { return _footprintField; }
            set { _footprintField = value; }
        }

        /// <summary>
        /// The length of the footprint field.
        /// </summary>
        public int FootprintFieldSize
        {
            get { return _footprintFieldSize; }
            set { _footprintFieldSize = value; }
        }

        /// <summary>
        /// The default footprint field value to use.
        /// Only exposed for completeness and should not return null
        /// </summary>
        public string DefaultFootprint
        {
            get 
            {
                if (this._defaultFootprint == null || this._defaultFootprint.Trim() == string.Empty)
                {
                    this._defaultFootprint = "UNASSIGNED";
                }
                return _defaultFootprint; 
            }
            set { _defaultFootprint = value; }
        }

        public string UpdateTimeField
        {
            get { return _updateTimeField; }
            set { _updateTimeField = value; }
        }

        [XmlArray(ElementName = "CharacterReplacements")]
        [XmlArrayItem(ElementName = "Replacement")]
        public List<Replacement> CharacterReplacements
        {
            get { return _charsToReplace; }
            set { _charsToReplace = value; }
        }

        public List<TableMapping> TableMappings
        {
            get { return _tableMappings; }
        }

        public List<FieldMapping> CommonMappings
        {
            get { return _commonMappings; }
        }

        public List<ManufacturerFieldMapping> ManufacturerPartMappings
        {
            get { return _manufacturerPartMappings; }
        }

        public string ImageField
        {
            get { return _imageField; }
            set { _imageField = value; }
        }

        /// <summary>
        /// The maximum results that can be returned from a Digi-Key search.
        /// </summary>
        [XmlIgnore]
        public int MaxResults
        {
            get { return DigiKeyConfiguration.MAXRESULTS; }
        }

        [XmlArray(ElementName = "StandardFields")]
        [XmlArrayItem(ElementName = "Field")]
        public List<DataField> StandardFields
        {
            get { return _standardFields; }
        }
        #endregion

        #region Class methods

        /// <summary>
        /// Find the field mappings for a given table
        /// </summary>
        /// <param name="table">the internal name of the table to find</param>
        /// <returns>list of field mapping for the given table</returns>
        /// <remarks>
        /// This method will also return the common mappings
        /// </remarks>
        public List<FieldMapping> FindFieldMappingsForTable(string table)
        {
            List<FieldMapping> mappings = new List<FieldMapping>();
            mappings.AddRange(this._commonMappings);
            foreach (TableMapping tm in this._tableMappings)
            {
                if (tm.Table.Equals(table, StringComparison.CurrentCultureIgnoreCase))
                {
                    mappings.AddRange(tm.FieldMappings);
                }
            }
            return mappings;
        }

        /// <summary>
        /// Get a string version of this object in XML format
        /// </summary>
        /// <returns></returns>
        public string XmlEncode()
        {
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            XmlSerializer xs = new XmlSerializer(GetType());
            xs.Serialize(sw, this);
            sw.Close();
            return sb.ToString();
        }
        #endregion

    }
}
