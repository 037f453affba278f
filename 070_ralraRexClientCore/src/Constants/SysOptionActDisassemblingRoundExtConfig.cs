/*
 * Stores sale-price and supplier-price rounding settings, each as an on/off flag with a text
 * label, bound to same-named XML elements via XmlProperty.
 */
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    public class SysOptionActDisassemblingRoundExtConfig
    {
        public SysOptionActDisassemblingRoundExtConfig()
        {
            // Both roundings start off and both labels share one default, so a new instance has no
            // null text.
            IsUseRoundSalePrice = false;
            TextRoundSalePrice = "Округление обычное";
            IsUseRoundSupplierPrice = false;
            TextRoundSupplierPrice = "Округление обычное";
        }
        [XmlProperty("IsUseRoundSalePrice")]
        public bool IsUseRoundSalePrice { get; set; }

        [XmlProperty("IsUseRoundSupplierPrice")]
        public bool IsUseRoundSupplierPrice { get; set; }

        [XmlProperty("TextRoundSalePrice")]
        public string TextRoundSalePrice { get; set; }

        [XmlProperty("TextRoundSupplierPrice")]
        public string TextRoundSupplierPrice { get; set; }
    }
}
