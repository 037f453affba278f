using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    /// <summary>
    ///     Интервал контроля на цены по поставщику
    /// </summary>
    public class SupplierPriceScale : ITableEditorItem
    {
        /// <summary>
        ///     Минимальное значение цены поставщика
        /// </summary>
        public decimal LowPrice { get; set; }

        /// <summary>
        ///     Максимальная значение цены поставщика
        /// </summary>
        public decimal HighPrice { get; set; }

        /// <summary>
        ///     Наценка поставщика
        /// </summary>
        public decimal SupplierAdprice { get; set; }

        /// <summary>
        ///     Создает экземпляр интервала из части xml документа
        /// </summary>
        /// <param name="root">Xml документ</param>
        /// <returns>Экземпляр интервала контроля</returns>
        public static SupplierPriceScale FromXml(XmlNode root)
        {
            // Each bound is read from a child node with the same name that ToXml writes. A rename
            // must change both methods together.
            var result = new SupplierPriceScale
            {
                HighPrice = Utils.GetDecimal(root, "HighPrice"),
                LowPrice = Utils.GetDecimal(root, "LowPrice"),
                SupplierAdprice = Utils.GetDecimal(root, "SupplierAdprice")
            };
            return result;
        }

        /// <summary>
        ///     Записать интервал в xml документ
        /// </summary>
        /// <param name="root">узел куда нужно записать данные интервала</param>
        public void ToXml(XmlNode root)
        {
            // The node names must match those read in FromXml. The write order here differs from
            // the read order, which has no effect because lookup is by name.
            root.AddNode("LowPrice", LowPrice);
            root.AddNode("HighPrice", HighPrice);
            root.AddNode("SupplierAdprice", SupplierAdprice);
        }
    }
}
