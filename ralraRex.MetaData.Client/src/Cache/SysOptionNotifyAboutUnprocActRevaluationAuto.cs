/*
 * Holds the setting as three values and gives it value equality over all three, with a hash built
 * from the same three values so that equal settings hash alike.
 */
using System;

namespace ralraRex.MetaData.Cache
{
    /// <summary>
    /// Оповещение о необработанных автоматических актах переоценки (системная опция, XML).
    /// </summary>
    [Serializable]
    public class SysOptionNotifyAboutUnprocActRevaluationAuto : IEquatable<SysOptionNotifyAboutUnprocActRevaluationAuto>
    {
        public bool Enabled { get; set; }

        /// <summary>За сколько дней проверять акты.</summary>
        public int CheckPeriod { get; set; }

        /// <summary>Как часто оповещать, минут.</summary>
        public int NotifyPeriod { get; set; }

        public bool Equals(SysOptionNotifyAboutUnprocActRevaluationAuto other)
        {
            return other != null && other.Enabled == Enabled && other.CheckPeriod == CheckPeriod && other.NotifyPeriod == NotifyPeriod;
        }

        public override bool Equals(object obj)
        {
            // An object of any other type becomes null through the cast, and Equals then returns
            // false for it, as it does for null.
            return Equals(obj as SysOptionNotifyAboutUnprocActRevaluationAuto);
        }

        public override int GetHashCode()
        {
            // Example: Enabled true, CheckPeriod 2, NotifyPeriod 1 gives 1 ^ 794 ^ 7919, which is
            // 7668.
            return (Enabled ? 1 : 0) ^ (CheckPeriod * 397) ^ (NotifyPeriod * 7919);
        }
    }
}
