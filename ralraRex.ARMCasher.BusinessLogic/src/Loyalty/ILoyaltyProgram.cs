using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.Loyalty
{
    /// <summary>
    /// Программа лояльности, подключённая к чеку: расчёт скидки (бонусов) по чеку, сведения о карте
    /// покупателя и операции программы в рамках транзакции чека (начисления и списания
    /// подтверждаются при проведении чека и отменяются при его отмене).
    /// </summary>
    public interface ILoyaltyProgram
    {
        string Name { get; }

        LoyaltyType LoyaltyType { get; }

        /// <summary>Глобальный идентификатор программы (ID_LOYALTY_SETTINGS_GLOBAL её настроек).</summary>
        Guid IdGlobal { get; }

        /// <summary>Порядок предварительного расчёта среди программ чека (по возрастанию).</summary>
        int SortOrder { get; }

        /// <summary>Скидка программы явная (показывается кассиру отдельной скидкой).</summary>
        bool IsExplicitDiscount { get; }

        /// <summary>Совместима ли программа со скидкой (картой, программой) idDiscount.</summary>
        bool IsCompatibleTo(Guid idDiscount);

        /// <summary>Параметры программы (свои у каждой программы).</summary>
        object GetLoyaltyParams();

        /// <summary>Предварительный расчёт скидки программы по чеку.</summary>
        void PreOrderCalculation(CHEQUE cheque);

        /// <summary>Карта покупателя в программе (refresh — запросить заново у программы).</summary>
        LoyaltyCardInfo GetLoyaltyCardInfo(bool refresh);

        /// <summary>Карта программы, предъявленная к чеку (null — карты нет).</summary>
        ralraRex.ARMBusinessLogic.DISCOUNT2_CARD_POLICY GetLoyaltyCard();

        void BeginTransaction();

        /// <summary>Списание points баллов в оплату чека (до его печати, в транзакции чека).</summary>
        void Debit(CHEQUE cheque, decimal points);

        /// <summary>
        /// Начисление баллов за проведённый чек (после печати, в транзакции чека); начисленное — в
        /// AcquiredBalanceChange карты программы.
        /// </summary>
        void Charge(CHEQUE cheque);

        void Commit();

        void Rollback();

        /// <summary>Возврат покупателю списанных по чеку продажи бонусов за возвращаемое (null — возвращать нечего).</summary>
        ILpTransResult RefundDebit(CHEQUE baseCheque, CHEQUE returnCheque, System.Collections.Generic.List<CHEQUE> refundCheques);

        /// <summary>Отмена начисленных по чеку продажи бонусов за возвращаемое (null — отменять нечего).</summary>
        ILpTransResult RefundCharge(CHEQUE baseCheque, CHEQUE returnCheque, System.Collections.Generic.List<CHEQUE> refundCheques);
    }
}
