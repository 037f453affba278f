/*
 * Wraps a new GosContractSpecificationLogic as a check parameter that has no settings.
 * HasParameters is false and Control is null, both set in the constructor. FromXml and ToXml are
 * empty, so nothing is persisted.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using SupplierDataCheckLogic;

    internal class GosContractSpecificationParameter : ISupplierDataCheckParameter
    {
        public GosContractSpecificationParameter()
        {
            // The setters are private, so these constructor values hold for the whole life of the
            // instance.
            HasParameters = false;
            Control = null;
            CheckLogic = new GosContractSpecificationLogic();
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
