/*
 * Describes one item of a promotional price list. It is keyed by its own numeric id and linked to
 * its list by IdSyteTor. Columns map through DataProperty, and ToXml writes the editable values
 * for saving. The goods name and the deletion date are only read.
 */
using System;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.SyteTor.BusinessObject
{
    /// <summary>
    /// Позиция акционного прайс-листа (таблица SYTETOR_ITEM): товар (Code - код товара), цена и
    /// пределы наценки.
    /// </summary>
    public class SyteTorItem : IBusinessObject
    {
        #region IBusinessObject Members

        /// <summary>
        /// RowGuid is always empty, so the numeric id is the only row identity.
        /// </summary>
        public long RowId { get { return IdSyteTorItem; } }
        public Guid RowGuid { get { return Guid.Empty; } }
        public string RowText { get { return Goods; } }

        #endregion

        [DataProperty("ID_SYTETOR_ITEM")]
        public long IdSyteTorItem { get; set; }

        [DataProperty("ID_SYTETOR")]
        public long IdSyteTor { get; set; }

        /// <summary>
        /// Loaded from the CODE column, but written back under ID_GOODS in ToXml.
        /// </summary>
        [DataProperty("CODE")]
        public long Code { get; set; }

        [DataProperty("GOODS")]
        public string Goods { get; set; }

        [DataProperty("MIN_ADPRICE")]
        public decimal MinAdprice { get; set; }

        [DataProperty("MAX_ADPRICE")]
        public decimal MaxAdprice { get; set; }

        [DataProperty("PRICE")]
        public decimal Price { get; set; }

        [DataProperty("DATE_MODIFIED")]
        public DateTime DateModified { get; set; }

        [DataProperty("DATE_DELETED")]
        public DateTime DateDeleted { get; set; }

        /// <summary>
        /// Поля позиции для USP_SYTETOR_ITEM_SAVE.
        /// </summary>
        public void ToXml(XmlNode node)
        {
            // Every field is always written, including zero prices and markup limits.
            Utils.AddNode(node, "ID_SYTETOR_ITEM", IdSyteTorItem);
            Utils.AddNode(node, "ID_SYTETOR", IdSyteTor);
            Utils.AddNode(node, "ID_GOODS", Code);
            Utils.AddNode(node, "MIN_ADPRICE", MinAdprice);
            Utils.AddNode(node, "MAX_ADPRICE", MaxAdprice);
            Utils.AddNode(node, "PRICE", Price);
            Utils.AddNode(node, "DATE_MODIFIED", DateModified);
        }
    }
}
