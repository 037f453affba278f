/*
 * Property-level attribute that keeps the integer passed to its constructor and hands it back
 * unchanged through DisplayIndex; no range or uniqueness is checked.
 */
using System;

namespace ralraRex.UnifiedReferenceBook.BusinessObjects
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayIndexAttribute : Attribute
    {
        readonly int _index;
        public DisplayIndexAttribute(int index)
        {
            _index = index;
        }

        public int DisplayIndex
        {
            get { return _index; }
        }
    }
}
