using System;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Stand-in for the processing services of the outside loyalty programs (Mindbox, SailPlay,
    /// Golden and the rest: outside services that no part holds; the domestic programme is the
    /// project's own, LoyaltyDomesticProgram). It is the programme as the cash desk has it set up
    /// (LOYALTY_SETTINGS) with the buyer's card: its name and parameters and the card put on the
    /// cheque. It gives no discount of its own, knows no balance, writes off and charges nothing
    /// and accepts every other discount. It stays in this assembly, not in stubs/:
    /// LoyaltyProgManager.GetLoyaltyProgram here creates it.
    /// </summary>
    public class LoyaltyProgram : ILoyaltyProgram
    {
        private readonly LoyaltySettings _settings;
        private readonly LoyaltyCard _card;

        public LoyaltyProgram(LoyaltyType loyaltyType, LoyaltySettings settings, string clientId, string cardNumber)
        {
            LoyaltyType = loyaltyType;
            _settings = settings;
            _card = new LoyaltyCard
            {
                LoyaltyType = loyaltyType,
                BARCODE = clientId,
                NUMBER = string.IsNullOrEmpty(cardNumber) ? clientId : cardNumber,
                DCT_NAME = Name
            };
        }

        public string Name
        {
            get { return _settings != null && !string.IsNullOrWhiteSpace(_settings.NAME) ? _settings.NAME : LoyaltyType.ToString(); }
        }

        public LoyaltyType LoyaltyType { get; private set; }

        public Guid IdGlobal
        {
            get { return _settings != null ? _settings.ID_LOYALTY_SETTINGS_GLOBAL : Guid.Empty; }
        }

        public int SortOrder
        {
            get { return (int)LoyaltyType; }
        }

        public bool IsExplicitDiscount
        {
            get { return false; }
        }

        public bool IsCompatibleTo(Guid idDiscount)
        {
            return true;
        }

        /// <summary>The programme's connection parameters (LOYALTY_SETTINGS.SETTINGS; null — not set up).</summary>
        public object GetLoyaltyParams()
        {
            return _settings != null ? _settings.SETTINGS : null;
        }

        public void PreOrderCalculation(CHEQUE cheque)
        {
            _card.DiscountSum = 0m;
        }

        public LoyaltyCardInfo GetLoyaltyCardInfo(bool refresh)
        {
            return new LoyaltyCardInfo { CardNumber = _card.NUMBER };
        }

        public DISCOUNT2_CARD_POLICY GetLoyaltyCard()
        {
            return _card;
        }

        /// <summary>The stand-in writes off and charges nothing: its transaction holds no operations.</summary>
        public void BeginTransaction()
        {
        }

        /// <summary>The stand-in's card has no discount: there are no points to write off.</summary>
        public void Debit(CHEQUE cheque, decimal points)
        {
        }

        /// <summary>The stand-in charges nothing: the card's AcquiredBalanceChange stays unknown.</summary>
        public void Charge(CHEQUE cheque)
        {
        }

        public void Commit()
        {
        }

        public void Rollback()
        {
        }

        /// <summary>The stand-in holds no debits of its own: its result says that nothing was refunded.</summary>
        public ILpTransResult RefundDebit(CHEQUE baseCheque, CHEQUE returnCheque, System.Collections.Generic.List<CHEQUE> refundCheques)
        {
            return new LpTransResult(Name, new[] { "Списание бонусов: возврат не выполнен (программа не подключена)" });
        }

        /// <summary>The stand-in holds no charges of its own: its result says that nothing was reversed.</summary>
        public ILpTransResult RefundCharge(CHEQUE baseCheque, CHEQUE returnCheque, System.Collections.Generic.List<CHEQUE> refundCheques)
        {
            return new LpTransResult(Name, new[] { "Начисление бонусов: отмена не выполнена (программа не подключена)" });
        }
    }
}
