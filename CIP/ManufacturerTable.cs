/*
 * Describes a manufacturer's table for XML serialization: a UsesTable flag and TableName as
 * attributes, and primary key and other fields as arrays of Field elements. Constructing with a
 * table name sets UsesTable, and PrimaryKeyFieldIDs reads the key fields' ids.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SYDALIX.CIP
{
    public class ManufacturerTable
    {
        /// <summary>
        /// Stays false when built by the parameterless constructor or when the XML has no UsesTable
        /// attribute.
        /// </summary>
        private bool usesTable = false;
        [XmlAttribute(AttributeName = "UsesTable")]
        public bool UsesTable
        {
            get { return usesTable; }
            set { usesTable = value; }
        }
        [XmlAttribute(AttributeName = "TableName")]
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
        private string tableName;
        [XmlArray(ElementName = "PrimaryKeyFields"), XmlArrayItem(ElementName = "Field")]
        public DataFieldList PrimaryKeyFields
        {
            get { return primaryKeyFields; }
            set { primaryKeyFields = value; }
        }
        /// <summary>
        /// Starts empty, so PrimaryKeyFieldIDs can loop over it on a new instance; setting null
        /// through the property makes that loop throw.
        /// </summary>
        private DataFieldList primaryKeyFields = new DataFieldList();
        [XmlArray(ElementName = "Fields"), XmlArrayItem(ElementName = "Field")]
        public DataFieldList Fields
        {
            get { return fields; }
            set { fields = value; }
        }
        private DataFieldList fields = new DataFieldList();

        public ManufacturerTable()
        { }
        public ManufacturerTable(string tableName)
        {
            this.UsesTable = true;
            this.TableName = tableName;
        }

        /// <summary>
        /// Builds a new list on each call, keeping the key fields' order and duplicates, e.g.
        /// fields with ids "A" and "B" give ["A", "B"].
        /// </summary>
        public List<string> PrimaryKeyFieldIDs()
        {
            List<string> primaryKeyFieldIDs = new List<string>();
            foreach (DataField primaryKeyField in PrimaryKeyFields)
            {
                primaryKeyFieldIDs.Add(primaryKeyField.id);
            }
            return primaryKeyFieldIDs;
        }
    }
}
