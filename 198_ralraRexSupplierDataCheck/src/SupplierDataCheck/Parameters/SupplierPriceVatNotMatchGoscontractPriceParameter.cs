/*
 * Wraps a new SupplierPriceVatNotMatchGoscontractPriceLogic as a check parameter that has no
 * settings. HasParameters returns false and Control returns null, so no editor is offered. Both
 * XML methods are empty, so the parameter contributes nothing to stored configuration.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class SupplierPriceVatNotMatchGoscontractPriceParameter : ISupplierDataCheckParameter
    {
        public SupplierPriceVatNotMatchGoscontractPriceParameter()
        {
            // The logic is created once per instance, and the private setter prevents it from
            // being replaced.
            CheckLogic = new SupplierPriceVatNotMatchGoscontractPriceLogic();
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
