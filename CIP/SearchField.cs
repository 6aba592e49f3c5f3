/*
 * A serializable id/name pair that is written as XML attributes, with value equality and a
 * matching hash code.
 */
using System;
using System.Xml.Serialization;


namespace SYDALIX.CIP {
    [Serializable]
    public class SearchField {

        protected string id;
        protected string name;

        [XmlAttribute]
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public SearchField() : this("", "") {
        }

        /// <summary>
        /// With one argument the id is also the name; for example, SearchField("Value") has ID and
        /// Name "Value".
        /// </summary>
        public SearchField(string id) : this(id, id) {
        }

        public SearchField(string id, string name) {
            this.id = id;
            this.name = name;
        }

        public override bool Equals(object obj) {
            SearchField other = obj as SearchField;
            // Equal only when both strings match exactly; two null ids or two null names count as
            // a match.
            return other != null && id == other.id && name == other.name;
        }

        public override int GetHashCode() {
            // The newline between the parts keeps pairs such as ("ab","c") and ("a","bc") from
            // hashing the same string.
            return (id + "\n" + name).GetHashCode();
        }
    }
}
