using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.ARMCommon
{
    /// <summary>
    /// Вид оплаты; в БД хранится код (CHEQUE_PAYMENT.SEPARATE_TYPE, TYPE_PAYMENT). Коды те же,
    /// что у вида оплаты серверного чека. Вызывающие называют виды по-своему: эти имена даны
    /// синонимами с тем же значением (код ищется у всех имён значения).
    /// </summary>
    public enum PaymentType
    {
        [Description("Наличная")]
        [EnumDbStoreValue("TYPE1")]
        Cash = 0,
        CASH = Cash,

        [Description("Безналичная")]
        [EnumDbStoreValue("TYPE2")]
        Card = 1,
        CARD = Card,
        CardPayment = Card,
        Payment_Card = Card,
        Noncash = Card,
        NotCash = Card,
        NonCashOperation = Card,
        ECASH = Card,

        [Description("Смешанная")]
        [EnumDbStoreValue("TYPE3")]
        Mixed = 2,
        MixCashToCard = Mixed,

        /// <summary>Кредит: оплата по льготному рецепту, гарантийному письму.</summary>
        [Description("Кредит")]
        [EnumDbStoreValue("TYPE4")]
        Credit = 3,
        PazPayment = Credit,
        Recipe = Credit,
        RECIPE = Credit,
        TrustLetter = Credit,
        ByTrustLetter = Credit,
        Online = Credit,

        [Description("Смешанная(кредит)")]
        [EnumDbStoreValue("TYPE5")]
        MixedCredit = 4,
        NonCash = MixedCredit,
        Internet = MixedCredit,

        Unknown = 5,

        [Description("Предоплата")]
        [EnumDbStoreValue("TYPE7")]
        Prepayment = 6,
        PrePayment = Prepayment,
        Prepaid = Prepayment,
        DPO = Prepayment,

        [Description("Операции по заказам от КК")]
        [EnumDbStoreValue("TYPE8")]
        OperationsOnOrders = 7,
        DriverBonus = OperationsOnOrders,
        SBP = OperationsOnOrders
    }
}
