using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Цена партии в сети по данным СайтТор: аптека, цена и наличие.
    /// </summary>
    public class SYTETOR_LOT_PRICE
    {
        public Guid ID_LOT_GLOBAL { get; set; }

        public string PHARMACY_NAME { get; set; }

        public decimal PRICE { get; set; }

        public decimal QUANTITY { get; set; }
    }
}
