using System;
using NLog;
using NLog.Targets;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Цель NLog "DbUserLog": записи журнала операций (USER_LOG, переданные ARMLogger.Info)
    /// сохраняет в БД через User_Log_Bl; прочие события пропускает. Ошибка записи в БД не
    /// прерывает работу (NLog её глотает и пишет во внутренний журнал).
    /// </summary>
    [Target("DbUserLog")]
    public class DbUserLogTarget : TargetWithLayout
    {
        /// <summary>Хранилище журнала операций (задаёт программа при запуске).</summary>
        public static USER_LOG_BL User_Log_Bl { get; set; }

        protected override void Write(LogEventInfo logEvent)
        {
            object record;
            if (!logEvent.HasProperties || !logEvent.Properties.TryGetValue(ARMLogger.LogRecordProperty, out record))
                return;
            USER_LOG log = record as USER_LOG;
            if (log == null)
                return;
            USER_LOG_BL bl = User_Log_Bl;
            if (bl == null)
                throw new InvalidOperationException("Не задано хранилище журнала операций (DbUserLogTarget.User_Log_Bl)");
            bl.Save(log);
        }
    }
}
