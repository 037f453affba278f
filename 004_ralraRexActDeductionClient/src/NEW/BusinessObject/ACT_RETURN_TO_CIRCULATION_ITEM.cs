using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActDeduction.Client.NEW.BusinessObject
{
    /// <summary>
    /// One line of an act of return to circulation: a quantity of one written-off lot. Kiz holds the
    /// codes returned; KizBase the codes the base act of deduction wrote off for this lot, which
    /// bound what may be returned.
    /// </summary>
    public class ACT_RETURN_TO_CIRCULATION_ITEM : IReserveDocItem, IKizEntity
    {
        private readonly List<KizItem> _kiz = new List<KizItem>();
        private readonly List<KizItem> _kizBase = new List<KizItem>();

        public ACT_RETURN_TO_CIRCULATION_ITEM()
        {
            ID_ACT_RETURN_TO_CIRCULATION_ITEM_GLOBAL = Guid.NewGuid();
        }

        [TableField]
        public Guid ID_ACT_RETURN_TO_CIRCULATION_ITEM_GLOBAL { get; set; }

        [TableField]
        public Guid ID_ACT_RETURN_TO_CIRCULATION_GLOBAL { get; set; }

        [TableField]
        public long ID_LOT { get; set; }

        [TableField]
        public Guid ID_LOT_GLOBAL { get; set; }

        [TableField]
        public string GOODS_NAME { get; set; }

        [TableField]
        public decimal QUANTITY { get; set; }

        /// <summary>
        /// What may still be returned from the lot: written off by the base act and not yet returned.
        /// </summary>
        [TableField]
        public decimal QUANTITY_REM { get; set; }

        [TableField]
        public decimal PRICE_SAL { get; set; }

        [TableField]
        public decimal VAT_SAL { get; set; }

        /// <summary>
        /// Supplier price and the VAT per unit in PRICE_SAL.
        /// </summary>
        [TableField]
        public decimal PRICE_SUP { get; set; }

        [TableField]
        public decimal PVAT_SAL { get; set; }

        [TableField]
        public string SCALING_RATIO_NAME { get; set; }

        [TableField]
        public bool IS_WEIGHT { get; set; }

        [TableField]
        public bool IS_KIZ { get; set; }

        [TableField]
        public int KIZ_NUMERATOR { get; set; }

        [TableField]
        public int KIZ_DENOMINATOR { get; set; }

        /// <summary>
        /// The live list of codes returned by this line; ToXml saves it.
        /// </summary>
        public IList<KizItem> Kiz
        {
            get { return _kiz; }
        }

        /// <summary>
        /// The codes of this lot in the base act of deduction (loaded with the line).
        /// </summary>
        public List<KizItem> KizBase
        {
            get { return _kizBase; }
        }

        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            get { return ID_ACT_RETURN_TO_CIRCULATION_ITEM_GLOBAL; }
            set { ID_ACT_RETURN_TO_CIRCULATION_ITEM_GLOBAL = value; }
        }

        decimal IReserveDocItem.ACCESSIBLE { get; set; }

        Guid? IReserveDocItem.ID_KIZ_GLOBAL
        {
            get { return null; }
        }

        Guid IReserveDocItem.IdReserveDoc
        {
            get { return ID_ACT_RETURN_TO_CIRCULATION_GLOBAL; }
        }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_ACT_RETURN_TO_CIRCULATION_ITEM_GLOBAL", ID_ACT_RETURN_TO_CIRCULATION_ITEM_GLOBAL);
            if (ID_LOT_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            Utils.AddNode(root, "QUANTITY", QUANTITY);
            Utils.AddNode(root, "IS_KIZ", IS_KIZ);
            foreach (var x in _kiz)
                x.ToXml(Utils.AddNode(root, "ITEM_KIZ_LIST"));
        }
    }
}
