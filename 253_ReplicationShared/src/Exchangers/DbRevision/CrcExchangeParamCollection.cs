/*
 * Keeps a typed list of exchange parameter items together with the session type and an optional
 * document date range. The non-generic ICrcExchangeParamCollection members (NewItem, AddItem,
 * IndexOf, ToXml) let callers such as CrcExchangeSession create, add and serialise items without
 * knowing T. ToXml writes an XML root holding TYPE, optional DATE_FROM and DATE_TO, and a PARAMS
 * node with one PARAM_ITEM per item, which is the layout CrcExchangeSession reads back. The
 * collection interfaces delegate to the private list.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using ralraRex.MetaData.Core;


namespace ReplicationShared.Exchangers.DbRevision
{
    public class CrcExchangeParamCollection<T> : ICollection<T>, ICrcExchangeParamCollection, ICollection
        where T : ICrcExchangeParamItem, new()
    {
        private CrcExchangeSessionType typeName;
        private DateTime docDateFrom;
        private DateTime docDateTo;

        public CrcExchangeSessionType TypeName
        {
            get { return typeName; }
        }

        public DateTime DocDateFrom
        {
            get { return docDateFrom; }
        }

        public DateTime DocDateTo
        {
            get { return docDateTo; }
        }

        /// <summary>
        /// The new() constraint on T lets the collection create an item of the right concrete type
        /// for a caller that only sees the interface.
        /// </summary>
        public ICrcExchangeParamItem NewItem()
        {
            return new T();
        }

        public void AddItem(ICrcExchangeParamItem item)
        {
            // Items of another type are ignored without error: adding a DocListRequestParam to a
            // collection of ChecksumListRequestParam changes nothing. A null item fails the type
            // test as well.
            if (item != null && item is T)
                Add((T)item);
        }

        public int IndexOf(ICrcExchangeParamItem item)
        {
            // Returns -1 for null or for an item of another type; otherwise the list's IndexOf
            // finds it by Equals.
            if (item != null && item is T)
                return this.docs.IndexOf((T)item);
            else
                return -1;
        }

        public CrcExchangeParamCollection(CrcExchangeSessionType typeName, DateTime ADocDateFrom, DateTime ADocDateTo)
        {
            this.typeName = typeName;
            this.docDateFrom = ADocDateFrom;
            this.docDateTo = ADocDateTo;
        }

        public XmlDocument ToXml()
        {
            // формируем xml
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AddNode("XML");
            // TYPE holds the description's NodeName rather than the enum's ToString;
            // CrcExchangeSession turns it back into a type with the same description class.
            root.AddNode("TYPE", new CrcExchangeSessionTypeDescription(typeName).NodeName);
            // DateTime.MinValue means no bound, so that date is left out of the XML completely.
            if (this.DocDateFrom > DateTime.MinValue)
                root.AddNode("DATE_FROM", this.DocDateFrom);
            if (this.DocDateTo > DateTime.MinValue)
                root.AddNode("DATE_TO", this.DocDateTo);
            XmlNode params_node = root.AddNode("PARAMS");
            // Items are written in list order, each into its own PARAM_ITEM node.
            foreach (T item in docs)
            {
                ICrcExchangeParamItem param_item = item;
                XmlNode param_item_node = params_node.AddNode("PARAM_ITEM");
                param_item.ToXml(param_item_node);
            }
            return doc;
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the list exists for every
        /// member, even though it is declared below them.
        /// </summary>
        private List<T> docs = new List<T>();

        #region ICollection<T> Members

        public void Add(T item)
        {
            this.docs.Add(item);
        }

        public void Clear()
        {
            this.docs.Clear();
        }

        public bool Contains(T item)
        {
            return this.docs.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.docs.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.docs.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            return this.docs.Remove(item);
        }

        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// This generic enumerator is an explicit implementation, so a foreach over a variable of
        /// the class type binds to the public non-generic GetEnumerator and gets items as object.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return this.docs.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return this.docs.GetEnumerator();
        }

        #endregion

        #region ICollection Members

        /// <summary>
        /// Goes through the list's ICollection implementation, which throws if the array's element
        /// type cannot hold T.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            ((ICollection)this.docs).CopyTo(array, index);
        }

        object ICollection.SyncRoot
        {
            get { return ((ICollection)this.docs).SyncRoot; }
        }

        bool ICollection.IsSynchronized
        {
            get { return ((ICollection)this.docs).IsSynchronized; }
        }

        #endregion
    }
}
