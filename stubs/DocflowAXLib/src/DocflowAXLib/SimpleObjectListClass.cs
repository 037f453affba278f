// Stand-in for the SBIS DocflowAX library's SimpleObjectListClass: a list of SimpleObjects.
using System.Collections.Generic;

namespace DocflowAXLib
{
    public class SimpleObjectListClass : SimpleObjectList
    {
        private readonly List<SimpleObject> _items = new List<SimpleObject>();

        public int Add(SimpleObject value_in)
        {
            _items.Add(value_in);
            return _items.Count;
        }

        public SimpleObject At(int item_index_in)
        {
            return _items[item_index_in];
        }

        public int count
        {
            get { return _items.Count; }
        }
    }
}
