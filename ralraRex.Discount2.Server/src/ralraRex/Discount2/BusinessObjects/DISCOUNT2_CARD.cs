/*
 * Plain card record with auto-properties. DISCOUNT2_CARD_BL uses Guid.Empty, null and
 * DateTime.MinValue in these properties to stand for missing database values.
 */
using System;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Дисконтная карта.
    /// </summary>
    public class DISCOUNT2_CARD
    {
        public Guid ID_DISCOUNT2_CARD_GLOBAL { get; set; }

        public Guid ID_DISCOUNT2_CARD_TYPE_GLOBAL { get; set; }

        /// <summary>Владелец карты; Guid.Empty - владельца нет.</summary>
        public Guid ID_DISCOUNT2_MEMBER_GLOBAL { get; set; }

        public string NUMBER { get; set; }

        public string BARCODE { get; set; }

        public DateTime DATE_START { get; set; }
    }
}
