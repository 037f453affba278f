using System;
using System.Linq;
using System.Threading.Tasks;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Log;
using ralraRex.CommonEx;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// The loyalty programme a buyer's card is put on a cheque with, and the message to SailPlay
    /// after a sale.
    /// </summary>
    public static partial class LoyaltyProgManager
    {
        /// <summary>
        /// The programme of loyaltyType for the buyer clientId (cardNumber — the card's own number,
        /// when it differs): set up as LOYALTY_SETTINGS row loyaltyInstance, or, with Guid.Empty, the
        /// enabled row of that type (none — the programme keeps its type as name). The domestic
        /// programme is a client of its service (147), the others are the stand-in LoyaltyProgram.
        /// The cash desk remembers it as the programme of its type (its compatibility rules).
        /// </summary>
        public static ILoyaltyProgram GetLoyaltyProgram(LoyaltyType loyaltyType, Guid loyaltyInstance, string clientId, string cardNumber = null)
        {
            LoyaltySettings settings = new SettingsModel().List(ServerType.Local)
                .Where(s => s.LoyaltyType == loyaltyType)
                .Where(s => loyaltyInstance == Guid.Empty ? s.IS_ENABLED : s.ID_LOYALTY_SETTINGS_GLOBAL == loyaltyInstance)
                .FirstOrDefault();
            ILoyaltyProgram program = loyaltyType == LoyaltyType.Domestic
                ? new LoyaltyDomesticProgram(settings, clientId, cardNumber)
                : (ILoyaltyProgram)new LoyaltyProgram(loyaltyType, settings, clientId, cardNumber);
            RememberProgram(program);
            return program;
        }

        /// <summary>
        /// After a sale the cheque's SailPlay programme (if the cheque has one) is asked again for
        /// the buyer's card, in the background: the balance with this purchase. A failure is only
        /// logged; the sale is done.
        /// </summary>
        public static Task SendChequeToSailPlayAsync(CHEQUE cheque)
        {
            ILoyaltyProgram program;
            if (cheque == null || !cheque.LoyaltyPrograms.TryGetValue(LoyaltyType.Splay, out program))
                return Task.FromResult(0);

            return Task.Run(() =>
            {
                try
                {
                    program.GetLoyaltyCardInfo(true);
                }
                catch (Exception ex)
                {
                    ARMLogger.ErrorException(string.Format("Ошибка отправки чека {0} в SailPlay", cheque.ID_CHEQUE_GLOBAL), ex);
                }
            });
        }
    }
}
