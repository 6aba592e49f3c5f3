/*
 * Holds one shared ArrowConfiguration, deserialized from XML on the first LoadFromConfiguration
 * call and reused until Unload clears it. The service address is left out of the XML and set after
 * each load. The name, logo and result limit come from constants rather than from the file.
 * FindFieldMappingsForTable merges the common field mappings with those of matching table entries.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace SYDALIX.CIP.DistributorSearch.Arrow
{
    /// <summary>
    /// Arrow's configuration, from Arrow.config in the site's folder; the service address is the appSettings
    /// value "ArrowServiceUrl".
    /// </summary>
    [XmlRoot("Configuration")]
    public class ArrowConfiguration : IDistributorConfiguration
    {
        private const int MAXRESULTS = 50;
        private const string ARROW_CONFIG_FILE = "Arrow.config";
        public const string DEFAULT_NAME = "Arrow";
        public const string DEFAULT_LOGO = "distributor-arrow.png";

        /// <summary>
        /// Shared by LoadFromConfiguration and Unload, so concurrent first calls build a single
        /// instance and a clear cannot interleave with a load.
        /// </summary>
        private static object _lock = new object();
        private static ArrowConfiguration _uniqueInstance;

        /// <summary>
        /// These lists are created here because their properties have no setter; XmlSerializer adds
        /// the deserialized items to the existing lists.
        /// </summary>
        private List<FieldMapping> _commonMappings = new List<FieldMapping>();
        private List<TableMapping> _tableMappings = new List<TableMapping>();
        private List<ManufacturerFieldMapping> _manufacturerPartMappings = new List<ManufacturerFieldMapping>();
        private List<DataField> _standardFields = new List<DataField>();

        public static ArrowConfiguration LoadFromConfiguration()
        {
            lock (_lock)
            {
                if (_uniqueInstance == null)
                {
                    // FileMode.Open throws when the file is missing. The instance then stays null,
                    // and the next call tries again.
                    using (FileStream file = new FileStream(Path.Combine(Global.ApplicationPath, ARROW_CONFIG_FILE), FileMode.Open, FileAccess.Read))
                        _uniqueInstance = (ArrowConfiguration)new XmlSerializer(typeof(ArrowConfiguration)).Deserialize(file);
                    // SearchServiceUrl carries XmlIgnore, so it is set here after every fresh
                    // load.
                    _uniqueInstance.SearchServiceUrl = ConfigurationManager.AppSettings["ArrowServiceUrl"];
                }
                return _uniqueInstance;
            }
        }

        public static void Unload()
        {
            lock (_lock)
            {
                _uniqueInstance = null;
            }
        }

        #region IDistributorConfiguration members
        /// <summary>
        /// Name, Logo and MaxResults have only getters, so XmlSerializer neither reads nor writes
        /// them.
        /// </summary>
        public string Name { get { return DEFAULT_NAME; } }

        public string Logo { get { return DEFAULT_LOGO; } }

        [XmlIgnore]
        public string SearchServiceUrl { get; set; }

        public string DefaultFootprint { get; set; }

        public string FootprintField { get; set; }

        public int FootprintFieldSize { get; set; }

        public string DefaultSchematicSymbol { get; set; }

        public string SchematicSymbolField { get; set; }

        public int SchematicSymbolFieldSize { get; set; }

        public string UpdateTimeField { get; set; }

        public string ImageField { get; set; }

        public int MaxResults { get { return MAXRESULTS; } }

        /// <summary>
        /// Unlike the mapping lists, this property has a setter and no initial list, so it stays
        /// null unless the file holds the element.
        /// </summary>
        [XmlArray(ElementName = "CharacterReplacements"), XmlArrayItem(ElementName = "Replacement")]
        public List<Replacement> CharacterReplacements { get; set; }

        public List<FieldMapping> CommonMappings { get { return _commonMappings; } }

        public List<ManufacturerFieldMapping> ManufacturerPartMappings { get { return _manufacturerPartMappings; } }

        public List<TableMapping> TableMappings { get { return _tableMappings; } }

        [XmlArray(ElementName = "StandardFields"), XmlArrayItem(ElementName = "Field")]
        public List<DataField> StandardFields { get { return _standardFields; } }

        /// <summary>
        /// Starts from a copy of the common mappings and appends the mappings of every table entry
        /// whose name matches without regard to case, so for "Resistors" an entry named "RESISTORS"
        /// counts. The copy lets callers change the result without altering the configuration.
        /// </summary>
        public List<FieldMapping> FindFieldMappingsForTable(string table)
        {
            List<FieldMapping> fieldMappings = new List<FieldMapping>(_commonMappings);
            foreach (TableMapping tableMapping in _tableMappings)
                if (tableMapping.Table.Equals(table, StringComparison.CurrentCultureIgnoreCase))
                    fieldMappings.AddRange(tableMapping.FieldMappings);
            return fieldMappings;
        }

        /// <summary>
        /// The XML leaves out SearchServiceUrl because of its XmlIgnore attribute.
        /// </summary>
        public string XmlEncode()
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(GetType()).Serialize(writer, this);
            return writer.ToString();
        }
        #endregion
    }
}
