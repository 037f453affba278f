using System.ComponentModel;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Способ расчёта по позиции (тег 1214 ФФД; те же значения, что у позиции серверного чека).
    /// </summary>
    public enum ChequeItemType : byte
    {
        [Description("Предоплата 100%: Полная предварительная оплата до момента передачи предмета расчета")]
        PreorderFullPayment = 1,

        [Description("Предоплата: Частичная предварительная оплата до момента передачи предмета расчета")]
        Preorder = 2,

        [Description("Аванс: предварительная оплата без указания окончательной стоимости, объема и наименования предмета расчета")]
        AnotherService = 3,

        [Description("Полная оплата, в том числе с учетом аванса (предварительной оплаты) в момент передачи предмета расчета")]
        NormalItem = 4
    }
}
