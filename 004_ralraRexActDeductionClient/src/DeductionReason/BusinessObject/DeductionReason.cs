/*
 * Maps one deduction-reason row to an object through DataProperty column names, and keeps its
 * goods kinds as an XML string in the GOODS_KINDS column. The GoodsKinds list and GoodsKindsString
 * are two views of one private wrapper: reading the string serializes the wrapper, and assigning
 * it rebuilds the wrapper's list. Reasons and store types each hold a getter-only list of the
 * other side of their link, which callers must fill.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;

namespace ralraRex.ActDeduction.Client.DeductionReason.BusinessObject
{
    /// <summary>
    /// Причина списания
    /// </summary>
    public class DeductionReason : ITableEditorItem
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataProperty("ID_DEDUCTION_REASON")]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Наименование
        /// </summary>
        [DataProperty("NAME")]
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Вид товара
        /// </summary>
        public List<DataRowItem> GoodsKinds
        {
            get
            {
                // Returns the live list, so items added here show up in the next GoodsKindsString
                // read.
                return _goodsKinds.Items;
            }
        }
        /// <summary>
        /// Значение, заносимое в БД
        /// </summary>
        [DataProperty("GOODS_KINDS")]
        public String GoodsKindsString
        {
            get
            {
                // Serializes on every read, so the stored value always matches the current
                // GoodsKinds contents.
                return ObjectXmlSerializer.ToXml(_goodsKinds).InnerXml;
            }
            set
            {
                // Clearing first makes assignment replace the items rather than append to them; if
                // the value fails to load or deserialize, the empty catch leaves the list empty.
                _goodsKinds.Items.Clear();
                XmlDocument document = new XmlDocument();
                try
                {
                    document.LoadXml(value);
                    _goodsKinds.Items.AddRange(((GoodsKindCollection)ObjectXmlSerializer.FromXml(document, typeof(GoodsKindCollection))).Items);
                }
                catch{}
            }
        }

        /// <summary>
        /// Has no DataProperty, so it is not mapped to a column.
        /// </summary>
        public List<DeductionReasonStoreType> BindedStoreTypes
        {
            get { return _bindedStoreTypes; }
        }

        [DataProperty("MODE")]
        public string Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Nullable, so a reason can carry no code.
        /// </summary>
        [DataProperty("CODE")]
        public int? Code
        {
            get { return _code; }
            set { _code = value; }
        }

        [DataProperty("DATE_DELETED")]
        public DateTime DateDeleted
        {
            get { return _dateDeleted; }
            set { _dateDeleted = value; }
        }

        private int _id;
        private String _name;
        private string _mode;
        private DateTime _dateDeleted;
        private int? _code;
        
        /// <summary>
        /// Readonly, so the GoodsKinds list instance never changes; the setter refills it instead.
        /// </summary>
        private readonly GoodsKindCollection _goodsKinds = new GoodsKindCollection();
        private readonly List<DeductionReasonStoreType> _bindedStoreTypes = new List<DeductionReasonStoreType>();
        /// <summary>
        /// Gives the XML serializer a root object whose items are written as GOODS_KIND elements.
        /// </summary>
        private class GoodsKindCollection
        {
            [XmlProperty("GOODS_KIND")]
            public List<DataRowItem> Items
            {
                get
                {
                    return _items;
                }
            }

            private readonly  List<DataRowItem> _items = new List<DataRowItem>(); 
        }
    }

    public class DeductionReasonStoreType
    {
        [DataProperty("ID_STORE_TYPE_GLOBAL")]
        public Guid IdStoretypeGlobal
        {
            get { return _idStoretypeGlobal; }
            set { _idStoretypeGlobal = value; }
        }

        [DataProperty("NAME")]
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public List<DeductionReason> BindedReasons
        {
            get { return _bindedReasons; }
        }
        /// <summary>
        /// Holds the reasons linked to this store type.
        /// </summary>
        private List<DeductionReason> _bindedReasons = new List<DeductionReason>();
        private Guid _idStoretypeGlobal;
        private String _name;
    }
}
