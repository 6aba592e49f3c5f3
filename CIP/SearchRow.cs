/*
 * Describes one search condition: a SearchField, operator, parameter and condition strings, and
 * the integers StartGroup and EndGroup. With XML serialization the field becomes a child element
 * and the other five become attributes.
 */
using System;
using System.Xml.Serialization;


namespace SYDALIX.CIP {
    [Serializable]
    public class SearchRow {

        protected SearchField searchField ;
        protected string searchOperator ;
        protected string searchParameter ;
        protected string searchCondition ;
        protected int startGroup;
        protected int endGroup;

        /// <summary>
        /// SearchField is a complex type, so it is written as a child element, while the scalar
        /// properties below are written as attributes of the row.
        /// </summary>
        [XmlElement]
        public SearchField SearchField
        {
          get { return searchField; }
            set { searchField = value;}
        }

        [XmlAttribute]
        public string SearchOperator
        {
          get { return searchOperator; }
            set { searchOperator = value; }
        }
    
        
        [XmlAttribute]
        public string SearchParameter
        {
            get { return searchParameter; }
            set { searchParameter = value; }
        }

        [XmlAttribute]
        public string SearchCondition
        {
            get { return searchCondition; }
            set { searchCondition = value; }
        }

        [XmlAttribute]
        public int StartGroup
        {
            get { return startGroup; }
            set { startGroup = value; }
        }

        [XmlAttribute]
        public int EndGroup
        {
            get { return endGroup; }
            set { endGroup = value; }
        }
        /// <summary>
        /// XmlSerializer needs this parameterless constructor. It fills the row with a new
        /// SearchField, empty strings and zero groups, so no property starts null.
        /// </summary>
        public  SearchRow  (): this(new SearchField(), "","","", 0, 0)
        {
        }

        /// <summary>
        /// Passes 0 for both StartGroup and EndGroup to the full constructor.
        /// </summary>
        public SearchRow(SearchField searchField, string searchOperator, string searchParameter, string searchCondition)
            : this(searchField, searchOperator, searchParameter, searchCondition, 0, 0) {
        }

        /// <summary>
        /// Stores all six values without checks, so any operator or condition string and any group
        /// numbers are accepted.
        /// </summary>
        public  SearchRow  (SearchField  searchField, string  searchOperator, string  searchParameter, string  searchCondition, int startGroup, int endGroup) {
            this.searchField = searchField ;
            this.searchOperator = searchOperator ;
            this.searchParameter = searchParameter ;
            this.searchCondition = searchCondition ;
            this.startGroup = startGroup;
            this.endGroup = endGroup;
        }
    }
}
