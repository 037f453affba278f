using System;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Страховой полис, предъявленный к чеку.
    /// </summary>
    public class DISCOUNT_INSURANCE_POLICY_ITEM
    {
        public Guid ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL { get; set; }

        public string NUMBER { get; set; }
    }
}
