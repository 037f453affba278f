/*
 * Converts objects to and from a tree of Element nodes by reflection, guided by
 * XmlExraDataAttribute on types and public properties. Serialize takes the root name and type tag
 * from the object's class attribute, then SerializeContent walks each attributed property:
 * collections become a container node with one child per item, value types and strings become leaf
 * nodes holding their text, and other objects are walked recursively. Deserialize goes the other
 * way, building the target instance first and then matching each child node to a property by
 * attribute Name through GetPropertyByAttribute. Properties without the attribute are ignored in
 * both directions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ralraRex.ARMCasher.EvleRia.Data.DataConverter
{
    public static class AttributeSerializer
    {
        public static Element Serialize(Object data)
        {
            // The runtime type of data must carry the attribute, since the first entry of the
            // array is read without a check.
            var attrs = (XmlExraDataAttribute[])data.GetType().GetCustomAttributes(typeof(XmlExraDataAttribute), true);
            return SerializeContent(data, attrs[0].Name, attrs[0].Type);
        }

        public static Element SerializeContent(Object data, String name, DataType type)
        {
            // A null object yields null, so a null nested property adds a null child to the
            // parent's list; Deserialize skips such children.
            if (data == null)
            {
                return null;
            }
            Element el = new Element(name, type);
            el.Children = new List<Element>();
            Type tp = data.GetType();
            foreach (PropertyInfo pi in tp.GetProperties())
            {
                var attrs = (XmlExraDataAttribute[])pi.GetCustomAttributes(typeof(XmlExraDataAttribute), true);
                if (attrs.Any())
                {
                    // A string is IEnumerable but neither generic nor an array, so string
                    // properties fall through to the leaf branch rather than being treated as a
                    // character collection.
                    if (typeof(IEnumerable).IsAssignableFrom(pi.PropertyType) && (pi.PropertyType.IsGenericType || pi.PropertyType.IsArray))
                    {
                        Element child = new Element(attrs[0].Name, attrs[0].Type);
                        child.Children = new List<Element>();
                        // The container is attached before the value is read, so a null collection
                        // still produces an empty container node.
                        el.Children.Add(child);
                        var obj = pi.GetValue(data, null);
                        var objCollection = obj as IEnumerable;
                        if (objCollection == null)
                            continue;
                        foreach (var itm in objCollection)
                        {
                            // Each item is named by its own class attribute, not by the
                            // property's, so every item type must carry XmlExraDataAttribute.
                            var itmAttrs = (XmlExraDataAttribute[])itm.GetType().GetCustomAttributes(typeof(XmlExraDataAttribute), true);
                            Element ch = SerializeContent(itm, itmAttrs[0].Name, itmAttrs[0].Type);
                            if (ch != null)
                            {
                                child.Children.Add(ch);
                            }
                        }
                    }
                    else if (pi.PropertyType.IsValueType || pi.PropertyType == typeof(string))
                    {
                        // The leaf keeps the value's ToString text, for example an int 5 is stored
                        // as "5".
                        Element elem = new Element(attrs[0].Name, attrs[0].Type, pi.GetValue(data, null));
                        el.Children.Add(elem);
                    }
                    else
                    {
                        el.Children.Add(SerializeContent(pi.GetValue(data, null), attrs[0].Name, attrs[0].Type));
                    }
                }
            }
            return el;
        }

        public static object Deserialize(Element document, Type t)
        {
            object obj = null;
            // For a generic type, t must implement IList and have a parameterless constructor, and
            // items are built as its first generic argument; for an array the length equals the
            // number of child nodes.
            if (typeof(IEnumerable).IsAssignableFrom(t))
            {
                if (t.IsGenericType)
                {
                    Type listType = t.GetGenericArguments()[0];
                    obj = Activator.CreateInstance(t);
                    foreach (var el in document.Children)
                    {
                        ((IList)obj).Add(Deserialize(el, listType));
                    }
                }
                else if (t.IsArray)
                {
                    Type lType = t.GetElementType();
                    if (lType != null)
                    {
                        obj = Array.CreateInstance(lType, document.Children.Count);
                        for (int i = 0; i < document.Children.Count; i++)
                        {
                            ((Array)obj).SetValue(Deserialize(document.Children[i], lType), i);
                        }
                    }
                }
            }
            else
            {
                obj = Activator.CreateInstance(t);
            }

            // This loop also runs for collection targets, but a child only sets a value when t has
            // a public property whose attribute Name equals the child's name.
            if (obj != null)
            {
                foreach (var el in document.Children)
                {
                    if (el == null)
                        continue;
                    // Nodes with children are rebuilt recursively as the property's type; nodes
                    // without children are leaves whose text is converted with Convert.ChangeType,
                    // so "42" on an int property becomes 42.
                    if (el.Children != null && el.Children.Count > 0)
                    {
                        PropertyInfo pi = GetPropertyByAttribute(t, el.ElementName);
                        if (pi != null)
                        {
                            Type propType = pi.PropertyType;
                            var value = AttributeSerializer.Deserialize(el, propType);
                            pi.SetValue(obj, Convert.ChangeType(value, propType), null);
                        }
                    }
                    else
                    {
                        PropertyInfo pi = GetPropertyByAttribute(t, el.ElementName);
                        if (pi != null)
                        {
                            pi.SetValue(obj, Convert.ChangeType(el.ElementValue, pi.PropertyType), null);
                        }
                    }
                }
            }
            return obj;
        }


        /// <summary>
        /// Returns the first public property of t with an attribute whose Name equals attrName by
        /// ordinal string comparison, or null when none matches, in which case the caller drops
        /// that node.
        /// </summary>
        private static PropertyInfo GetPropertyByAttribute(Type t, String attrName)
        {
            foreach (PropertyInfo pi in t.GetProperties())
            {
                var attrs = (XmlExraDataAttribute[])pi.GetCustomAttributes(typeof(XmlExraDataAttribute), true);
                if (attrs.Any(authAttr => authAttr != null && authAttr.Name == attrName))
                {
                    return pi;
                }
            }
            return null;
        }
    }
}
