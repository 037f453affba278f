/*
 * Plugs a check with no settings into the supplier data check framework. The constructor binds an
 * EmptyBestBeforeLogic instance to CheckLogic. HasParameters is false, Control is null, and both
 * XML methods leave the node untouched, so nothing is saved or restored.
 */
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using EmptyBestBeforeLogic = ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.EmptyBestBeforeLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    public class EmptyBestBeforeParameter : Parameters.ISupplierDataCheckParameter
    {
        public EmptyBestBeforeParameter()
        {
            // Assigned once per object; the private setter keeps it fixed afterwards.
            CheckLogic = new EmptyBestBeforeLogic();
        }

        public bool HasParameters
        {
            get { return false; }
        }

        [IgnoreCopy]
        public ISupplierDataCheckLogic CheckLogic { get; private set; }

        [IgnoreCopy]
        public Parameters.ISupplierDataCheckParameterEditingControl Control
        {
            get { return null; }
        }

        public void FromXml(XmlNode root)
        {
        }

        public void ToXml(XmlNode root)
        {
        }
    }
}
