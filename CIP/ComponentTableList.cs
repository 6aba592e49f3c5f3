using System;
using System.Collections.Generic;

namespace SYDALIX.CIP
{
    /// <summary>
    /// The component tables of the CIP configuration.
    /// </summary>
    public class ComponentTableList : List<ComponentTable>
    {
        /// <summary>
        /// Gets the table with the given ID, or null.
        /// </summary>
        public ComponentTable this[string id]
        {
            get { return this.Find(delegate(ComponentTable t) { return t.id == id; }); }
        }
    }
}
