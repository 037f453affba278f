using System;
using ralraRex.ARMCommon.Log;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Запросы состояния ККМ для окон кассы: без драйвера или при ошибке драйвера — null (ошибка
    /// пишется в журнал), окно показывает "нет данных".
    /// </summary>
    public static class KKMUtils
    {
        /// <summary>Данные последнего Z-отчёта.</summary>
        public static KKMZReport ZReport
        {
            get { return Safe(d => d.ZReport, "Z-отчёта"); }
        }

        /// <summary>Состояние обмена с ОФД (неотправленные документы).</summary>
        public static KKMOFDStatus OFDStatus
        {
            get { return Safe(d => d.OFDStatus, "состояния ОФД"); }
        }

        private static T Safe<T>(Func<IKkmDriver, T> query, string what) where T : class
        {
            IKkmDriver driver = KkmWrapper.Driver;
            if (driver == null)
                return null;
            try
            {
                return query(driver);
            }
            catch (Exception ex)
            {
                ARMLogger.Error("Ошибка получения {0} с ККМ: {1}", what, ex.Message);
                return null;
            }
        }
    }
}
