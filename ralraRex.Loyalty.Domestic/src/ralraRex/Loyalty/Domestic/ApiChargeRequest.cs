using System.Xml.Linq;

namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Запрос начисления баллов по чеку.
    /// </summary>
    public class ApiChargeRequest
    {
        public string CardNumber { get; set; }

        public ApiCheque Cheque { get; set; }

        /// <summary>
        /// Запрос в виде XML, как его принимает процедура БД.
        /// </summary>
        public XElement ToXElement()
        {
            return new XElement("CHARGE",
                new XElement("CARD_NUMBER", CardNumber),
                Cheque == null ? null : Cheque.ToXElement());
        }
    }
}
