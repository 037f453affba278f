using System;

namespace ralraRex.StockRobot.Common.Data.Base
{
    /// <summary>
    /// Базовый класс сообщения обмена
    /// </summary>
    [Serializable]
    public abstract class BaseMessage : BaseDialog
    {
    }
}
