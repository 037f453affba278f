/*
 * Holds one row of assortment-plan import data (plan, goods, producer and balance values) and
 * writes it as child elements of a given XML node through ToXml, for the table-editor framework.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client.Component;
using System.Data.SqlClient;
using ralraRex.Controls;
using ralraRex.AssortmentPlan.Client.Actions;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.AssortmentPlan.Server;

namespace ralraRex.AssortmentPlan.BusinessObjects
{
    public class AssortmentPlanImportFromExcel : ITableEditorItem
    {
        public string IdAssortmentPlan { get; set; }
        public string GoodsCode { get; set; }
        public string IdGoods { get; set; }
        public string Producer { get; set; }
        public string GoodsCodeEs { get; set; }
        public decimal MaxBalance { get; set; }

        /// <summary>
        /// Text values are written only when non-empty, so a null or "" field leaves no element at
        /// all; MaxBalance is a non-nullable decimal and is written every time, as 0 when unset.
        /// </summary>
        public void ToXml(System.Xml.XmlNode root)
        {
            if (!string.IsNullOrEmpty(IdAssortmentPlan))
            {
                MetaData.Core.Utils.AddNode(root, "IdAssortmentPlan", IdAssortmentPlan);
            }

            if (!string.IsNullOrEmpty(GoodsCode))
            {
                MetaData.Core.Utils.AddNode(root, "GoodsCode", GoodsCode);
            }

            if (!string.IsNullOrEmpty(IdGoods))
            {
                MetaData.Core.Utils.AddNode(root, "IdGoods", IdGoods);
            }

            if (!string.IsNullOrEmpty(Producer))
            {
                MetaData.Core.Utils.AddNode(root, "Producer", Producer);
            }

            if (!string.IsNullOrEmpty(GoodsCodeEs))
            {
                // The element is named GoodsCodeES, with capital ES, unlike the property name;
                // anything reading this XML has to use that spelling.
                MetaData.Core.Utils.AddNode(root, "GoodsCodeES", GoodsCodeEs);
            }

            MetaData.Core.Utils.AddNode(root, "MaxBalance", this.MaxBalance);
        }
    }
}
