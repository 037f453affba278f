using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Служебная программа дисконтирования, которой касса проводит скидку интернет-заказа.
    /// </summary>
    public static class InternetOrderDiscountProgram
    {
        public static readonly Guid ID = new Guid("A6B1FADD-C191-46F2-A2F3-AAB8E29311D0");
    }
}
