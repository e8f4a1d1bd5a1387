using System;
using System.Collections.Generic;
using System.Globalization;

namespace ESB.Extensions.Resolution
{
    /// <summary>
    /// The facts a resolver produced, by key: typed entries (objects of ESB.Extensions.Resolutions)
    /// and plain string entries.
    /// </summary>
    [Serializable]
    public class ResolutionDictionary
    {
        private readonly Dictionary<string, object> _entries = new Dictionary<string, object>(StringComparer.Ordinal);

        public ResolutionDictionary()
        {
        }

        /// <summary>Adds an entry; a key that is already present is an ArgumentException.</summary>
        public void Add(string key, object value)
        {
            if (_entries.ContainsKey(key))
                throw new ArgumentException("The resolution already holds an entry '" + key + "'.", nameof(key));
            _entries.Add(key, value);
        }

        /// <summary>The stored object, or null when the key is absent.</summary>
        public object GetValue(string key)
        {
            object value;
            if (key == null || !_entries.TryGetValue(key, out value))
                return null;
            return value;
        }

        /// <summary>The stored value as a string, or null when the key is absent.</summary>
        public string GetString(string key)
        {
            object value = GetValue(key);
            if (value == null)
                return null;
            return value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
