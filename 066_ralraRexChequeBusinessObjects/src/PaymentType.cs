/*
 * Defines payment kinds, each pairing a numeric value with a Russian Description text and a stored
 * code from EnumDbStoreValue.
 */
using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.Cheque.BusinessObjects
{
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
        /// <summary>
        /// Unknown has neither attribute, so it has no text or stored code; the stored codes skip
        /// from TYPE5 to TYPE7.
        /// </summary>
        Unknown = 5,
        [Description("Предоплата")]
        [EnumDbStoreValue("TYPE7")]
        Prepayment = 6,
        [Description("Операции по заказам от КК")]
        [EnumDbStoreValue("TYPE8")]
        OperationsOnOrders = 7,
    }
}
