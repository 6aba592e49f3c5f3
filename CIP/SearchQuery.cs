/*
 * A saved search in XML-serializable form: its name, the table it targets, its search rows and its
 * extra fields, each list written as an array of named items.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace SYDALIX.CIP {
    [Serializable]
    [XmlRoot("SearchQuery")]
    public class SearchQuery {

        protected string name;
        protected string table;
        /// <summary>
        /// Both lists start empty, not null, but their setters accept any value, null included.
        /// </summary>
        protected List<SearchRow> searchRows = new List<SearchRow>();
        protected List<SearchField> fields = new List<SearchField>();

        [XmlAttribute]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// "All" or the display name of one component table.
        /// </summary>
        [XmlAttribute]
        public string Table
        {
            get { return table; }
            // A null assignment becomes "All". The parameterless constructor also starts from
            // "All", so a query read from XML without the attribute keeps that value.
            set { table = value ?? "All"; }
        }

        [XmlArray, XmlArrayItem("SearchRow")]
        public List<SearchRow> SearchRows
        {
            get { return searchRows; }
            set { searchRows = value; }
        }

        [XmlArray, XmlArrayItem("SearchField")]
        public List<SearchField> Fields
        {
            get { return fields; }
            set { fields = value; }
        }

        public SearchQuery() : this("", "All") {
        }

        public SearchQuery(string name, string table) {
            this.name = name;
            // Set through the property so that a null table also becomes "All".
            Table = table;
        }
    }
}
