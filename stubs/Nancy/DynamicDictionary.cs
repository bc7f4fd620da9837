// Stands in for Nancy 1.x: DynamicDictionary (route parameters, query, ViewBag) and its values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;

namespace Nancy
{
    /// <summary>
    /// Names are read as members or by index, case-insensitively; a missing name gives a value
    /// without HasValue. Every value is held as a DynamicDictionaryValue.
    /// </summary>
    public class DynamicDictionary : DynamicObject, IDictionary<string, object>
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public dynamic this[string name]
        {
            // Keys are matched as given, whereas Nancy's dictionary also drops hyphens from a name
            // before looking it up.
            get { return _values.TryGetValue(name, out var value) ? value : new DynamicDictionaryValue(null); }
            set { _values[name] = value as DynamicDictionaryValue ?? new DynamicDictionaryValue(value); }
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = this[binder.Name];
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this[binder.Name] = value;
            return true;
        }

        public ICollection<string> Keys => _values.Keys;
        public ICollection<object> Values => _values.Values;
        public int Count => _values.Count;
        public bool IsReadOnly => false;
        public bool ContainsKey(string key) => _values.ContainsKey(key);
        public void Add(string key, object value) => this[key] = value;
        public bool Remove(string key) => _values.Remove(key);
        public bool TryGetValue(string key, out object value) => _values.TryGetValue(key, out value);
        public void Clear() => _values.Clear();
        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_values).Contains(item);
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int index) => ((ICollection<KeyValuePair<string, object>>)_values).CopyTo(array, index);
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_values).Remove(item);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _values.GetEnumerator();
    }

    public class DynamicDictionaryValue
    {
        public DynamicDictionaryValue(object value)
        {
            Value = value;
        }

        public object Value { get; }
        public bool HasValue => Value != null;

        public override string ToString() => Value?.ToString();

        /// <summary>
        /// Only string converts here, whereas Nancy's value is itself dynamic and also converts to
        /// int, bool, Guid, DateTime and more.
        /// </summary>
        public static implicit operator string(DynamicDictionaryValue value) => value?.Value?.ToString();
    }
}
