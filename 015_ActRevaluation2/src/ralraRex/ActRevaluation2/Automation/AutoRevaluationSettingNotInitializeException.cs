using System;

namespace ralraRex.ActRevaluation2.Automation
{
    /// <summary>
    /// Системная константа настройки автоматической переоценки (AUTO_REVALUATION_WITH_SUP_CHECK)
    /// заполнена не полностью.
    /// </summary>
    public class AutoRevaluationSettingNotInitializeException : Exception
    {
        public AutoRevaluationSettingNotInitializeException(string message)
            : base(message)
        {
        }
    }
}
