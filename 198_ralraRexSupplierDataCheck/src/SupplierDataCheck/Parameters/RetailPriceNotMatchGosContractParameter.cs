/*
 * Wraps a new RetailPriceNotMatchGosContractLogic as a check parameter that has no settings.
 * HasParameters is false and Control is null, both set in the constructor. FromXml and ToXml do
 * nothing, so the parameter keeps no data.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using SupplierDataCheckLogic;

    internal class RetailPriceNotMatchGosContractParameter : ISupplierDataCheckParameter
    {
        public RetailPriceNotMatchGosContractParameter()
        {
            // The private setters mean nothing outside this class can change these constructor
            // values.
            HasParameters = false;
            CheckLogic = new RetailPriceNotMatchGosContractLogic();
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
