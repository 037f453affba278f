/*
 * A plain parameter bag for a pricing model sample; it has no base class and writes its values to
 * XML.
 */
using System;

namespace ralraRex.Pricing.BusinessObjects
{
    public class PRICING_MODEL_SAMPLE_PARAMETERS
    {
        public Int64 ID_STORE { get; set; }
        public Int64 ID_GOODS { get; set; }
        public decimal PRICE_SAL { get; set; }
        public decimal PRICE_SUP_VAT { get; set; }
        public decimal ADPRICE_PERCENT { get; set; }
        public Guid ID_LOT_GLOBAL { get; set; }
        public bool MANUAL_EDIT_PRICE { get; set; }
        public Guid? ID_USER { get; set; }
        public decimal MARKUP { get; set; }
        public bool USER_CHANGED_PRICE_SAL { get; set; }

        /// <summary>
        /// Writes every property except USER_CHANGED_PRICE_SAL, in declaration order except that
        /// ID_USER comes after MARKUP. ID_USER is written only when it has a value, so a null user
        /// adds no node at all.
        /// </summary>
        public void ToXml(System.Xml.XmlNode root)
        {
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_STORE", ID_STORE);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            ralraRex.MetaData.Core.Utils.AddNode(root, "PRICE_SAL", PRICE_SAL);
            ralraRex.MetaData.Core.Utils.AddNode(root, "PRICE_SUP_VAT", PRICE_SUP_VAT);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ADPRICE_PERCENT", ADPRICE_PERCENT);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            ralraRex.MetaData.Core.Utils.AddNode(root, "MANUAL_EDIT_PRICE", MANUAL_EDIT_PRICE);


            ralraRex.MetaData.Core.Utils.AddNode(root, "MARKUP", MARKUP);
            if (ID_USER.HasValue)
                ralraRex.MetaData.Core.Utils.AddNode(root, "ID_USER", ID_USER.Value);

        }

    }
}
