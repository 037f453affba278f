/*
 * Wraps a new RegisterPriceFaultByDateLogic as a check parameter that has no settings.
 * HasParameters returns false and Control returns null, so no editor is shown. FromXml and ToXml
 * are empty, so nothing is saved or restored.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class RegisterPriceFaultByDateParameter : ISupplierDataCheckParameter
    {
        public RegisterPriceFaultByDateParameter()
        {
            // The logic is built once per instance, and the private setter keeps it from being
            // replaced.
            CheckLogic = new RegisterPriceFaultByDateLogic();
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
