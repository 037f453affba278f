/*
 * Wraps the logic that compares supplier VAT with goods VAT in a parameter object without
 * settings. Control is null, HasParameters is false and both XML methods do nothing.
 */
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters {
    internal class SupplierVatDiffersGoodsVat : ISupplierDataCheckParameter {
        public SupplierVatDiffersGoodsVat() {
            CheckLogic = new SupplierVatDiffersGoodsVatLogic();
        }

        [IgnoreCopy]
        public ISupplierDataCheckLogic CheckLogic { get; private set; }

        [IgnoreCopy]
        public ISupplierDataCheckParameterEditingControl Control => null;

        public bool HasParameters => false;

        public void FromXml(XmlNode root) {}

        public void ToXml(XmlNode root) {}
    }
}
