using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Служебная программа дисконтирования: компенсация по льготному электронному рецепту (её
    /// скидки рассчитывает касса по сумме льготы рецепта).
    /// </summary>
    public class RetailRecipeBenefitDiscountProgram : DISCOUNT2_PROGRAM
    {
        /// <summary>Постоянный глобальный идентификатор программы.</summary>
        public static readonly Guid ID = new Guid("94cd4293-c19e-4691-978b-1e25ce562d70");
    }
}
