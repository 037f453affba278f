/*
 * Wraps a new RetailPriceVatOverMax4ImportantGoodsLogic as a check parameter that has no settings.
 * The constructor sets HasParameters to false, and the Control getter always returns null. FromXml
 * and ToXml are empty, so nothing is persisted.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;
    using SupplierDataCheckLogic;

    internal class RetailPriceVatOverMax4ImportantGoodsParameter : ISupplierDataCheckParameter
    {
        public RetailPriceVatOverMax4ImportantGoodsParameter()
        {
            // HasParameters and CheckLogic have private setters, so these constructor values are
            // final.
            HasParameters = false;
            CheckLogic = new RetailPriceVatOverMax4ImportantGoodsLogic();
        }

        public bool HasParameters
        {
            get;
            private set;
        }

        public ISupplierDataCheckLogic CheckLogic
        {
            get;
            private set;
        }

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
