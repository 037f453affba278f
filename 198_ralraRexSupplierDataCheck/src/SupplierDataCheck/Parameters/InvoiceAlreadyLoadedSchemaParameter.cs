/*
 * Supplies InvoiceAlreadyLoadedCheckLogic to the framework as a check without settings. No
 * parameters are reported, no editor control is given and the XML node passed in is neither read
 * nor changed.
 */
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    public class InvoiceAlreadyLoadedSchemaParameter : Parameters.ISupplierDataCheckParameter
    {
        public InvoiceAlreadyLoadedSchemaParameter()
        {
            // Assigned here and fixed afterwards, since the setter is private.
            CheckLogic = new InvoiceAlreadyLoadedCheckLogic();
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
