/*
 * Wraps a new MatchingDetailsElectronicDocumentAndIncomingDocumentLogic as a check parameter that
 * has no settings. HasParameters is fixed at false and Control always returns null. FromXml and
 * ToXml do nothing, so the parameter carries no configurable state.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class MatchingDetailsElectronicDocumentAndIncomingDocumentParameter : ISupplierDataCheckParameter
    {
        public MatchingDetailsElectronicDocumentAndIncomingDocumentParameter()
        {
            // The logic is created once here, and the private setter keeps it the same for the
            // life of the instance.
            CheckLogic = new MatchingDetailsElectronicDocumentAndIncomingDocumentLogic();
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
