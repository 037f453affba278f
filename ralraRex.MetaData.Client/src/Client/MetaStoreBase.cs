/*
 * Keeps an in-memory cache of metadata objects over a backing store. Subclasses supply ReadAll,
 * Write and Remove, and Items reads the whole store lazily on first access. Readers get clones, so
 * callers cannot change the cached objects. Save and Delete change the store first and then patch
 * the cache to match, without rereading. Reset drops the cache so the next access calls ReadAll
 * again. Ids and codes are compared ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Хранилище метаданных (плагины, интерфейсы, наборы кнопок, таблицы редактирования): объекты
    /// читаются все сразу и отдаются копиями, запись идёт сразу в хранилище.
    /// </summary>
    public abstract class MetaStoreBase : IMetaStore
    {
        /// <summary>
        /// Null means not read yet, and Reset sets it back to null.
        /// </summary>
        private List<MetaTypedObject> items;

        /// <summary>Все объекты хранилища в том виде, в каком они записаны.</summary>
        protected abstract List<MetaTypedObject> ReadAll();

        /// <summary>Записывает объект (новый или изменённый).</summary>
        protected abstract void Write(MetaTypedObject metaObject);

        /// <summary>Удаляет объект по идентификатору.</summary>
        protected abstract void Remove(string id);

        private List<MetaTypedObject> Items
        {
            get
            {
                // ReadAll runs once, and later calls return this same list, which Save and Delete
                // keep updated.
                if (items == null)
                    items = ReadAll();
                return items;
            }
        }

        /// <summary>Перечитать хранилище при следующем обращении.</summary>
        public void Reset()
        {
            items = null;
        }

        /// <summary>Копии всех объектов хранилища.</summary>
        public List<MetaTypedObject> MetaObjects()
        {
            List<MetaTypedObject> list = new List<MetaTypedObject>();
            foreach (MetaTypedObject item in Items)
                list.Add((MetaTypedObject)item.Clone());
            return list;
        }

        /// <summary>Объект типа type с идентификатором id; null, если такого нет.</summary>
        public object Load(string id, Type type)
        {
            // A null or empty id returns null at once, without reading the store.
            if (string.IsNullOrEmpty(id))
                return null;
            // A null type accepts objects of any type (see Find).
            return Find(item => string.Equals(item.Id, id, StringComparison.OrdinalIgnoreCase), type);
        }

        /// <summary>Объект типа type с кодом mnemocode; null, если такого нет.</summary>
        public object LoadByCode(string mnemocode, Type type)
        {
            if (string.IsNullOrEmpty(mnemocode))
                return null;
            return Find(item => string.Equals(item.Mnemocode, mnemocode, StringComparison.OrdinalIgnoreCase), type);
        }

        public List<MetaTypedObject> LoadList(EMetaType metaType)
        {
            List<MetaTypedObject> list = new List<MetaTypedObject>();
            foreach (MetaTypedObject item in Items)
            {
                if (item.Type == metaType)
                    list.Add((MetaTypedObject)item.Clone());
            }
            return list;
        }

        public void Save(MetaTypedObject metaObject)
        {
            if (metaObject == null)
                throw new ArgumentNullException("metaObject");
            // An object without an id gets a new Guid string here, so the caller's own object
            // carries the assigned id after the call.
            if (string.IsNullOrEmpty(metaObject.Id))
                metaObject.Id = Guid.NewGuid().ToString();
            Write(metaObject);
            // Items is read after Write, so if the cache was empty, ReadAll may already contain
            // the object; FindIndex then replaces it instead of adding a duplicate.
            List<MetaTypedObject> list = Items;
            int index = list.FindIndex(item => string.Equals(item.Id, metaObject.Id, StringComparison.OrdinalIgnoreCase));
            // A clone is cached, so later changes to metaObject by the caller do not reach the
            // cache.
            MetaTypedObject copy = (MetaTypedObject)metaObject.Clone();
            if (index >= 0)
                list[index] = copy;
            else
                list.Add(copy);
        }

        public void Delete(string id)
        {
            // The store is changed first, so if Remove throws, the cache keeps the object.
            Remove(id);
            // Every cached entry whose id matches, ignoring case, is removed.
            Items.RemoveAll(item => string.Equals(item.Id, id, StringComparison.OrdinalIgnoreCase));
        }

        private object Find(Predicate<MetaTypedObject> match, Type type)
        {
            foreach (MetaTypedObject item in Items)
            {
                // The first match in list order wins; IsInstanceOfType also accepts subclasses of
                // type.
                if (match(item) && (type == null || type.IsInstanceOfType(item)))
                    return item.Clone();
            }
            return null;
        }

        /// <summary>
        /// Объект метаданных из узла XML: тип объекта - в атрибуте type (полное имя класса).
        /// </summary>
        protected static MetaTypedObject FromXml(XmlNode node)
        {
            // A missing attribute, an unknown name or a type not derived from MetaTypedObject
            // falls back to MetaTypedObject itself.
            XmlAttribute typeAttribute = node.Attributes == null ? null : node.Attributes["type"];
            Type type = typeAttribute == null ? null : FindType(typeAttribute.Value);
            if (type == null || !typeof(MetaTypedObject).IsAssignableFrom(type))
                type = typeof(MetaTypedObject);
            MetaTypedObject item = (MetaTypedObject)Activator.CreateInstance(type);
            item.Deserialize(node);
            return item;
        }

        /// <summary>
        /// Записывает объект в узел node с атрибутом type.
        /// </summary>
        protected static void ToXml(XmlNode node, MetaTypedObject metaObject)
        {
            ((XmlElement)node).SetAttribute("type", metaObject.GetType().FullName);
            // The type attribute holds the full class name, which FromXml resolves through
            // FindType when reading the node back.
            metaObject.Serialize(node);
        }

        private static Type FindType(string typeName)
        {
            // Searches the assembly of MetaTypedObject first, then each loaded assembly; the first
            // hit wins, and null means no match.
            Type type = typeof(MetaTypedObject).Assembly.GetType(typeName);
            if (type != null)
                return type;
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                    return type;
            }
            return null;
        }
    }
}
