using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SYDALIX.CIP
{
    /// <summary>
    /// This is a component table filter for the component list.  It includes
    /// the overall table definition plus the remaining field definitions.
    /// </summary>
    [XmlRoot(ElementName = "Table")]
    public class ComponentTable
    {
		#region Instance variables
        [XmlAttribute(AttributeName = "ID")]
        public string id = "";

        [XmlAttribute(AttributeName = "Name")]
        public string name = "";

        [XmlElement(ElementName = "PrimaryKeyField")]
        public DataField primaryKeyField = new DataField();

        [XmlArray(ElementName = "Fields")]
        [XmlArrayItem(ElementName = "Field")]
        public DataFieldList fields = new DataFieldList();

        [XmlIgnore]
        public ManufacturerTableList manufacturers = new ManufacturerTableList();
		#endregion
			
        public ComponentTable()
        {}

        public ComponentTable(string id)
        {
            this.id = id;
            name = id;
        }

        public ComponentTable(string id, string name)
        {
            this.id = id;
            this.name = name;
        }

        #region Public Methods
        /// <summary>
        /// Determines whether the associtated field exists in the table, or in
        /// a manufacturer that does not use a table.
        /// </summary>
        public bool HasField(DataField field) {
            bool hasField = false;

            if (!this.fields.HasField(field)) {
                for (int i = 0; i < this.manufacturers.Count; i++)
                    if (!this.manufacturers[i].UsesTable && this.manufacturers[i].Fields.HasField(field))
                        hasField = true;
            } else {
                hasField = true;
            }

            return hasField;
        }

        /// <summary>
        /// Determines whether the associtated field exists in the table, or in
        /// a manufacturer that does not use a table.
        /// </summary>
        public bool HasField(string id, string name) {
            bool hasField = false;

            if (!this.fields.HasField(id, name)) {
                for (int i = 0; i < this.manufacturers.Count; i++)
                    if (!this.manufacturers[i].UsesTable && this.manufacturers[i].Fields.HasField(id, name))
                        hasField = true;
            } else {
                hasField = true;
            }

            return hasField;
        }

        /// <summary>
        /// Determines whether a field with the given ID exists in the table, or in
        /// a manufacturer that does not use a table.
        /// </summary>
        public bool HasFieldWithID(string id) {
            bool hasField = false;

            if (!this.fields.HasFieldWithID(id)) {
                for (int i = 0; i < this.manufacturers.Count; i++)
                    if (!this.manufacturers[i].UsesTable && this.manufacturers[i].Fields.HasFieldWithID(id))
                        hasField = true;
            } else {
                hasField = true;
            }

            return hasField;
        }

        /// <summary>
        /// Gets a list of the primary key field IDs for this table.
        /// </summary>
        public List<String> PrimaryKeyFieldIDs() {
            List<String> usedFields = new List<String>();

            usedFields.Add(this.primaryKeyField.id);

            return usedFields;
        }
        #endregion
    }
}
