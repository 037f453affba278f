using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Партия с компенсируемой скидкой (скидка, возмещаемая производителем по программе).
    /// </summary>
    public class COMPENSATED_DISCOUNT_DETAIL
    {
        public Guid ID_LOT_GLOBAL { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public string INTERNAL_BARCODE { get; set; }

        public Guid ID_DISCOUNT2_PROGRAM_GLOBAL { get; set; }

        /// <summary>Компенсируемая скидка.</summary>
        public decimal DISCOUNT_VALUE { get; set; }

        /// <summary>Только для участников программы "Моё здоровье".</summary>
        public bool IS_MY_HEALTH_ONLY { get; set; }
    }
}
