// Stand-in for the SBIS DocflowAX library's SimpleObjectClass: the values kept by name; a missing name
// reads as null.
using System.Collections.Generic;

namespace DocflowAXLib
{
    public class SimpleObjectClass : SimpleObject
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>The values by name, as the stand-in's DocflowClass sends them.</summary>
        internal IEnumerable<KeyValuePair<string, object>> Values
        {
            get { return _values; }
        }

        public string Read(string name)
        {
            return Get(name) as string;
        }

        public SimpleObject ReadObject(string name)
        {
            return Get(name) as SimpleObject;
        }

        public SimpleObjectList ReadObjectList(string name)
        {
            return Get(name) as SimpleObjectList;
        }

        public void Write(string name, string value)
        {
            _values[name] = value;
        }

        public void WriteObject(string name, SimpleObject value)
        {
            _values[name] = value;
        }

        public void WriteObjectList(string name, SimpleObjectList value)
        {
            _values[name] = value;
        }

        private object Get(string name)
        {
            object value;
            return _values.TryGetValue(name, out value) ? value : null;
        }
    }
}
