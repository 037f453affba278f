/*
 * Describes a promotional price list row whose properties are mapped to columns by DataProperty.
 * ToXml produces the fields sent for saving. Rows are identified by their numeric id, because
 * RowGuid is always empty.
 */
using System;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.SyteTor.BusinessObject
{
    /// <summary>
    /// Акционный прайс-лист (таблица SYTETOR): код, наименование и модель ценообразования.
    /// </summary>
    public class SyteTor : IBusinessObject
    {
        #region IBusinessObject Members

        /// <summary>
        /// The numeric key is the row identity for the framework, and RowText shows the name.
        /// </summary>
        public long RowId { get { return IdSyteTor; } }
        public Guid RowGuid { get { return Guid.Empty; } }
        public string RowText { get { return Name; } }

        #endregion

        [DataProperty("ID_SYTETOR")]
        public long IdSyteTor { get; set; }

        [DataProperty("CODE")]
        public string Code { get; set; }

        [DataProperty("NAME")]
        public string Name { get; set; }

        [DataProperty("ID_PRICING_PRICING_MODEL")]
        public long IdPricingModel { get; set; }

        [DataProperty("PRICING_MODEL")]
        public string PricingModel { get; set; }

        [DataProperty("DATE_MODIFIED")]
        public DateTime DateModified { get; set; }

        [DataProperty("DATE_DELETED")]
        public DateTime DateDeleted { get; set; }

        /// <summary>
        /// Поля прайс-листа для USP_SYTETOR_SAVE; нулевой код модели передается как пустой.
        /// </summary>
        public void ToXml(XmlNode node)
        {
            Utils.AddNode(node, "ID_SYTETOR", IdSyteTor);
            Utils.AddNode(node, "CODE", Code);
            Utils.AddNode(node, "NAME", Name);
            if (IdPricingModel != 0)
                Utils.AddNode(node, "ID_PRICING_PRICING_MODEL", IdPricingModel);
            // DateDeleted and the pricing model name are loaded but never written. DATE_MODIFIED
            // always goes out with the row.
            Utils.AddNode(node, "DATE_MODIFIED", DateModified);
        }
    }
}
