using System;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Товара позиции чека нет в доступном остатке партии: чек не может быть продан, скидка
    /// лояльности снимается, сохранённый чек удаляется.
    /// </summary>
    public class GoodsAccessibleException : Exception
    {
        public GoodsAccessibleException(string message)
            : base(message)
        {
        }
    }
}
