using System;
using System.Collections.Generic;

namespace SYDALIX.CIP
{
    /// <summary>
    /// A list of table fields.
    /// </summary>
    [Serializable]
    public class DataFieldList : List<DataField>
    {
        #region Public Methods
        /// <summary>
        /// Determines whether the list holds the field.
        /// </summary>
        public bool HasField(DataField field)
        {
            return field != null && HasField(field.id, field.name);
        }

        /// <summary>
        /// Determines whether the list holds a field with this ID and display name.
        /// </summary>
        public bool HasField(string id, string name)
        {
            return this.Exists(delegate(DataField f) { return f.id == id && f.name == name; });
        }

        /// <summary>
        /// Determines whether the list holds a field with this ID.
        /// </summary>
        public bool HasFieldWithID(string id)
        {
            return this.Exists(delegate(DataField f) { return f.id == id; });
        }

        /// <summary>
        /// Gets the field with this ID, or null.
        /// </summary>
        public DataField GetDataFieldByID(string id)
        {
            return this.Find(delegate(DataField f) { return f.id == id; });
        }

        /// <summary>
        /// Gets the fields that the users may customize.
        /// </summary>
        public DataFieldList GetUserEditableFields()
        {
            DataFieldList result = new DataFieldList();
            result.AddRange(this.FindAll(delegate(DataField f) { return f.isUserEditable; }));
            return result;
        }
        #endregion
    }
}
