using System;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Показ необработанных ошибок рабочего места кассира: ошибка пишется в журнал и показывается
    /// кассиру со всеми вложенными исключениями.
    /// </summary>
    public static class ExceptionManager
    {
        public static void ShowException(Exception exception)
        {
            if (exception == null)
                return;
            ARMLogger.Error(exception);
            UtilsArm.ShowExceptionFull(exception);
        }
    }
}
