/*
 * Wraps a new Supplier18To20VatLogic as a check parameter that has no settings. HasParameters is
 * always false and Control always returns null. FromXml and ToXml are empty, so a saved
 * configuration holds nothing for this check.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class Supplier18To20VatParameter : ISupplierDataCheckParameter
    {
        public Supplier18To20VatParameter()
        {
            // CheckLogic is set only here, and its private setter keeps it from being replaced.
            CheckLogic = new Supplier18To20VatLogic();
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
