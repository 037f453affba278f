/*
 * A lot row for terminal data: barcode, quantity, lot and goods identifiers, names, price, scaling
 * ratio, store and comment. Each property simply wraps a private field. TableField marks the
 * properties used as table columns, and XmlProperty is placed on QUANTITY and ID_LOT. ToXml writes
 * a separate, hand-picked set of values as child nodes.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.TCD
{
    public class TCD_LOT_DATA : ralraRex.MetaData.Core.MetaGe.ITableEditorItem
    {
        private string barcode;

        [TableField]
        public string BARCODE
        {
            get => barcode;
            set => barcode = value;
        }

        private int quantity;

        [TableField]
        [XmlProperty]
        public int QUANTITY
        {
            get => quantity;
            set => quantity = value;
        }

        private Guid idLotGlobal;

        [TableField]
        public Guid ID_LOT_GLOBAL
        {
            get => idLotGlobal;
            set => idLotGlobal = value;
        }

        private long idGoods;

        [TableField]
        public long ID_GOODS
        {
            get => idGoods;
            set => idGoods = value;
        }

        private string goodsName;

        [TableField]
        public string GOODS_NAME
        {
            get => goodsName;
            set => goodsName = value;
        }

        private string lotName;

        [TableField]
        public string LOT_NAME
        {
            get => lotName;
            set => lotName = value;
        }

        private long idLot;

        [XmlProperty]
        [TableField]
        public long ID_LOT
        {
            get => idLot;
            set => idLot = value;
        }

        private decimal price;

        [TableField]
        public decimal PRICE
        {
            get => price;
            set => price = value;
        }

        private long id_scaling_ratio;

        /// <summary>
        /// Has no TableField attribute, but ToXml still writes it.
        /// </summary>
        public long ID_SCALING_RATIO { get => id_scaling_ratio; set => id_scaling_ratio = value; }

        private long id_store;

        /// <summary>
        /// Has no TableField attribute, but ToXml still writes it.
        /// </summary>
        public long ID_STORE { get => id_store; set => id_store = value; }

        private string comment;

        /// <summary>
        /// Marked as a TableField, but ToXml does not write it.
        /// </summary>
        [TableField]
        public string COMMENT
        {
            get => comment;
            set => comment = value;
        }

        public void ToXml(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "BARCODE", BARCODE);
            // QUANTITY is an int and is widened to long before it is passed to AddNode.
            Utils.AddNode(root, "QUANTITY", (long)QUANTITY);
            Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            Utils.AddNode(root, "GOODS_NAME", GOODS_NAME);
            Utils.AddNode(root, "LOT_NAME", LOT_NAME);
            Utils.AddNode(root, "ID_LOT", ID_LOT);
            Utils.AddNode(root, "PRICE", PRICE);
            Utils.AddNode(root, "ID_SCALING_RATIO", ID_SCALING_RATIO);
            Utils.AddNode(root, "ID_STORE", ID_STORE);
        }
    }
}
