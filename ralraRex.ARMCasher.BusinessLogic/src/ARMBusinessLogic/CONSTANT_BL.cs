using System.Linq;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Общие настройки (константы) из таблицы SYS_OPTION локальной БД кассы.
    /// </summary>
    public static class CONSTANT_BL
    {
        private const string Sql = "SELECT TOP 1 VALUE FROM SYS_OPTION WHERE CODE = @code";

        /// <summary>Значение настройки code; null — настройки нет.</summary>
        public static string GetValue(string code)
        {
            return LocalDb.Query<string>(Sql, new { code }).FirstOrDefault();
        }
    }
}
