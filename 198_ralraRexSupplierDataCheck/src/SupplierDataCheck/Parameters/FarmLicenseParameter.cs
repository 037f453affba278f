/*
 * Wraps a new FarmLicenseLogic as a check parameter that has no settings. The constructor sets
 * HasParameters to false and Control to null, and both XML methods do nothing, so there is no
 * state to save or restore.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using SupplierDataCheckLogic;

    internal class FarmLicenseParameter : ISupplierDataCheckParameter
    {
        public FarmLicenseParameter()
        {
            // These values are set only here, because all three setters are private.
            HasParameters = false;
            CheckLogic = new FarmLicenseLogic();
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
