using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Код товара у поставщика (представление MV_GOODS_CODE локальной БД) с фасовкой.
    /// </summary>
    public class MV_GOODS_CODE
    {
        public long ID_GOODS { get; set; }

        public string CODE { get; set; }

        /// <summary>Фасовка по коду (null — не задана).</summary>
        public decimal? PACKAGE_SIZE { get; set; }

        /// <summary>Поставщик, за которым числится код.</summary>
        public Guid? ID_CONTRACTOR_GLOBAL { get; set; }
    }
}
