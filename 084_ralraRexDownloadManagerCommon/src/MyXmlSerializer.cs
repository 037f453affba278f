/*
 * Reads a list of T from XML whose root element is named "ArrayOf" plus T's type name, inside the
 * namespace given to the constructor. Each child element named after T becomes one new T. Each
 * writable property is filled from the child element with the same name. Values are parsed with
 * XmlConvert. A parsed default value (empty string, zero, DateTime.MinValue, Guid.Empty, false)
 * leaves the property as the constructor set it.
 */
namespace ralraRex.DownloadManager.Common
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Reflection;
  using System.Xml;

  internal class MyXmlSerializer<T> where T : new()
  {
    private readonly XmlDocument _doc;
    private readonly PropertyInfo[] _properties;
    private readonly XmlNamespaceManager _xmlns;

    public MyXmlSerializer(string defaultNamespace)
    {
      _properties = typeof(T).GetProperties();
      _doc = new XmlDocument();
      // A null resolver stops XmlDocument from fetching external DTDs or entities while loading.
      _doc.XmlResolver = null;
      _xmlns = new XmlNamespaceManager(_doc.NameTable);
      _xmlns.AddNamespace("a", defaultNamespace);
    }

    public List<T> DeserializeList(TextReader reader)
    {
      // The one document field is reused, so each call replaces what the previous call loaded.
      _doc.Load(reader);

      var list = new List<T>();

      string listItemName = typeof(T).Name;
      // For a T named Program, the root looked up is a:ArrayOfProgram and the items are a:Program.
      string listName = "ArrayOf" + listItemName;

      var listNode = _doc.SelectSingleNode("a:" + listName, _xmlns);
      // If the root element is absent, listNode is null and this line throws a
      // NullReferenceException.
      var items = listNode.SelectNodes("a:" + listItemName, _xmlns);
      foreach (XmlNode programSubjectClassNode in items)
      {
        list.Add(DeserializeItem(programSubjectClassNode));
      }

      return list;
    }

    private T DeserializeItem(XmlNode node)
    {
      var item = new T();
      foreach (var t in _properties)
      {
        var prop = t;
        if (!prop.CanWrite)
        {
          continue;
        }

        var namespe = "a:" + prop.Name;
        var propNode = node.SelectSingleNode(namespe, _xmlns);
        // A missing element leaves the property untouched, the same as a default value.
        if (propNode == null)
        {
          continue;
        }

        bool isSpecified;
        var value = GetValue(propNode.InnerText, prop.PropertyType, out isSpecified);
        if (isSpecified)
        {
          prop.SetValue(item, value, null);
        }
      }

      return item;
    }

    /// <summary>
    /// Only these exact types are handled. A nullable property such as int? falls through to the
    /// ArgumentException. Text that does not parse makes XmlConvert throw. For example, an int
    /// element containing 0 parses but gives specified false.
    /// </summary>
    private object GetValue(string stringValue, Type type, out bool specified)
    {
      if (type == typeof(string))
      {
        specified = !string.IsNullOrEmpty(stringValue);
        return stringValue;
      }

      if (type == typeof(DateTime))
      {
        var value = XmlConvert.ToDateTime(stringValue);
        specified = value != DateTime.MinValue;
        return value;
      }

      if (type == typeof(decimal))
      {
        var value = XmlConvert.ToDecimal(stringValue);
        specified = value != 0;
        return value;
      }

      if (type == typeof(Guid))
      {
        var value = XmlConvert.ToGuid(stringValue);
        specified = value != Guid.Empty;
        return value;
      }

      if (type == typeof(long))
      {
        var value = XmlConvert.ToInt64(stringValue);
        specified = value != 0;
        return value;
      }

      if (type == typeof(int))
      {
        var value = XmlConvert.ToInt32(stringValue);
        specified = value != 0;
        return value;
      }

      if (type == typeof(bool))
      {
        var value = XmlConvert.ToBoolean(stringValue);
        // A parsed false is never assigned, so only true values are written.
        specified = value;
        return value;
      }

      throw new ArgumentException("invalid type specified when deserializing value");
    }
  }
}
