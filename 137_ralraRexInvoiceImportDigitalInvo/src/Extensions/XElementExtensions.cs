/*
 * Reads attributes and child elements of an XElement, turning a missing required node or an
 * unparsable number into an InvalidOperationException whose message carries the node's path from
 * GetPathInDocument. GetAttributeValue is the base that the decimal and int readers call, so the
 * required flag is applied in one place. Those readers return null both for a missing optional
 * attribute and for an attribute whose value is empty.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Attribute and child readers for XElement used by the XML invoice readers: a required value
    /// that is missing throws InvalidOperationException naming the node's path; an optional one
    /// gives null.
    /// </summary>
    public static class XElementExtensions
    {
        public static string GetAttributeValue(this XElement element, string name, bool required = true)
        {
            XAttribute attribute = element.Attribute(name);
            // Only a missing attribute counts as absent. An attribute that is present but empty
            // returns an empty string, even when required is true.
            if (attribute == null)
            {
                if (required)
                {
                    throw new InvalidOperationException(string.Format(
                        "Не найден атрибут '{0}' узла {1}", name, element.GetPathInDocument()));
                }
                return null;
            }
            return attribute.Value;
        }

        /// <summary>
        /// The value is read with '.' or ',' as the decimal separator.
        /// </summary>
        public static decimal? GetAttributeAsDecimal(this XElement element, string name, bool required = true)
        {
            string value = element.GetAttributeValue(name, required);
            // An empty value gives null even when required is true, because GetAttributeValue
            // throws only for a missing attribute.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            decimal result;
            // Commas become dots before invariant parsing, so "12,5" and "12.5" both give 12.5. A
            // value with both separators, such as "1,234.50", becomes "1.234.50" and throws.
            // Whitespace-only text trims to empty and throws here instead of returning null.
            if (!decimal.TryParse(value.Trim().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidOperationException(string.Format(
                    "Не удалось преобразовать значение '{0}' атрибута '{1}' узла {2} в тип decimal", value, name, element.GetPathInDocument()));
            }
            return result;
        }

        public static int? GetAttributeAsInt(this XElement element, string name, bool required = true)
        {
            string value = element.GetAttributeValue(name, required);
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            int result;
            // Surrounding spaces are trimmed. NumberStyles.Integer allows a leading sign but no
            // decimal point, so "7.0" throws.
            if (!int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidOperationException(string.Format(
                    "Не удалось преобразовать значение '{0}' атрибута '{1}' узла {2} в тип int", value, name, element.GetPathInDocument()));
            }
            return result;
        }

        public static XElement GetChild(this XElement element, string name, bool required = true)
        {
            XElement child = element.Element(name);
            // A missing optional child comes back as null, and callers must check for it.
            if (child == null && required)
            {
                throw new InvalidOperationException(string.Format(
                    "Не найден узел '{0}' в узле {1}", name, element.GetPathInDocument()));
            }
            return child;
        }

        /// <summary>
        /// Path from the root, with the position among same-named siblings where there are several:
        /// "/Документ[2]/ТоварнаяПозиция[1]".
        /// </summary>
        public static string GetPathInDocument(this XElement element)
        {
            string path = string.Empty;
            // Walks up from the element to the root, prepending each step, so the finished string
            // reads root-first. The root never gets an index because it has no parent element.
            for (XElement e = element; e != null; e = e.Parent)
            {
                string step = e.Name.LocalName;
                if (e.Parent != null)
                {
                    // Siblings are counted by the same name only. Under root Root with three Item
                    // children, the second gives "/Root/Item[2]", while a lone child gets no
                    // brackets.
                    var sameNamed = e.Parent.Elements(e.Name).ToList();
                    if (sameNamed.Count > 1)
                    {
                        step += "[" + (sameNamed.IndexOf(e) + 1) + "]";
                    }
                }
                path = "/" + step + path;
            }
            return path;
        }
    }
}
