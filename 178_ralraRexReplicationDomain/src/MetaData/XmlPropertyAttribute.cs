/*
 * Attribute holding a name and an empty-means-null flag; every constructor chains into the
 * two-argument one, so the flag defaults to true.
 */
using System;

namespace ralraRex.Replication.Domain.MetaData
{
    public class XmlPropertyAttribute : Attribute
    {
        private string _name;
        private readonly bool _emptyValueIsNull;

        public string Name { get { return _name; } set { _name = value; } }

        public bool EmptyValueIsNull { get { return _emptyValueIsNull; } }

        public XmlPropertyAttribute(string name)
            : this(name, true)
        { }

        public XmlPropertyAttribute(string name, bool emptyValueIsNull)
        {
            this._name = name;
            this._emptyValueIsNull = emptyValueIsNull;
        }

        /// <summary>
        /// Name starts null here but stays settable, unlike the readonly flag.
        /// </summary>
        public XmlPropertyAttribute() : this(null, true)
        { }
    }
}
