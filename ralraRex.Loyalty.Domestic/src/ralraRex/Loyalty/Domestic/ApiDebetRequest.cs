using System.Xml.Linq;

namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Запрос списания баллов в оплату чека.
    /// </summary>
    public class ApiDebetRequest
    {
        public string CardNumber { get; set; }

        public ApiCheque Cheque { get; set; }

        /// <summary>
        /// Запрос в виде XML, как его принимает процедура БД.
        /// </summary>
        public XElement ToXElement()
        {
            return new XElement("DEBIT",
                new XElement("CARD_NUMBER", CardNumber),
                Cheque == null ? null : Cheque.ToXElement());
        }
    }
}
