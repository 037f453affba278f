using System;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Владелец дисконтной карты (DISCOUNT2_MEMBER).
    /// </summary>
    public class DISCOUNT2_MEMBER
    {
        public Guid ID_DISCOUNT2_MEMBER_GLOBAL { get; set; }

        public string LAST_NAME { get; set; }

        public string FIRST_NAME { get; set; }

        public string PATRONYMIC { get; set; }

        /// <summary>Телефон владельца (без "+").</summary>
        public string PHONE { get; set; }
    }
}
