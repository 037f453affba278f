using System;

namespace ralraRex.PriceList.PriceList.BusinessObjects
{
    /// <summary>
    /// Класс описывает прайс-позицию поставщика.
    /// </summary>
    public class PriceListItemSupplierPrice
    {
        /// <summary>
        /// Имя организации.
        /// </summary>
        public string CONTRACTOR { get; set; }

        /// <summary>
        /// ID организации.
        /// </summary>
        public Int64 ID_CONTRACTOR { get; set; }

        /// <summary>
        /// ID товара.
        /// </summary>
        public Int64 ID_GOODS { get; set; }

        /// <summary>
        /// Цена поставщика на товар.
        /// </summary>
        public decimal PRICE { get; set; }
    }
}
