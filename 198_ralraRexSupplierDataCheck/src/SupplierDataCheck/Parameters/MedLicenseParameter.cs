/*
 * Wraps a new MedLicenseLogic as a check parameter that has no settings. The constructor sets
 * HasParameters to false and Control to null, and both XML methods are empty, so nothing is edited
 * or stored.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using SupplierDataCheckLogic;

    internal class MedLicenseParameter : ISupplierDataCheckParameter
    {
        public MedLicenseParameter()
        {
            // These assignments are the only ones, because all three setters are private.
            HasParameters = false;
            CheckLogic = new MedLicenseLogic();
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
