/*
 * Holds the supplier price scales for its check logic, both as a check parameter and as an
 * ISupplierPriceSchema. It serialises them as SupplierPriceScale children, and each Control read
 * builds a new editing control.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Controls;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters {
    public class ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprParam
        : ISupplierDataCheckParameter, ISupplierPriceSchema {
        public ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprParam() {
            CheckLogic = new ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprLogic();
            Scales = new List<SupplierPriceScale>();
        }

        [IgnoreCopy]
        public ISupplierDataCheckLogic CheckLogic { get; private set; }

        [IgnoreCopy]
        public ISupplierDataCheckParameterEditingControl Control =>
            new SupplierPriceSchemaEditingControl();

        public bool HasParameters => true;
        public List<SupplierPriceScale> Scales { get; private set; }

        /// <summary>
        /// Scales is cleared before the null check, so a null root leaves an empty list instead of
        /// throwing. Unlike the goods-group and goods-kind parameters, every node's FromXml result
        /// is added without a null test.
        /// </summary>
        public void FromXml(XmlNode root) {
            Scales.Clear();

            if (root == null) {
                return;
            }

            XmlNodeList nodes = root.SelectNodes("SupplierPriceScale");
            foreach (XmlNode node in nodes) {
                Scales.Add(SupplierPriceScale.FromXml(node));
            }
        }

        /// <summary>
        /// One SupplierPriceScale child per scale, written in list order so a later FromXml
        /// restores the same order.
        /// </summary>
        public void ToXml(XmlNode root) {
            foreach (var item in Scales) {
                XmlNode node = Utils.AddNode(root, "SupplierPriceScale");
                item.ToXml(node);
            }
        }
    }
}
