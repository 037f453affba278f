using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Служебная программа дисконтирования: льготный отпуск без доплаты (остаток суммы позиции
    /// после компенсации по рецепту списывается скидкой).
    /// </summary>
    public class NeedFreeForLgotaDiscountProgram : DISCOUNT2_PROGRAM
    {
        /// <summary>Постоянный глобальный идентификатор программы.</summary>
        public static readonly Guid ID = new Guid("7d7869df-3b1d-4083-846e-47ad65349af8");
    }
}
