/*
 * Carries one named value from a distributor, tagged with a DistributorFieldType, in a
 * serializable object whose three properties can be read and replaced freely.
 */
using System;

using System.Xml.Serialization;

using ICSharpCode.SharpZipLib.GZip;


namespace SYDALIX.CIP.DistributorSearch {
    [Serializable]
    public class DistributorFieldValue {
        protected string name; // raw data column name from the distributor
        protected object value; // raw data from the distributor
        protected DistributorFieldType type;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public object Value
        {
            get { return value; }
            // The setter needs this.value because the field and the setter's implicit parameter
            // are both named value.
            set { this.value = value; }
        }

        public DistributorFieldType Type
        {
            get { return type; }
            set { type = value; }
        }

        // Default Constructor
        public DistributorFieldValue()
        {
            // A default instance has an empty name, DBNull.Value instead of null and the Empty
            // type.
            name = "";
            value = System.DBNull.Value;
            type = DistributorFieldType.Empty;
        }

        // Initializing Constructor
        public DistributorFieldValue(string name, object value, DistributorFieldType type)
        {
            // Stores the arguments as given, and nothing checks that the value fits the type.
            this.name = name;
            this.value = value;
            this.type = type;
        }
    }
}
