using System;

namespace ralraRex.StockRobot.Common.Data.Base
{
    /// <summary>
    /// Базовый класс команды обмена
    /// </summary>
    [Serializable]
    public abstract class BaseCommand : BaseDialog
    {
        
    }
}
