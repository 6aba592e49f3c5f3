using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SYDALIX.CIP.DistributorSearch
{
    /// <summary>
    /// Maps a CIP field to the distributor fields whose values fill it.
    /// </summary>
    [Serializable]
    public class FieldMapping
    {
        private string _cisField = "";
        private List<string> _distributorField = new List<string>();

        [XmlAttribute("CISField")]
        public string CISField
        {
            get { return _cisField; }
            set { _cisField = value; }
        }

        [XmlElement("DistributorField")]
        public List<string> DistributorField
        {
            get { return _distributorField; }
            set { _distributorField = value; }
        }
    }

    /// <summary>
    /// Maps a manufacturer part field; Sync marks the fields a distributor sync refreshes.
    /// </summary>
    [Serializable]
    public class ManufacturerFieldMapping : FieldMapping
    {
        private bool _sync;
        private bool _distributorPartNumberMapping;

        [XmlAttribute("Sync")]
        public bool Sync
        {
            get { return _sync; }
            set { _sync = value; }
        }

        [XmlAttribute("DistributorPartNumberMapping")]
        public bool DistributorPartNumberMapping
        {
            get { return _distributorPartNumberMapping; }
            set { _distributorPartNumberMapping = value; }
        }
    }

    /// <summary>
    /// The field mappings that apply to one CIP table.
    /// </summary>
    [Serializable]
    public class TableMapping
    {
        private string _table = "";
        private List<FieldMapping> _fieldMappings = new List<FieldMapping>();

        [XmlAttribute("Table")]
        public string Table
        {
            get { return _table; }
            set { _table = value; }
        }

        [XmlArray("FieldMappings"), XmlArrayItem("FieldMapping")]
        public List<FieldMapping> FieldMappings
        {
            get { return _fieldMappings; }
            set { _fieldMappings = value; }
        }
    }

    /// <summary>
    /// A character sequence in distributor values (Key) and what replaces it (Value).
    /// </summary>
    [Serializable]
    public class Replacement
    {
        private string _key = "";
        private string _value = "";

        [XmlAttribute("Key")]
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        [XmlAttribute("Value")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
