/*
 * Adds nothing to Dictionary except the [Serializable] mark and constructors that pass through to
 * the base, so instances can be serialized with the binary and ViewState formatters.
 */
using System;

using System.Runtime.Serialization;
using System.Collections.Generic;


namespace SYDALIX.CIP.DistributorSearch {
    /// <summary>
    /// A dictionary that can be kept in ViewState.
    /// </summary>
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue> {
        public SerializableDictionary() { }

        public SerializableDictionary(IEqualityComparer<TKey> comparer) : base(comparer) { }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer) : base(dictionary, comparer) { }

        public SerializableDictionary(int capacity, IEqualityComparer<TKey> comparer) : base(capacity, comparer) { }

        /// <summary>
        /// Dictionary implements ISerializable, so deserializing a subclass calls this constructor;
        /// without it a saved instance could not be restored.
        /// </summary>
        protected SerializableDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
