/*
 * Wraps a new RetailPriceOverGosContractPriceLogic as a check parameter that has no settings. The
 * constructor sets HasParameters to false and Control to null. Both XML methods are empty, so
 * saving and loading leave it unchanged.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using SupplierDataCheckLogic;

    internal class RetailPriceOverGosContractPriceParameter : ISupplierDataCheckParameter
    {
        public RetailPriceOverGosContractPriceParameter()
        {
            // All three properties have private setters, so only this constructor assigns them.
            HasParameters = false;
            CheckLogic = new RetailPriceOverGosContractPriceLogic();
            Control = null;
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
            get;
            private set;
        }

        public void FromXml(XmlNode root)
        {
        }

        public void ToXml(XmlNode root)
        {
        }
    }
}
