/*
 * Describes one column of a CIP table in a form that XmlSerializer reads and writes, each public
 * field as an attribute. The defaults set here are what a missing attribute leaves in place.
 * Equality and hashing use the ID and display name together, while ordering uses the display name
 * alone and ignores case. As a result, two fields can sort side by side yet not be equal.
 */
using System;
using System.Xml.Serialization;

namespace SYDALIX.CIP
{
    /// <summary>
    /// The definition of one field (column) of a CIP table.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Field")]
    public class DataField : IComparable
    {
        #region Instance variables
        [XmlAttribute(AttributeName = "ID")]
        public string id = "";

        [XmlAttribute(AttributeName = "Name")]
        public string name = "";

        [XmlAttribute(AttributeName = "Size")]
        public uint size = 0;

        [XmlAttribute(AttributeName = "IsLink")]
        public bool isLink = false;

        [XmlAttribute(AttributeName = "IsEditable")]
        public bool isEditable = true;

        [XmlAttribute(AttributeName = "IsShown")]
        public bool isShown = true;

        [XmlAttribute(AttributeName = "IsSearchable")]
        public bool isSearchable = true;

        [XmlAttribute(AttributeName = "AllowsNull")]
        public bool allowsNull = true;

        [XmlAttribute(AttributeName = "AllowsRules")]
        public bool allowsRules = false;

        [XmlAttribute(AttributeName = "IsUserEditable")]
        public bool isUserEditable = false;
        #endregion

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances.
        /// </summary>
        public DataField()
        {}

        public DataField(string id, string name, uint size)
        {
            this.id = id;
            this.name = name;
            this.size = size;
        }

        #region Public Methods
        /// <summary>
        /// Creates a copy of this field.
        /// </summary>
        public DataField Copy()
        {
            // Every field is a string or a value type, so the shallow copy shares nothing that can
            // be changed through the other instance.
            return (DataField)this.MemberwiseClone();
        }

        /// <summary>
        /// Fields are ordered by their display name.
        /// </summary>
        public int CompareTo(object obj)
        {
            DataField other = obj as DataField;
            // A null or non-DataField argument counts as smaller, so this field sorts after it.
            if (other == null)
                return 1;
            return String.Compare(this.name, other.name, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Two fields are the same when their ID and display name match.
        /// </summary>
        public override bool Equals(object obj)
        {
            DataField other = obj as DataField;
            return other != null && this.id == other.id && this.name == other.name;
        }

        public override int GetHashCode()
        {
            // The newline keeps ID "ab" with name "c" from hashing like ID "a" with name "bc", and
            // it keeps the hash in step with Equals.
            return (this.id + "\n" + this.name).GetHashCode();
        }
        #endregion
    }
}
