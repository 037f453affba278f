/*
 * Binds an integer index and raw data, plus an optional comment, to a set of result field names.
 * It can write itself to XML, read itself back and make a copy. The XML holds INDEX, DATA, COMMENT
 * and a FIELD_NAME_LIST node with one RESULT_NODE per name. Clone copies the name list, so the
 * copy's names change independently.
 */
using System;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.XmlLoader
{
    /// <summary>
    /// Содержит информацию о привязке индекса продукта и результирующего поля.
    /// </summary>
    public class MapItem : ICloneable
    {
        private FieldNameList _fieldNameList = new FieldNameList();
        public MapItem()
        { }

        public MapItem(int index, string comment, string data)
        {
            this.Index = index;
            this.Comment = comment;
            this.Data = data;
        }

        public string Comment
        {
            get;
            set;
        }

        public int Index
        {
            get;
            set;
        }

        public string Data
        {
            get;
            set;
        }

        /// <summary>
        /// Возвращает колекцию имён результирующих полей.
        /// </summary>
        public FieldNameList FieldNameList
        {
            get { return _fieldNameList; }
            set { _fieldNameList = value; }
        }

        /// <summary>
        /// A negative Index shows only the comment. Otherwise the output is '[index] = data',
        /// prefixed by the comment when there is one; Index 3 with Data X and no comment gives '[3]
        /// = X'.
        /// </summary>
        public override string ToString()
        {
            if (Index < 0)
                return string.Format("{0}", Comment);
            if (string.IsNullOrEmpty(Comment))
                return string.Format("[{0}] = {1}", Index, Data);

            return string.Format("{0} [{1}] = {2}", Comment, Index, Data);
        }

    public void Serialize(XmlNode root)
    {
        Utils.AddNode(root, "INDEX", Index);
        Utils.AddNode(root, "DATA", Data);
        Utils.AddNode(root, "COMMENT", Comment); 
        // The list node is added empty and then looked up by name, so the names go into the first
        // FIELD_NAME_LIST child of root. Null names are skipped.
        Utils.AddNode(root, "FIELD_NAME_LIST");
        XmlNode parentNode = root.SelectSingleNode("FIELD_NAME_LIST");
        foreach (var item in _fieldNameList)
        {
            if (item != null)
                Utils.AddNode(parentNode, "RESULT_NODE", item);
        }
    }

    /// <summary>
    /// Names are appended to the current list, with duplicates dropped by FieldNameList.Add, and
    /// each child's text is taken whatever its element name. If reading the list throws, a single
    /// RESULT_NODE directly under root is read instead.
    /// </summary>
    public void Deserialize(XmlNode root)
    {
        Index = Utils.GetInt(root, "INDEX");
        Data = Utils.GetString(root, "DATA");
        Comment = Utils.GetString(root, "COMMENT");
        try
        {
            XmlNode parentNode = root.SelectSingleNode("FIELD_NAME_LIST");
            if (parentNode != null && parentNode.HasChildNodes)
            {
                XmlNodeList xnNameList = parentNode.ChildNodes;
                foreach (XmlNode xnField in xnNameList)
                {
                    _fieldNameList.Add(xnField.InnerText);
                }
            }
        }
        catch (Exception)
        {
            string name = Utils.GetString(root, "RESULT_NODE");
            _fieldNameList.Add(name);
        }
    }

public object Clone()
{
    // The name list goes through FieldNameList.Clone, so adding or removing names on the copy
    // leaves the source list unchanged.
    MapItem cloneMapItem =
        new MapItem
            {
                Index = Index,
                Comment = Comment,
                Data = Data,
                _fieldNameList = (FieldNameList) FieldNameList.Clone() 
            };
    return cloneMapItem;
}
    }
}
