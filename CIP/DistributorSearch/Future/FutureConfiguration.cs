/*
 * Holds the Future distributor's settings, which are read from an XML file in the application
 * folder and shared as one lazily loaded instance. LoadFromConfiguration builds the file path and
 * calls Load at most once while the instance is set. Load deserializes the file with
 * XmlSerializer, and XmlEncode writes the same shape back under a root element named
 * Configuration. FindFieldMappingsForTable merges the common mappings with the mappings of every
 * matching table. Unload drops the shared instance, so the next LoadFromConfiguration call reads
 * the file again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using SYDALIX.CIP.DistributorSearch.DigiKey;

namespace SYDALIX.CIP.DistributorSearch.Future
{
    [XmlRoot("Configuration")]
    public class FutureConfiguration : IDistributorConfiguration
    {
        /// <summary>
        /// Guards the check and load of the shared instance, so two first callers cannot both read
        /// the file.
        /// </summary>
        private static object _lock = new object();
        private const int MAXRESULTS = 100;
        private const string FUTURE_CONFIG_FILE = "Future.config";
        public const string DEFAULT_BRAND = "Future";
        public const string DEFAULT_BRAND_LOGO = "distributor-future.png";

        /// <summary>
        /// Set by LoadFromConfiguration and cleared by Unload.
        /// </summary>
        private static FutureConfiguration _uniqueInstance = null;

        private string brand = DEFAULT_BRAND;
        private string brandLogo = DEFAULT_BRAND_LOGO;
        private List<FieldMapping> _commonMappings = null;
        private List<TableMapping> _tableMappings = null;
        private List<ManufacturerFieldMapping> _manufacturerPartMappings = null;
        private string _schematicSymbolField = null;
        private int _schematicSymbolFieldSize = 0;
        private string _defaultSchematicSymbol = null;
        private string _footprintField = null;
        private int _footprintFieldSize = 0;
        private string _defaultFootprint = null;
        private string _updateTimeField = null;
        private string _imageField = null;
        private List<Replacement> _charsToReplace = null;
        private List<DataField> _standardFields = null;

        public static FutureConfiguration LoadFromConfiguration()
        {
            // If Load throws, the instance stays null and the next call tries the file again.
            lock (_lock)
            {
                if (_uniqueInstance == null)
                {
                    string path = Path.Combine(Global.ApplicationPath, FUTURE_CONFIG_FILE);
                    _uniqueInstance = FutureConfiguration.Load(path);
                }
                return _uniqueInstance;
            }
        }

        public static FutureConfiguration Load(string path)
        {
            FutureConfiguration config;

            XmlSerializer xs = new XmlSerializer(typeof(FutureConfiguration));
            // A missing or unreadable file throws here, before the try, so there is no stream left
            // to close.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            try
            {
                config = (FutureConfiguration)xs.Deserialize(fs);
            }
            finally
            {
                // Closing in finally releases the file even when the XML does not match the class
                // and Deserialize throws.
                fs.Close();
            }

            xs = null;
            fs = null;

            return config;
        }

        public static void Unload()
        {
            _uniqueInstance = null;
        }

        #region IDistributorSetting Members

        public string Name
        {
            get { return Brand; }
            
        }

        public string Logo
        {
            get { return BrandLogo; }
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

        public string SchematicSymbolField
        {
            get { return _schematicSymbolField; }
            set { _schematicSymbolField = value; }
        }

        public int SchematicSymbolFieldSize
        {
            get { return _schematicSymbolFieldSize; }
            set { _schematicSymbolFieldSize = value; }
        }

        public string DefaultSchematicSymbol
        {
            get
            {
                if (_defaultSchematicSymbol == null || _defaultSchematicSymbol.Trim() == string.Empty)
                {
                    // The fallback is written into the field, so later reads and XmlEncode output
                    // carry UNASSIGNED instead of a blank value.
                    _defaultSchematicSymbol = "UNASSIGNED";
                }
                return _defaultSchematicSymbol;
            }
            set { _defaultSchematicSymbol = value; }
        }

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
                if (_defaultFootprint == null || _defaultFootprint.Trim() == string.Empty)
                {
                    // The same fallback as the schematic symbol: null, empty or whitespace-only
                    // values become UNASSIGNED and are stored.
                    _defaultFootprint = "UNASSIGNED";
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
            // The constructors do not allocate this list, so it stays null unless the file or a
            // caller supplies it.
            set { _charsToReplace = value; }
        }

        public List<TableMapping> TableMappings
        {
            // Has no setter; XmlSerializer fills get-only list properties by adding to the
            // existing list, which is why the constructors create it.
            get { return _tableMappings; }
        }

        /// <summary>
        /// These mappings are applied to every mapping to fields, no
        /// matter which table they are from.
        /// </summary>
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

        public int MaxResults
        {
            // Fixed at 100 and not read from the file.
            get { return MAXRESULTS; }
        }

        [XmlArray(ElementName = "StandardFields")]
        [XmlArrayItem(ElementName = "Field")]
        public List<DataField> StandardFields
        {
            get { return _standardFields; }
        }

        #endregion

        public string Brand
        {
            get { return brand; }
            set
            {
                // Null, empty and whitespace-only names fall back to the default, so "  " gives
                // "Future"; other values, including ones with surrounding spaces, are kept as
                // given.
                if (value == null || value.Trim() == "")
                {
                    brand = DEFAULT_BRAND;
                    return;
                }
                brand = value;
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
                    return;
                }
                brandLogo = value;
            }
        }

        /// <summary>
        /// XmlSerializer uses this parameterless constructor, so the lists created here are the
        /// ones that deserialization appends to.
        /// </summary>
        public FutureConfiguration()
        {
            _tableMappings = new List<TableMapping>();
            _commonMappings = new List<FieldMapping>();
            _manufacturerPartMappings = new List<ManufacturerFieldMapping>();
            _standardFields = new List<DataField>();

        }

        public FutureConfiguration(string searchServiceUrl)
        {
            _tableMappings = new List<TableMapping>();
            _commonMappings = new List<FieldMapping>();
            _manufacturerPartMappings = new List<ManufacturerFieldMapping>();
            _standardFields = new List<DataField>();
            this.SearchServiceUrl = searchServiceUrl;
        }

        public string XmlEncode()
        {
            StringBuilder stringBuilder = new StringBuilder();
            StringWriter stringWriter = new StringWriter(stringBuilder);

            // Serializing with the runtime type keeps the XmlRoot name, so the text has the layout
            // that Load reads.
            XmlSerializer xs = new XmlSerializer(this.GetType());
            xs.Serialize(stringWriter, this);

            stringWriter.Close();

            return stringBuilder.ToString();
        }

        public List<FieldMapping> FindFieldMappingsForTable(string table)
        {
            List<FieldMapping> fieldMap = new List<FieldMapping>();

            // Common mappings come first, so they precede the table-specific ones in the result.
            fieldMap.AddRange(_commonMappings);

            foreach (TableMapping tableMapping in _tableMappings)
            {
                // The match ignores case under the current culture, so "resistors" matches a
                // mapping named "Resistors". Every matching entry is appended, so a table listed
                // twice contributes its mappings twice.
                if (tableMapping.Table.Equals(table, StringComparison.CurrentCultureIgnoreCase))
                {
                    fieldMap.AddRange(tableMapping.FieldMappings);
                }
            }

            return fieldMap;
        }
    }
}
