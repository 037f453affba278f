using ralraRex.ARMBusinessLogic;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.LSPoint.Worker
{
    /// <summary>
    /// Карта программы лояльности LS Point, предъявленная к чеку: списанные по ней баллы
    /// (SumDiscount, рублей) разносятся скидкой по позициям чека.
    /// </summary>
    public class LSPointCard : DISCOUNT2_CARD_POLICY
    {
        public LSPointCard()
        {
            ClientTypeId = LoyaltyType.LSPoint.ToInt();
        }

        /// <summary>Вид клиента процессинга (CLIENT_ID_TYPE).</summary>
        public int ClientTypeId { get; set; }

        /// <summary>Сумма скидки баллами, рублей.</summary>
        public decimal SumDiscount { get; set; }
    }
}
