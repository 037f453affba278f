using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// КИЗ партии товара на остатке: код, доля упаковки и остаток.
    /// </summary>
    [Serializable]
    public class KizLot
    {
        public Guid ID_KIZ_GLOBAL { get; set; }

        public Guid ID_LOT_GLOBAL { get; set; }

        /// <summary>Строка поступления КИЗ (KIZ_LOT_INPUT), из которой взят КИЗ партии.</summary>
        public Guid ID_KIZ_LOT_INPUT { get; set; }

        public Guid? ID_KIZ_PARENT { get; set; }

        public Guid? ID_KIZ_PALLET { get; set; }

        public string BARCODE { get; set; }

        public string GTIN_SGTIN { get; set; }

        public int NUMERATOR { get; set; }

        public int DENOMINATOR { get; set; }

        public decimal QUANTITY { get; set; }

        public decimal REMAIN { get; set; }

        /// <summary>КИЗ готов к выбытию (упаковка не вскрыта частично).</summary>
        public bool IS_READY { get; set; }

        /// <summary>КИЗ - код короба (SSCC).</summary>
        public bool IS_SSCC { get; set; }

        /// <summary>Состояние КИЗ в учетной системе.</summary>
        public string STATE { get; set; }
    }
}
