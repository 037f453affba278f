/*
 * Holds one price list type and writes it as XML child nodes under a given root, with one node per
 * field and one ID_CONTRACTOR node per contractor.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.PriceList.PriceListType.BusinessObjects
{
    /// <summary>
    /// Тип прайс-листа (первая таблица USP_PRICE_LIST_TYPE_LOAD; склад и поставщики — из второй и
    /// третьей).
    /// </summary>
    public class PRICE_LIST_TYPE
    {
        /// <summary>
        /// The reference is read-only, so callers add contractors to ContractorList in place rather
        /// than replacing the list.
        /// </summary>
        readonly List<DataRowItem> _contractorList = new List<DataRowItem>();

        public Guid ID_PRICE_LIST_TYPE { get; set; }
        public string NAME { get; set; }
        /// <summary>Динамический тип: цены партий по нему не хранятся (не запрашиваются).</summary>
        public bool IS_DYNAMIC { get; set; }
        public long ID_STORE { get; set; }

        public List<DataRowItem> ContractorList
        {
            get { return _contractorList; }
        }

        public void ToXml(XmlNode root)
        {
            // Unset identifiers are left out: an empty Guid or a zero store id writes no node,
            // while NAME and IS_DYNAMIC are always written.
            if (ID_PRICE_LIST_TYPE != Guid.Empty)
                Utils.AddNode(root, "ID_PRICE_LIST_TYPE", ID_PRICE_LIST_TYPE);
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "IS_DYNAMIC", IS_DYNAMIC);
            if (ID_STORE != 0)
                Utils.AddNode(root, "ID_STORE", ID_STORE);
            foreach (DataRowItem contractor in _contractorList)
                Utils.AddNode(root, "ID_CONTRACTOR", contractor.Id);
        }
    }
}
