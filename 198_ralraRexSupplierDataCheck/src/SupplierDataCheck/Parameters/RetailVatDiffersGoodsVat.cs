/*
 * Wraps a new RetailVatDiffersGoodsVatLogic as a check parameter that has no settings.
 * HasParameters is always false and Control is always null, so there is nothing to edit. Both XML
 * methods are empty, so nothing is stored.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class RetailVatDiffersGoodsVat : ISupplierDataCheckParameter
    {
        public RetailVatDiffersGoodsVat()
        {
            // The logic is created once, and the private setter keeps it for the life of the
            // instance.
            CheckLogic = new RetailVatDiffersGoodsVatLogic();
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
