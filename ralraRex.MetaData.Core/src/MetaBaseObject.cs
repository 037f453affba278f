/*
 * Base for metadata objects: keeps Id, Mnemocode and Name and writes them as child elements of a
 * given XML node. Subclasses override Serialize and Deserialize, call the base first, and use
 * SerializeList and DeserializeList for nested lists. Those list methods record each item's
 * runtime type, so subclasses come back as themselves. Clone relies on the same write-and-read
 * pair, so a field a class does not serialize is not copied.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Объект метаданных: идентификатор, код и название. Умеет записывать себя в узел XML и
    /// читать обратно.
    /// </summary>
    [Serializable]
    public class MetaBaseObject : ICloneable
    {
        private string id;
        private string mnemocode;
        private string name;

        [Category("Общие"), Description("Идентификатор")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        [Category("Общие"), Description("Код, по которому объект находят в программе")]
        public string Mnemocode
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        [Category("Общие"), Description("Название")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual void Serialize(XmlNode node)
        {
            Utils.AddNode(node, "Id", id);
            Utils.AddNode(node, "Mnemocode", mnemocode);
            Utils.AddNode(node, "Name", name);
        }

        public virtual void Deserialize(XmlNode node)
        {
            id = Utils.GetString(node, "Id");
            mnemocode = Utils.GetString(node, "Mnemocode");
            name = Utils.GetString(node, "Name");
        }

        /// <summary>
        /// Полная копия через запись в XML и чтение.
        /// </summary>
        public virtual object Clone()
        {
            XmlDocument doc = new XmlDocument();
            // A throwaway document with a single XML root holds the serialized state only for the
            // copy.
            XmlNode node = Utils.AddNode(doc, "XML");
            Serialize(node);
            // The copy has this object's runtime type, so subclass overrides carry their own
            // fields. The type needs a public parameterless constructor, or Activator throws.
            MetaBaseObject copy = (MetaBaseObject)Activator.CreateInstance(GetType());
            copy.Deserialize(node);
            return copy;
        }

        public override string ToString()
        {
            // Falls back to Mnemocode when Name is null or empty.
            return string.IsNullOrEmpty(name) ? mnemocode : name;
        }

        /// <summary>
        /// Записывает список объектов метаданных элементами itemName внутри элемента listName.
        /// </summary>
        protected static void SerializeList(XmlNode node, string listName, string itemName, System.Collections.IEnumerable items)
        {
            // The list element is written even for a null or empty list, so DeserializeList later
            // finds no items and ends with an empty list.
            XmlNode list = Utils.AddNode(node, listName);
            if (items == null)
                return;
            foreach (MetaBaseObject item in items)
            {
                XmlNode itemNode = Utils.AddNode(list, itemName);
                ((XmlElement)itemNode).SetAttribute("type", item.GetType().FullName);
                item.Serialize(itemNode);
            }
        }

        /// <summary>
        /// Читает список, записанный SerializeList; тип элемента берётся из атрибута type, а без
        /// него - defaultType.
        /// </summary>
        protected static void DeserializeList(XmlNode node, string listName, string itemName, System.Collections.IList items, Type defaultType)
        {
            // Cleared first, so reading into an object that already holds items replaces them
            // instead of appending.
            items.Clear();
            XmlNodeList nodes = node.SelectNodes(listName + "/" + itemName);
            if (nodes == null)
                return;
            foreach (XmlNode itemNode in nodes)
            {
                Type type = defaultType;
                XmlAttribute typeAttr = itemNode.Attributes["type"];
                if (typeAttr != null)
                {
                    Type named = FindType(typeAttr.Value);
                    // A named type is used only when it is found and can stand in for defaultType;
                    // otherwise the item uses defaultType. For example, in a MetaButton list an
                    // item naming a class derived from MetaButton is created as that class. An
                    // unknown name or an unrelated type gives a plain MetaButton.
                    if (named != null && defaultType.IsAssignableFrom(named))
                        type = named;
                }
                MetaBaseObject item = (MetaBaseObject)Activator.CreateInstance(type);
                item.Deserialize(itemNode);
                items.Add(item);
            }
        }

        /// <summary>
        /// Тип по полному имени среди загруженных сборок: виды метаобъектов объявлены и вне этой
        /// сборки (ralraRex.MetaData.Client, ralraRex.MetaData.MetaGe); null - если не найден.
        /// </summary>
        protected static Type FindType(string fullName)
        {
            // Walks the assemblies loaded into the current domain and returns the first match, so
            // a type in an assembly not yet loaded is not found.
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(fullName);
                if (type != null)
                    return type;
            }
            return null;
        }
    }
}
