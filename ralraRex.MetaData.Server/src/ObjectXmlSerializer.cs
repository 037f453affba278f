using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Writes objects to XML and builds them back by reflection, led by the XmlProperty
	/// attributes: the document's root is XML, each marked property is a child element, and a list
	/// gives one element per item directly under its parent. Values are written as the server's
	/// procedures read them: numbers and dates in the invariant form, booleans as 1 and 0, enums by
	/// name.
	/// </summary>
	public static class ObjectXmlSerializer
	{
		public const string RootName = "XML";

		#region ToXml

		/// <summary>
		/// The object's marked properties under the root XML.
		/// </summary>
		public static XmlDocument ToXml(this object obj)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.AddNode(RootName);
			WriteProperties(root, obj);
			return doc;
		}

		/// <summary>
		/// One element named elementName per item under the root XML.
		/// </summary>
		public static XmlDocument ToXml(this IEnumerable items, string elementName)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.AddNode(RootName);
			WriteItems(root, items, elementName);
			return doc;
		}

		/// <summary>
		/// The value as the element elementName under the root XML (a list as one element per
		/// item).
		/// </summary>
		public static XmlDocument ToXml(object value, string elementName)
		{
			XmlDocument doc = new XmlDocument();
			ToXml(doc.AddNode(RootName), value, elementName, true);
			return doc;
		}

		/// <summary>
		/// Adds the value under parent as the element name, a list as one element name per item.
		/// </summary>
		public static void ToXml(XmlNode parent, object value, string name, bool emptyValueIsNull)
		{
			if (value is IEnumerable && !(value is string))
				WriteItems(parent, (IEnumerable)value, name);
			else
				WriteValue(parent, name, value, emptyValueIsNull);
		}

		private static void WriteItems(XmlNode parent, IEnumerable items, string elementName)
		{
			if (items == null)
				return;
			foreach (object item in items)
			{
				WriteValue(parent, elementName, item, true);
			}
		}

		private static void WriteProperties(XmlNode node, object obj)
		{
			if (obj == null)
				return;
			foreach (PropertyInfo property in obj.GetType().GetProperties())
			{
				XmlPropertyAttribute attr = (XmlPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(XmlPropertyAttribute));
				if (attr == null || !property.CanRead || property.GetIndexParameters().Length > 0)
					continue;
				string name = string.IsNullOrEmpty(attr.Name) ? property.Name : attr.Name;
				object value = property.GetValue(obj, null);
				if (value is IEnumerable && !(value is string))
					WriteItems(node, (IEnumerable)value, name);
				else
					WriteValue(node, name, value, attr.EmptyValueIsNull);
			}
		}

		/// <summary>
		/// A null value (and an empty string when emptyValueIsNull) writes no element.
		/// </summary>
		private static void WriteValue(XmlNode parent, string name, object value, bool emptyValueIsNull)
		{
			if (value == null || value == DBNull.Value)
				return;
			string text = value as string;
			if (text != null)
			{
				if (text.Length > 0 || !emptyValueIsNull)
					parent.AddNode(name, text);
				return;
			}
			if (value is bool)
				parent.AddNode(name, (bool)value);
			else if (value is DateTime)
				parent.AddNode(name, (DateTime)value);
			else if (value is Guid)
				parent.AddNode(name, (Guid)value);
			else if (value is Enum)
				parent.AddNode(name, value.ToString());
			else if (value is IConvertible)
				parent.AddNode(name, Convert.ToString(value, CultureInfo.InvariantCulture));
			else
				WriteProperties(parent.AddNode(name), value);
		}

		#endregion

		#region FromXml

		/// <summary>
		/// The object of objectType built from the root XML of the document; null when the
		/// document has no such root.
		/// </summary>
		public static object FromXml(this XmlDocument doc, Type objectType)
		{
			XmlNode root = doc.SelectSingleNode(RootName);
			return FromXml(root, objectType, null);
		}

		/// <summary>
		/// For an array or a list type the result is an array of the elements named elementName
		/// directly under root; otherwise root itself is the value or the object.
		/// </summary>
		public static object FromXml(XmlNode root, Type objectType, string elementName)
		{
			return FromXml(root, objectType, elementName, true);
		}

		private static object FromXml(XmlNode root, Type objectType, string elementName, bool emptyValueIsNull)
		{
			if (root == null)
				return null;
			Type underlyingType = Nullable.GetUnderlyingType(objectType);
			if (underlyingType != null)
				objectType = underlyingType;
			string text = root.InnerText;
			if (objectType == typeof(string))
				return text.Length == 0 && emptyValueIsNull ? null : text;
			if (objectType == typeof(bool))
				return text.GetBool();
			if (objectType == typeof(DateTime))
				return text.GetDate();
			if (objectType == typeof(decimal))
				return text.GetDecimal();
			if (objectType == typeof(Guid))
				return text.GetGuid();
			if (objectType == typeof(long))
				return text.GetLong();
			if (objectType == typeof(int))
				return text.GetInt();
			if (objectType == typeof(short))
				return text.GetShort();
			if (objectType == typeof(double))
				return double.Parse(text, CultureInfo.InvariantCulture);
			if (objectType.IsEnum)
			{
				// An unknown name gives null rather than an exception.
				try
				{
					return Enum.Parse(objectType, text);
				}
				catch (ArgumentException)
				{
					return null;
				}
			}
			Type elementType = GetElementType(objectType);
			if (elementType != null)
				return ArrayFromXml(root, elementType, elementName);

			object result = Activator.CreateInstance(objectType);
			foreach (PropertyInfo property in objectType.GetProperties())
			{
				XmlPropertyAttribute attr = (XmlPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(XmlPropertyAttribute));
				if (attr == null)
					continue;
				Type propertyType = property.PropertyType;
				Type propertyElementType = GetElementType(propertyType);
				// A list without a setter is filled in place.
				if (!property.CanWrite && (propertyElementType == null || propertyType.IsArray))
					continue;
				string name = string.IsNullOrEmpty(attr.Name) ? property.Name : attr.Name;
				object value;
				if (propertyElementType != null)
				{
					value = ArrayFromXml(root, propertyElementType, name);
				}
				else
				{
					XmlNode child = root.SelectSingleNode(name);
					// An absent element leaves the property at its default.
					if (child == null)
						continue;
					value = FromXml(child, propertyType, null, attr.EmptyValueIsNull);
				}
				SetValue(result, property, value);
			}
			return result;
		}

		private static void SetValue(object obj, PropertyInfo property, object value)
		{
			Type propertyType = property.PropertyType;
			if (value is Array && !propertyType.IsArray)
			{
				IList list = property.CanRead ? (IList)property.GetValue(obj, null) : null;
				if (list == null)
				{
					if (!property.CanWrite)
						return;
					list = (IList)Activator.CreateInstance(propertyType);
					property.SetValue(obj, list, null);
				}
				foreach (object item in (Array)value)
					list.Add(item);
				return;
			}
			if (value == null && propertyType.IsValueType && Nullable.GetUnderlyingType(propertyType) == null)
				return;
			property.SetValue(obj, value, null);
		}

		/// <summary>
		/// The item type of an array or of a generic list of one type argument; null for others.
		/// </summary>
		private static Type GetElementType(Type type)
		{
			if (type.IsArray)
				return type.GetElementType();
			if (type.IsGenericType && typeof(IList).IsAssignableFrom(type) && type.GetGenericArguments().Length == 1)
				return type.GetGenericArguments()[0];
			return null;
		}

		private static Array ArrayFromXml(XmlNode root, Type elementType, string elementName)
		{
			XmlNodeList nodes = root.SelectNodes(elementName);
			Array result = Array.CreateInstance(elementType, nodes.Count);
			for (int i = 0; i < nodes.Count; i++)
			{
				result.SetValue(FromXml(nodes[i], elementType, null, true), i);
			}
			return result;
		}

		#endregion
	}
}
