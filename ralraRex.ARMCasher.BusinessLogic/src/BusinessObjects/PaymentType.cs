using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Вид оплаты; в БД хранится код (CHEQUE_PAYMENT.SEPARATE_TYPE, TYPE_PAYMENT). Коды те же,
    /// что у вида оплаты серверного чека.
    /// </summary>
    public enum PaymentType
    {
        [Description("Наличная")]
        [EnumDbStoreValue("TYPE1")]
        Cash = 0,

        [Description("Безналичная")]
        [EnumDbStoreValue("TYPE2")]
        Card = 1,

        [Description("Смешанная")]
        [EnumDbStoreValue("TYPE3")]
        Mixed = 2,

        [Description("Кредит")]
        [EnumDbStoreValue("TYPE4")]
        Credit = 3,

        [Description("Смешанная(кредит)")]
        [EnumDbStoreValue("TYPE5")]
        MixedCredit = 4,

        Unknown = 5,

        [Description("Предоплата")]
        [EnumDbStoreValue("TYPE7")]
        Prepayment = 6,

        [Description("Операции по заказам от КК")]
        [EnumDbStoreValue("TYPE8")]
        OperationsOnOrders = 7
    }
}
