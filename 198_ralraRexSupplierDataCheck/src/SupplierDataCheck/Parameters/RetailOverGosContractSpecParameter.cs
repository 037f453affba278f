/*
 * Wraps a new RetailOverGosContractSpecLogic as a check parameter that has no settings. The
 * constructor sets HasParameters to false and Control to null. Both XML methods are empty, so
 * there is nothing to persist.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using SupplierDataCheckLogic;

    internal class RetailOverGosContractSpecParameter : ISupplierDataCheckParameter
    {
        public RetailOverGosContractSpecParameter()
        {
            // These values are fixed here, because all three setters are private.
            HasParameters = false;
            CheckLogic = new RetailOverGosContractSpecLogic();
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
