/*
 * Holds the goods-kind scales for the adprice-over-maximum check and round-trips them through XML
 * as GoodsKindScale child nodes, one per scale. Each read of Control returns a new editing control
 * instance.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Controls;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters {
    public class GoodsKindAdpriceSchemaParameter : ISupplierDataCheckParameter {
        public GoodsKindAdpriceSchemaParameter() {
            CheckLogic = new SupplierAdpriceOverMax4GoodsKind();
            Scales = new List<GoodsKindAdpriceScale>();
        }

        [IgnoreCopy]
        public ISupplierDataCheckLogic CheckLogic { get; private set; }

        [IgnoreCopy]
        public ISupplierDataCheckParameterEditingControl Control =>
            new GoodsKindSchemaEditingControl();

        public bool HasParameters => true;
        public List<GoodsKindAdpriceScale> Scales { get; private set; }

        /// <summary>
        /// Clears before reading, so loading replaces earlier contents. Only direct GoodsKindScale
        /// children are read, and scales whose FromXml returns null are skipped, so three nodes
        /// with one unparsable leave two scales.
        /// </summary>
        public void FromXml(XmlNode root) {
            Scales.Clear();

            XmlNodeList nodes = root.SelectNodes("GoodsKindScale");
            foreach (XmlNode node in nodes) {
                GoodsKindAdpriceScale scale = GoodsKindAdpriceScale.FromXml(node);
                if (scale != null) {
                    Scales.Add(scale);
                }
            }
        }

        /// <summary>
        /// Appends one child per scale in list order; an empty list adds nothing to root.
        /// </summary>
        public void ToXml(XmlNode root) {
            foreach (var item in Scales) {
                XmlNode node = Utils.AddNode(root, "GoodsKindScale");
                item.ToXml(node);
            }
        }
    }
}
