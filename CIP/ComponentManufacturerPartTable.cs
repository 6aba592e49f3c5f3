using System.Xml.Serialization;

namespace SYDALIX.CIP
{
    /// <summary>
    /// The table that links component parts to manufacturer parts, with the fields it holds for each link.
    /// </summary>
    public class ComponentManufacturerPartTable
    {
        [XmlAttribute(AttributeName = "TableName")]
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
        private string tableName;
        [XmlArray(ElementName = "Fields"), XmlArrayItem(ElementName = "Field")]
        public DataFieldList Fields
        {
            get { return fields; }
            set { fields = value; }
        }
        private DataFieldList fields = new DataFieldList();

        public ComponentManufacturerPartTable()
        { }
    }
}
