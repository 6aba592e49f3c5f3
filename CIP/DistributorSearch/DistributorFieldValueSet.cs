using System;

using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.GZip;


namespace SYDALIX.CIP.DistributorSearch {
    [Serializable]
    public class DistributorFieldValueSet : SerializableDictionary<string, DistributorFieldValue> {
        // Default Constructor
        public DistributorFieldValueSet() : base(StringComparer.InvariantCultureIgnoreCase) { }

        // Initializing Constructor 1 - re serializing a column set form or generating column sets from part searches
        public DistributorFieldValueSet(IDictionary<string, DistributorFieldValue> dictionary) : base(dictionary, StringComparer.InvariantCultureIgnoreCase) { }

        // Initializing Constructor 2 - Initializing the capaciaty
        public DistributorFieldValueSet(int capacity) : base(capacity, StringComparer.InvariantCultureIgnoreCase) { }

        // ISerializable Constructor
        protected DistributorFieldValueSet(SerializationInfo info, StreamingContext context) : base(info, context) { }
        
        // Standard Fields are a direct map between data format from the distributor and the database
        // Type attribute of the field is set to StandardField
        public List<DistributorFieldValue> GetStandardFields() {
            List<DistributorFieldValue> standards = new List<DistributorFieldValue>();
            foreach (DistributorFieldValue df in Values) {
                if (DistributorFieldType.Standard == df.Type) {
                    standards.Add(df);
                }
            }
            return standards;
        }


        // Attribute Fields can be serialized and placed in the {Attributes} column of the MPNCacheAvl table
        // Type attribute of the field is set to AttributeField
        public List<DistributorFieldValue> GetAttributeFields()
        {
            List<DistributorFieldValue> attributes = new List<DistributorFieldValue>();
            foreach (DistributorFieldValue df in Values) {
                if (DistributorFieldType.Attribute == df.Type) {
                    attributes.Add(df);
                }
            }
            return attributes;
        }
    }
}
