/*
 * Holds the goods-group scales for the adprice-over-maximum check and round-trips them through XML
 * as one GoodsGroupScale child per scale. The Control property builds a new editing control on
 * every read. The interface ToXml delegates to the two-argument overload with refreshScale false,
 * so only callers that use the overload directly can pass true.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Controls;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters {
    public class GoodsGroupAdpriceSchemaParameter : ISupplierDataCheckParameter {
        public GoodsGroupAdpriceSchemaParameter() {
            CheckLogic = new SupplierAdpriceOverMax4GoodsGroup();
            Scales = new List<GoodsGroupAdpriceScale>();
        }

        [IgnoreCopy]
        public ISupplierDataCheckLogic CheckLogic { get; private set; }

        [IgnoreCopy]
        public ISupplierDataCheckParameterEditingControl Control =>
            new GoodsGroupSchemaEditingControl();

        public bool HasParameters => true;
        public List<GoodsGroupAdpriceScale> Scales { get; private set; }

        /// <summary>
        /// Writes children in list order, and refreshScale is simply handed to each scale's own
        /// ToXml. An empty Scales list writes nothing.
        /// </summary>
        public void ToXml(XmlNode root, bool refreshScale) {
            foreach (var item in Scales) {
                XmlNode node = Utils.AddNode(root, "GoodsGroupScale");
                item.ToXml(node, refreshScale);
            }
        }

        /// <summary>
        /// Clears first, so a repeated load replaces the list rather than appending to it.
        /// SelectNodes with a bare name matches direct children only, and any scale whose FromXml
        /// returns null is dropped.
        /// </summary>
        public void FromXml(XmlNode root) {
            Scales.Clear();

            XmlNodeList nodes = root.SelectNodes("GoodsGroupScale");
            foreach (XmlNode node in nodes) {
                GoodsGroupAdpriceScale scale = GoodsGroupAdpriceScale.FromXml(node);
                if (scale != null) {
                    Scales.Add(scale);
                }
            }
        }

        public void ToXml(XmlNode root) {
            ToXml(root, false);
        }
    }
}
