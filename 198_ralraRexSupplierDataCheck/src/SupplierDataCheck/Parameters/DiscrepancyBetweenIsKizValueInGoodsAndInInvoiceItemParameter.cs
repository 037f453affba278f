/*
 * Wraps a new DiscrepancyBetweenIsKizValueInGoodsAndInInvoiceItemLogic as a check parameter that
 * has no settings. HasParameters is false, no editing control is offered, and FromXml and ToXml
 * are empty. As a result, a stored configuration adds nothing beyond the fact that the check
 * exists.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class DiscrepancyBetweenIsKizValueInGoodsAndInInvoiceItemParameter : ISupplierDataCheckParameter
    {
        public DiscrepancyBetweenIsKizValueInGoodsAndInInvoiceItemParameter()
        {
            // The logic is built once per parameter instance, and the private setter keeps it
            // fixed from then on.
            CheckLogic = new DiscrepancyBetweenIsKizValueInGoodsAndInInvoiceItemLogic();
        }

        public bool HasParameters
        {
            get
            {
                return false;
            }
        }

        [IgnoreCopy]
        public ISupplierDataCheckLogic CheckLogic
        {
            get;
            private set;
        }

        [IgnoreCopy]
        public ISupplierDataCheckParameterEditingControl Control
        {
            get
            {
                return null;
            }
        }

        public void FromXml(XmlNode root)
        {
        }

        public void ToXml(XmlNode root)
        {
        }
    }
}
