/*
 * Byte-backed enum of the settlement kind of a cheque item, running from full or partial
 * prepayment and advance through full payment to credit transfer and credit repayment. Values
 * start at 1, so a zero byte matches no member. Each member's Description attribute holds its
 * display text.
 */
using System.ComponentModel;

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// The byte base allows values from 0 to 255, but only 1 to 7 are named.
    /// </summary>
    public enum ChequeItemType : byte
    {
        [Description("Предоплата 100%: Полная предварительная оплата до момента передачи предмета расчета")]
        PrepaymentFull = 1,

        [Description("Предоплата: Частичная предварительная оплата до момента передачи предмета расчета")]
        PrepaymentPartial = 2,

        [Description("Аванс: предварительная оплата без указания окончательной стоимости, объема и наименования предмета расчета")]
        Prepayment = 3,

        [Description("Полная оплата, в том числе с учетом аванса (предварительной оплаты) в момент передачи предмета расчета")]
        Full = 4,

        [Description("Кредит с частичной оплатой: Частичная оплата предмета расчета в момент его передачи с последующей оплатой в кредит")]
        CreditPartial = 5,

        [Description("Кредит без оплаты:  Передача предмета расчета без его оплаты в момент его передачи с последующей оплатой в кредит")]
        CreditFull = 6,

        [Description("Оплата кретита:  Оплата предмета расчета после его передачи с оплатой в кредит")]
        CreditPayment = 7
    }
}
