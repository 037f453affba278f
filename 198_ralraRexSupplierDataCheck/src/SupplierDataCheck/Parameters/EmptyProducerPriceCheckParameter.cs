/*
 * Pairs the empty-producer-price check logic with a parameter object that carries no settings. It
 * has no editing control and HasParameters is false. Its XML reading and writing do nothing, so
 * only the logic instance created in the constructor carries behaviour.
 */
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters {
    internal class
        EmptyProducerPriceCheckParameter : ISupplierDataCheckParameter {
        public EmptyProducerPriceCheckParameter() {
            CheckLogic = new EmptyProducerPrice4ImportantGoodsLogic();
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
