/*
 * Holds the settings used to query a distributor's product search service and to map its results
 * onto database tables, and keeps one shared instance of them. LoadFromConfiguration reads the
 * stored country and picks one of two XML files by the brand that country maps to. It deserializes
 * that file through Load and then applies the country. The Country setter derives locale, service
 * address, image address, currency and brand from the static lookup tables; Web.config settings
 * and the stored customer ID and key are applied after that. FindFieldMappingsForTable combines
 * the loaded mapping lists per table, and XmlEncode writes the object back out in the XML shape
 * Load reads.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace SYDALIX.CIP.DistributorSearch.Premier
{
    /// <summary>
    /// Newark Configuration
    /// </summary>
    [XmlRootAttribute("Configuration")]
    public class NewarkConfiguration : IDistributorConfiguration
    {
        /// <summary>
        /// These are names of the properties read through Global.dbAdapter. The country value both
        /// chooses the XML file and drives the Country setter.
        /// </summary>
        public const string DB_COUNTRY_PROPERTY = "FarnellCustomerCountry";
        public const string DB_CUSTOMER_ID_PROPERTY = "FarnellCustomerID";
        public const string DB_CUSTOMER_KEY_PROPERTY = "FarnellCustomerKey";
        /// <summary>
        /// MaxResults returns this value. XmlSerializer skips get-only scalar properties, so a file
        /// cannot change it.
        /// </summary>
        private const int MAXRESULTS = 50;
        //Newark SearchService Strings
        private const string NEWARK_CONFIG_FILE = "Newark.config";
        /// <summary>
        /// Each file name is combined with Global.ApplicationPath, and GetBrandForCountry for the
        /// stored country alone decides which one is loaded.
        /// </summary>
        private const string FARNELL_CONFIG_FILE = "PremierFarnell.config";
        /// <summary>
        /// These are the fallbacks when no customer ID or key is stored. The CustomerID and
        /// CustomerKey setters also use them whenever they get null or blank text.
        /// </summary>
        private const string SYDALIX_CUSTOMER_ID = "YOUR_CUSTOMER_ID";
        private const string SYDALIX_CUSTOMER_KEY = "YOUR_CUSTOMER_KEY";
        private static String newarkConfigSection = "NewarkConfiguration";
        private static String farnellConfigSection = "PremeirFarnellConfiguration";
        /// <summary>
        /// The field initializers below and each setter use these defaults when given null or blank
        /// input. DEFAULT_COUNTRY is also a case label in all five lookup tables.
        /// </summary>
        public const string DEFAULT_COUNTRY = "US";
        public const string DEFAULT_LOCALE = "en_US";
        public const string DEFAULT_CURRENCY = "USD";
        public const string DEFAULT_URL = "https://www.newark.com/pffind/services/SearchService";
        public const string DEFAULT_IMAGE_URL = "http://www.newark.com/productimages/";
        public const string DEFAULT_BRAND = "Newark";
        public const string DEFAULT_BRAND_LOGO = "distributor-newark.gif";

        /// <summary>
        /// Field initializers give a new instance these values until deserialization, the Country
        /// setter or a caller replaces them.
        /// </summary>
        private string customerId = "YOUR_CUSTOMER_ID";
        private string customerKey = "YOUR_CUSTOMER_KEY";
        private string country = DEFAULT_COUNTRY;
        private string locale = DEFAULT_LOCALE;
        private string searchServiceUrl = DEFAULT_URL;
        private string imageUrl = DEFAULT_IMAGE_URL;
        private string currency = DEFAULT_CURRENCY;
        private string brand = DEFAULT_BRAND;
        private string brandLogo = DEFAULT_BRAND_LOGO;

        /// <summary>
        /// Shared instance built by LoadFromConfiguration; it is null until the first load and
        /// again after Unload.
        /// </summary>
        private static NewarkConfiguration _uniqueInstance;
        /// <summary>
        /// Guards the null check and construction together, so concurrent first calls build the
        /// instance only once.
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// The four lists exposed through get-only properties are created in the constructors, and
        /// deserialization appends items to those same lists. _charsToReplace has a setter and is
        /// not created there.
        /// </summary>
        private List<FieldMapping> _commonMappings;
        private List<TableMapping> _tableMappings;
        private List<ManufacturerFieldMapping> _manufacturerPartMappings;
        private string _schematicSymbolField;
        private int _schematicSymbolFieldSize;
        private string _defaultSchematicSymbol;
        private string _footprintField;
        private int _footprintFieldSize;
        private string _defaultFootprint;
        private string _updateTimeField;
        private string _imageField;
        private List<Replacement> _charsToReplace;
        private List<DataField> _standardFields;

        /// <summary>
        /// Returns the shared instance and builds it on the first call. Later calls return the same
        /// object without reading the database, the file or Web.config again, until Unload clears
        /// it.
        /// </summary>
        public static NewarkConfiguration LoadFromConfiguration()
        {
            string path;
            lock (_lock)
            {
                if (_uniqueInstance == null)
                {
                    //Load Country.
                    string country = Global.dbAdapter.GetProperty(DB_COUNTRY_PROPERTY, NewarkConfiguration.DEFAULT_COUNTRY);
                    // Only an exact DEFAULT_BRAND result selects NEWARK_CONFIG_FILE, and any other
                    // brand selects the other file. Example: a stored 'Canada', an unknown name or
                    // an empty string gives DEFAULT_BRAND, while 'Germany' gives the other file.
                    if (NewarkConfiguration.GetBrandForCountry(country) == NewarkConfiguration.DEFAULT_BRAND)
                    {
                        path = System.IO.Path.Combine(Global.ApplicationPath, NEWARK_CONFIG_FILE);
                    }
                    else
                    {
                        path = System.IO.Path.Combine(Global.ApplicationPath, FARNELL_CONFIG_FILE);
                    }
                    // If Load throws, _uniqueInstance stays null and the lock is released, so the
                    // next call tries the whole build again.
                    _uniqueInstance = NewarkConfiguration.Load(path);
                    // This must follow Load directly. The Country setter overwrites Locale,
                    // SearchServiceUrl, ImageURL, Currency and Brand with the table values,
                    // replacing whatever the file held for them.
                    _uniqueInstance.Country = country;
                    // The country sets the service and image addresses: settings in Web.config apply after it.
                    _uniqueInstance.SearchServiceUrl = ConfigurationManager.AppSettings["PremierFarnellServiceUrl"] ?? _uniqueInstance.SearchServiceUrl;
                    // Here and on the line above, ?? keeps the country's address only when the key
                    // is absent. A key that is present but blank passes through, and the setter
                    // then turns it into the class default rather than the country's address.
                    _uniqueInstance.ImageURL = ConfigurationManager.AppSettings["PremierFarnellImageUrl"] ?? _uniqueInstance.ImageURL;
                    // An empty stored ID or key still ends up as the SYDALIX_ fallback, because
                    // the setters replace blank input.
                    _uniqueInstance.CustomerID = Global.dbAdapter.GetProperty(DB_CUSTOMER_ID_PROPERTY, SYDALIX_CUSTOMER_ID);
                    _uniqueInstance.CustomerKey = Global.dbAdapter.GetProperty(DB_CUSTOMER_KEY_PROPERTY, SYDALIX_CUSTOMER_KEY);
                }
            }
            return _uniqueInstance;
        }

        /// <summary>
        /// Each call builds a new instance from the file, independent of the shared one.
        /// XmlSerializer runs the parameterless constructor, sets read/write properties through
        /// their setters and appends to the get-only lists.
        /// </summary>
        public static NewarkConfiguration Load(string path)
        {
            NewarkConfiguration nc;
            XmlSerializer serializer = new XmlSerializer(typeof(NewarkConfiguration));
            // FileMode.Open throws if the file does not exist. The stream opens before the try, so
            // only failures after opening reach the finally.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);

            try
            {
                nc = (NewarkConfiguration)serializer.Deserialize(fs);
            }
            finally
            {
                // The file is closed even when Deserialize throws on malformed or mismatched XML.
                fs.Close();
            }
            serializer = null;
            fs = null;

            return nc;
        }

        /// <summary>
        /// This only drops the shared reference. The next LoadFromConfiguration rebuilds from the
        /// current database values, files and settings, and callers keep using any instance they
        /// already hold.
        /// </summary>
        public static void Unload()
        {
            _uniqueInstance = null;
        }

        /// <summary>
        /// Brand of the distributor that serves the given country.
        /// </summary>
        public static string GetBrandForCountry(string country)
        {
            // Matching is exact and case-sensitive, and a null country goes to default, so an
            // unlisted spelling such as 'germany' yields DEFAULT_BRAND. The listed default-brand
            // names share the default branch and change nothing by themselves. The first group
            // must stay the same set of names as the non-default groups in GetUrlForCountry and
            // GetImageUrlForCountry, so that the config file, brand and addresses agree.
            string result;
            switch (country)
            {
                case "Australia (Farnell)":
                case "Austria":
                case "Belgium":
                case "Bulgaria":
                case "China":
                case "Czech Republic":
                case "Denmark":
                case "Estonia":
                case "Finland":
                case "France":
                case "Germany":
                case "Holland":
                case "Hong Kong":
                case "Hungary":
                case "India":
                case "Ireland (Farnell)":
                case "Israel":
                case "Italy":
                case "Latvia":
                case "Lithuania":
                case "Malaysia":
                case "New Zealand (Farnell)":
                case "Norway":
                case "Philipines":
                case "Poland":
                case "Portugal":
                case "Rest of the World":
                case "Romania":
                case "Singapore":
                case "Slovakia":
                case "Slovenia":
                case "Spain":
                case "Sweden":
                case "Switzerland":
                case "Thailand":
                case "Turkey":
                case "UK (Farnell)":
                    result = "Premier Farnell";
                    break;
                case "Australia (Newark)":
                case "Canada":
                case "Mexico":
                case "New Zealand (Newark)":
                case DEFAULT_COUNTRY:
                default:
                    result = DEFAULT_BRAND;
                    break;
            }
            return result;
        }

        /// <summary>
        /// SearchService URL of the distributor site that serves the given country.
        /// </summary>
        public static string GetUrlForCountry(string country)
        {
            // Countries that GetBrandForCountry maps to the other brand are split here across
            // three addresses, with the largest group sharing one. Everything else, including
            // unlisted or null names, gets DEFAULT_URL.
            string result;
            switch (country)
            {
                case "China":
                    result = "https://cn.farnell.com/pffind/services/SearchService";
                    break;
                case "Hong Kong":
                case "Malaysia":
                case "Philipines":
                case "Singapore":
                case "Thailand":
                    result = "https://au.farnell.com/pffind/services/SearchService";
                    break;
                case "Australia (Farnell)":
                case "Austria":
                case "Belgium":
                case "Bulgaria":
                case "Czech Republic":
                case "Denmark":
                case "Estonia":
                case "Finland":
                case "France":
                case "Germany":
                case "Holland":
                case "Hungary":
                case "India":
                case "Ireland (Farnell)":
                case "Israel":
                case "Italy":
                case "Latvia":
                case "Lithuania":
                case "New Zealand (Farnell)":
                case "Norway":
                case "Poland":
                case "Portugal":
                case "Rest of the World":
                case "Romania":
                case "Slovakia":
                case "Slovenia":
                case "Spain":
                case "Sweden":
                case "Switzerland":
                case "Turkey":
                case "UK (Farnell)":
                    result = "https://uk.farnell.com/pffind/services/SearchService";
                    break;
                case "Australia (Newark)":
                case "Canada":
                case "Mexico":
                case "New Zealand (Newark)":
                case DEFAULT_COUNTRY:
                default:
                    result = DEFAULT_URL;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Locale passed to the SearchService for the given country.
        /// </summary>
        public static string GetLocaleForCountry(string country)
        {
            // Every listed name has its own locale. DEFAULT_COUNTRY, unmatched names and null all
            // get DEFAULT_LOCALE, and the two Australia and the two New Zealand entries map to
            // different locales for each brand.
            string result;
            switch (country)
            {
                case "Australia (Farnell)": result = "en_AU"; break;
                case "Australia (Newark)": result = "en_AS"; break;
                case "Austria": result = "de_AT"; break;
                case "Belgium": result = "nl_BE"; break;
                case "Bulgaria": result = "bg_BG"; break;
                case "Canada": result = "en_CA"; break;
                case "China": result = "en_CN"; break;
                case "Czech Republic": result = "cs_CZ"; break;
                case "Denmark": result = "da_DK"; break;
                case "Estonia": result = "et_EE"; break;
                case "Finland": result = "fi_FI"; break;
                case "France": result = "fr_FR"; break;
                case "Germany": result = "de_DE"; break;
                case "Holland": result = "nl_NL"; break;
                case "Hong Kong": result = "en_HK"; break;
                case "Hungary": result = "hu_HU"; break;
                case "India": result = "en_IN"; break;
                case "Ireland (Farnell)": result = "en_IE"; break;
                case "Israel": result = "en_IL"; break;
                case "Italy": result = "it_IT"; break;
                case "Latvia": result = "lv_LV"; break;
                case "Lithuania": result = "lt_LT"; break;
                case "Malaysia": result = "en_MY"; break;
                case "Mexico": result = "es_MX"; break;
                case "New Zealand (Farnell)": result = "en_NZ"; break;
                case "New Zealand (Newark)": result = "en_NS"; break;
                case "Norway": result = "no_NO"; break;
                case "Philipines": result = "en_PH"; break;
                case "Poland": result = "pl_PL"; break;
                case "Portugal": result = "pt_PT"; break;
                case "Rest of the World": result = "en_EX"; break;
                case "Romania": result = "ro_RO"; break;
                case "Singapore": result = "en_SG"; break;
                case "Slovakia": result = "sk_SK"; break;
                case "Slovenia": result = "sl_SI"; break;
                case "Spain": result = "es_ES"; break;
                case "Sweden": result = "sv_SE"; break;
                case "Switzerland": result = "de_CH"; break;
                case "Thailand": result = "th_TH"; break;
                case "Turkey": result = "tr_TR"; break;
                case "UK (Farnell)": result = "en_UK"; break;
                case DEFAULT_COUNTRY:
                default:
                    result = DEFAULT_LOCALE;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Base product image URL of the distributor site that serves the given country.
        /// </summary>
        public static string GetImageUrlForCountry(string country)
        {
            // The groups match GetUrlForCountry case for case, so for any country the image base
            // and the service address use the same host.
            string result;
            switch (country)
            {
                case "China":
                    result = "http://cn.farnell.com/productimages/";
                    break;
                case "Hong Kong":
                case "Malaysia":
                case "Philipines":
                case "Singapore":
                case "Thailand":
                    result = "http://au.farnell.com/productimages/";
                    break;
                case "Australia (Farnell)":
                case "Austria":
                case "Belgium":
                case "Bulgaria":
                case "Czech Republic":
                case "Denmark":
                case "Estonia":
                case "Finland":
                case "France":
                case "Germany":
                case "Holland":
                case "Hungary":
                case "India":
                case "Ireland (Farnell)":
                case "Israel":
                case "Italy":
                case "Latvia":
                case "Lithuania":
                case "New Zealand (Farnell)":
                case "Norway":
                case "Poland":
                case "Portugal":
                case "Rest of the World":
                case "Romania":
                case "Slovakia":
                case "Slovenia":
                case "Spain":
                case "Sweden":
                case "Switzerland":
                case "Turkey":
                case "UK (Farnell)":
                    result = "http://uk.farnell.com/productimages/";
                    break;
                case "Australia (Newark)":
                case "Canada":
                case "Mexico":
                case "New Zealand (Newark)":
                case DEFAULT_COUNTRY:
                default:
                    result = DEFAULT_IMAGE_URL;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Currency used for prices in the given country.
        /// </summary>
        public static string GetCurrenctyCodeForCountry(string country)
        {
            // The grouping differs from the other tables. DEFAULT_COUNTRY has its own case ahead
            // of the default group and returns a symbol string, while unlisted or null names fall
            // to DEFAULT_CURRENCY. Example: Country set to '' becomes DEFAULT_COUNTRY, so Currency
            // ends as that symbol, whereas 'Canada' ends as DEFAULT_CURRENCY.
            string result;
            switch (country)
            {
                case "Australia (Farnell)":
                    result = "AUD";
                    break;
                case "Austria":
                case "Belgium":
                case "Bulgaria":
                case "Czech Republic":
                case "Estonia":
                case "Finland":
                case "France":
                case "Germany":
                case "Holland":
                case "Hungary":
                case "Ireland (Farnell)":
                case "Italy":
                case "Latvia":
                case "Lithuania":
                case "Norway":
                case "Poland":
                case "Portugal":
                case "Romania":
                case "Slovakia":
                case "Slovenia":
                case "Spain":
                case "Turkey":
                    result = "EUR";
                    break;
                case "China":
                    result = "RMB";
                    break;
                case "Denmark":
                    result = "DKK";
                    break;
                case "Hong Kong":
                    result = "HKD";
                    break;
                case "India":
                    result = "INR";
                    break;
                case "Malaysia":
                    result = "MYR";
                    break;
                case "New Zealand (Farnell)":
                    result = "NZD";
                    break;
                case "Philipines":
                    result = "PHP";
                    break;
                case "Rest of the World":
                case "UK (Farnell)":
                    result = "£";
                    break;
                case "Singapore":
                    result = "SGD";
                    break;
                case "Sweden":
                    result = "SEK";
                    break;
                case "Switzerland":
                    result = "CHF";
                    break;
                case "Thailand":
                    result = "THB";
                    break;
                case DEFAULT_COUNTRY:
                    result = "$";
                    break;
                case "Australia (Newark)":
                case "Canada":
                case "Israel":
                case "Mexico":
                case "New Zealand (Newark)":
                default:
                    result = DEFAULT_CURRENCY;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Generic name of the distributor, its brand.
        /// </summary>
        public string Name
        {
            // This is get-only, so XmlSerializer neither writes nor reads it. It follows Brand,
            // which the Country setter assigns.
            get { return this.Brand; }
        }

        public string Logo
        {
            // The Country setter does not touch BrandLogo, so the logo keeps the file's value or
            // the default whatever the country is.
            get { return this.BrandLogo; }
        }

        /// <summary>
        /// Schematic Symbol database field
        /// </summary>
        public string SchematicSymbolField
        {
            get { return _schematicSymbolField; }
            set { _schematicSymbolField = value; }
        }

        /// <summary>
        /// This is 0 when the file has no element for it.
        /// </summary>
        public int SchematicSymbolFieldSize
        {
            get { return _schematicSymbolFieldSize; }
            set { _schematicSymbolFieldSize = value; }
        }

        public string DefaultSchematicSymbol
        {
            get
            {
                // A blank or missing value is replaced on read and the replacement is stored.
                // After the first get the field holds 'UNASSIGNED', and XmlEncode writes that
                // value out.
                if (_defaultSchematicSymbol == null || _defaultSchematicSymbol.Trim() == string.Empty)
                {
                    _defaultSchematicSymbol = "UNASSIGNED";
                }
                return _defaultSchematicSymbol;
            }
            set { _defaultSchematicSymbol = value; }
        }

        /// <summary>
        /// Footprint database field
        /// </summary>
        public string FootprintField
        {
            get { return _footprintField; }
            set { _footprintField = value; }
        }

        public int FootprintFieldSize
        {
            get { return _footprintFieldSize; }
            set { _footprintFieldSize = value; }
        }

        public string DefaultFootprint
        {
            get
            {
                // This uses the same read-time default as DefaultSchematicSymbol: null or
                // whitespace becomes 'UNASSIGNED' and is stored.
                if (_defaultFootprint == null || _defaultFootprint.Trim() == string.Empty)
                {
                    _defaultFootprint = "UNASSIGNED";
                }
                return _defaultFootprint;
            }
            set { _defaultFootprint = value; }
        }

        /// <summary>
        /// Updatetime database field.
        /// </summary>
        public string UpdateTimeField
        {
            get { return _updateTimeField; }
            set { _updateTimeField = value; }
        }

        /// <summary>
        /// A list of regular expression replacements that have applied to all database values
        /// before saving them into the database.
        /// </summary>
        [XmlArray("CharacterReplacements")]
        [XmlArrayItem(ElementName = "Replacement")]
        public List<Replacement> CharacterReplacements
        {
            // The constructors do not create this list, so it returns null unless the file
            // contains the CharacterReplacements element or a caller assigns a list.
            get { return _charsToReplace; }
            set { _charsToReplace = value; }
        }

        /// <summary>
        /// A Field list of database table Mapping.
        /// </summary>
        public List<TableMapping> TableMappings
        {
            // Returns the live list, so callers that add or remove items change the configuration
            // itself. Deserialization fills this same list because there is no setter.
            get { return _tableMappings; }
        }

        /// <summary>
        /// A Field List of Common Mapping
        /// </summary>
        public List<FieldMapping> CommonMappings
        {
            get { return _commonMappings; }
        }

        /// <summary>
        /// A Field List of Manufacturer Part Mapping
        /// </summary>
        public List<ManufacturerFieldMapping> ManufacturerPartMappings
        {
            get { return _manufacturerPartMappings; }
        }

        /// <summary>
        /// Image database field.
        /// </summary>
        public string ImageField
        {
            get { return _imageField; }
            set { _imageField = value; }
        }

        public int MaxResults
        {
            get { return MAXRESULTS; }
        }

        /// <summary>
        /// Standard fields from the SearchService to find manufacturer by
        /// </summary>
        [XmlArray("StandardFields")]
        [XmlArrayItem(ElementName = "Field")]
        public List<DataField> StandardFields
        {
            // The attributes fix the element names to a StandardFields element holding Field
            // items, both in Load and in XmlEncode.
            get { return _standardFields; }
        }

        public string CustomerID
        {
            get { return customerId; }
            set 
            { 
                // Blank includes whitespace-only text: '  ' is stored as SYDALIX_CUSTOMER_ID.
                if (value == null || value.Trim() == "")
                {
                    customerId = SYDALIX_CUSTOMER_ID;
                }
                else
                {
                    customerId = value;
                }
            }
        }

        public string CustomerKey
        {
            get { return customerKey; }
            set
            {
                if (value == null || value.Trim() == "")
                {
                    customerKey = SYDALIX_CUSTOMER_KEY;
                }
                else
                {
                    customerKey = value;
                }
            }
        }

        public string Country
        {
            get { return country; }
            set
            {
                // Null or whitespace becomes DEFAULT_COUNTRY before the lookups run. Example: ' '
                // gives DEFAULT_LOCALE, DEFAULT_BRAND and the DEFAULT_COUNTRY currency symbol.
                if (value == null || value.Trim() == "")
                {
                    country = DEFAULT_COUNTRY;
                }
                else
                {
                    country = value;
                }
                // Each assignment replaces the earlier value, so anything set on Locale,
                // SearchServiceUrl, ImageURL, Currency or Brand before Country is lost. Set
                // overrides after Country, as LoadFromConfiguration does; a Country element in the
                // file also runs this setter during deserialization.
                this.Locale = NewarkConfiguration.GetLocaleForCountry(country);
                this.SearchServiceUrl = NewarkConfiguration.GetUrlForCountry(country);
                this.ImageURL = NewarkConfiguration.GetImageUrlForCountry(country);
                this.Currency = NewarkConfiguration.GetCurrenctyCodeForCountry(country);
                this.Brand = NewarkConfiguration.GetBrandForCountry(country);
            }
        }

        public string Locale
        {
            get { return locale; }
            set
            {
                if (value == null || value.Trim() == "")
                {
                    locale = DEFAULT_LOCALE;
                }
                else
                {
                    locale = value;
                }
            }
        }

        public string SearchServiceUrl
        {
            get { return searchServiceUrl; }
            set
            {
                if (value == null || value.Trim() == "")
                {
                    searchServiceUrl = DEFAULT_URL;
                }
                else
                {
                    searchServiceUrl = value;
                }
            }
        }

        public string ImageURL
        {
            get { return imageUrl; }
            set
            {
                if (value == null || value.Trim() == "")
                {
                    imageUrl = DEFAULT_IMAGE_URL;
                }
                else
                {
                    imageUrl = value;
                }
            }
        }

        public string Currency
        {
            get { return currency; }
            set
            {
                // Unlike the other setters, this checks only for null or empty, so whitespace-only
                // text is kept as the currency.
                if (String.IsNullOrEmpty(value))
                {
                    currency = DEFAULT_CURRENCY;
                }
                else
                {
                    currency = value;
                }

            }
        }

        public string Brand
        {
            get { return brand; }
            set
            {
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

        public string BrandLogo
        {
            get { return brandLogo; }
            set
            {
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

        #region Constructors
        /// <summary>
        /// Deserialization calls this constructor, so the four lists exist before XmlSerializer
        /// appends items to them.
        /// </summary>
        public NewarkConfiguration()
        {
            _tableMappings = new List<TableMapping>();
            _commonMappings = new List<FieldMapping>();
            _manufacturerPartMappings = new List<ManufacturerFieldMapping>();
            _standardFields = new List<DataField>();
        }

        public NewarkConfiguration(String searchServiceUrl)
        {
            _tableMappings = new List<TableMapping>();
            _commonMappings = new List<FieldMapping>();
            _manufacturerPartMappings = new List<ManufacturerFieldMapping>();
            _standardFields = new List<DataField>();

            // This goes through the setter, so a null or blank argument leaves DEFAULT_URL.
            // Country is not applied, so the other fields keep their initializer values.
            this.SearchServiceUrl = searchServiceUrl;
        }
        #endregion

        #region Utilities
        public string XmlEncode()
        {
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            // Serializing with the runtime type means a subclass writes its own members too.
            // Because the output goes through a StringWriter, the XML declaration names utf-16 as
            // the encoding.
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            serializer.Serialize(sw, this);
            sw.Close();
            return sb.ToString();
        }

        /// <summary>
        /// This method is used to find field mappings that should be used when forming
        /// queries or aggregating results.
        /// </summary>
        /// <param name="table">The name of the database table to search for field mappings</param>
        /// <returns>A list of field mappings that apply for the passed in table</returns>
        public List<FieldMapping> FindFieldMappingsForTable(string table)
        {
            // A new list is built on each call: common mappings first, then the mappings of every
            // matching table entry in list order. A table listed twice contributes its mappings
            // twice.
            List<FieldMapping> fieldMappings = new List<FieldMapping>();

            //Don't forget to add the common fields
            fieldMappings.AddRange(_commonMappings);

            //Scan the list of table mappings for the passed in table
            foreach (TableMapping tableMapping in _tableMappings)
            {
                // The comparison ignores case under the current culture, so 'resistors' matches an
                // entry for 'Resistors'. A null argument matches nothing, and then only the common
                // mappings come back.
                if (tableMapping.Table.Equals(table, StringComparison.CurrentCultureIgnoreCase))
                {
                    fieldMappings.AddRange(tableMapping.FieldMappings);
                }
            }

            return fieldMappings;
        }
        #endregion
    }
}
