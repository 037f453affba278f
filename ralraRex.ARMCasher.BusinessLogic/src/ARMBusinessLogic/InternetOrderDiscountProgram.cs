using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Служебная программа дисконтирования, которой касса проводит скидку интернет-заказа.
    /// </summary>
    public static class InternetOrderDiscountProgram
    {
        public static readonly Guid ID = new Guid("3b8e5c71-9a0f-4d2e-8c1b-6f4a2d9e0c10");
    }
}
