using System;
using System.Xml.Linq;

namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Чек, по которому начисляются или списываются баллы.
    /// </summary>
    public class ApiCheque
    {
        public Guid ChequeId { get; set; }

        /// <summary>
        /// Сумма чека.
        /// </summary>
        public decimal Sum { get; set; }

        /// <summary>
        /// Сумма, оплачиваемая баллами (списание).
        /// </summary>
        public decimal DiscountSum { get; set; }

        public XElement ToXElement()
        {
            return new XElement("CHEQUE",
                new XElement("CHEQUE_ID", ChequeId),
                new XElement("SUM", Sum),
                new XElement("DISCOUNT_SUM", DiscountSum));
        }
    }
}
