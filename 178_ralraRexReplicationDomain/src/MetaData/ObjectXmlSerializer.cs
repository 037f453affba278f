/*
 * Builds objects from XML by reflection: FromXml(XmlDocument, Type) enters at the document's XML
 * element, and the node overload recurses through properties. Scalars are converted from element
 * text through Utils, and enums go through Enum.Parse. ArrayFromXml gathers arrays and
 * single-argument generic lists from repeated elements, and any other type is created and filled
 * property by property. Only public properties marked with XmlPropertyAttribute are read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace ralraRex.Replication.Domain.MetaData
{
    public class ObjectXmlSerializer
    {
        public static object FromXml(XmlDocument doc,Type objectType)
        {
            // A document without a top-level XML element yields null, because the node overload
            // returns null for a null root.
            XmlNode root = doc.SelectSingleNode("XML");
            return FromXml(root, objectType,null);
        }

        private static Array ArrayFromXml(XmlNode root, Type elementType, string elementName)
        {
            // Collects every child of root with the given name, so list items sit directly under
            // the parent with no wrapper element. For example, three LOT children yield a LOT[3],
            // each element built by the recursive call.
            XmlNodeList nodeList = root.SelectNodes(elementName);
            if (nodeList is null) return null;
            Array res = Array.CreateInstance(elementType, nodeList.Count);
            for (int i = 0; i < nodeList.Count; i++)
            {
                object elem = FromXml(nodeList[i], elementType, null);
                res.SetValue(elem, i);
            }
            return res;
        }

        public static object FromXml(XmlNode root, Type objectType,string elementName)
        {
            if (root is null) return null;
            // Nullable<T> is reduced to T, so Decimal? and Decimal share one conversion path.
            Type underlyingType = Nullable.GetUnderlyingType(objectType);
            if (underlyingType != null) objectType = underlyingType;
            if (objectType == typeof(bool)) return Utils.GetBool(root.InnerText);
            if (objectType == typeof(DateTime)) return Utils.GetDate(root.InnerText);
            if (objectType == typeof(decimal)) return Utils.GetDecimal(root.InnerText);
            if (objectType == typeof(Guid)) return Utils.GetGuid(root.InnerText);
            if (objectType == typeof(long)) return Utils.GetLong(root.InnerText);
            if (objectType == typeof(int)) return Utils.GetInt(root.InnerText);
            if (objectType == typeof(string)) return root.InnerText;
            if (objectType.IsEnum)
            {
                string enumString = (string)FromXml(root, typeof(string), null);
                object result;
                // Enum.Parse accepts a member name or a numeric string. Text matching neither
                // gives null instead of an exception.
                try
                {
                    result = Enum.Parse(objectType, enumString);
                }
                catch
                {
                    result = null;
                }
                return result;
            }
            if (objectType.IsArray)
            {
               Type elementType = objectType.GetElementType();
               return ArrayFromXml(root, elementType, elementName);
            }
            // A generic list such as List<LOT> is also returned as an array here, and the caller
            // copies its items into the actual list.
            if (typeof(IList).IsAssignableFrom(objectType) && objectType.IsGenericType && objectType.GetGenericArguments().Length == 1) {
                Type elementType = objectType.GetGenericArguments()[0];
                return ArrayFromXml(root, elementType, elementName);
            }
            // For a class this needs a public parameterless constructor. Properties keep their
            // defaults unless a matching child element is found.
            object objRes = Activator.CreateInstance(objectType);
            PropertyInfo[] infos = objRes.GetType().GetProperties(); 
            foreach (PropertyInfo propInfo in infos) {
                Type propType = propInfo.PropertyType;
                // Read-only properties are skipped unless they are lists, which can still be
                // filled through their getter.
                if (!propInfo.CanWrite && !typeof(IList).IsAssignableFrom(propType)) continue;
                var propNameAttr = (XmlPropertyAttribute)Attribute.GetCustomAttribute(propInfo, typeof(XmlPropertyAttribute));
                if (propNameAttr is null) continue;
                string xmlElementName = string.IsNullOrEmpty(propNameAttr.Name)? propInfo.Name: propNameAttr.Name;
                string arrElementName = typeof(IList).IsAssignableFrom(propType)|| propType.IsArray? xmlElementName : null;
                // For a list or array property, the current node itself is passed down and its
                // children named after the property are collected. A scalar property reads its
                // single child element.
                XmlNode childNode = (arrElementName is null) ? root.SelectSingleNode(xmlElementName) : root;
                if (childNode is null) continue;
                var propValue = FromXml(childNode, propType, arrElementName);
                if (!propType.IsArray && typeof(IList).IsAssignableFrom(propType) && propValue != null)
                {
                    IList list = (IList)propInfo.GetValue(objRes, null);
                    // Existing items are kept and the parsed ones are appended. A new list is
                    // created only when the property is null and has a setter.
                    if (list == null && propInfo.CanWrite)
                    {
                        list = (IList)Activator.CreateInstance(propType);
                        propInfo.SetValue(objRes, list, null);
                    }
                    if (list != null)
                    {
                        foreach (object val in (Array)propValue)
                        {
                            list.Add(val);
                        }
                    }
                }
                else if (propInfo.CanWrite) 
                    propInfo.SetValue(objRes, propValue, null);
            }
            return objRes;
        } 
    }
    
}
