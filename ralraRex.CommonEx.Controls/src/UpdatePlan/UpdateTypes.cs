using System;

namespace ralraRex.CommonEx.UpdatePlan
{
    /// <summary>
    /// Шаг обновления аптеки по плану (UPDATE_STEP.STEP); синонимы равны своему шагу.
    /// </summary>
    public enum UpdateStepType
    {
        Query = 0,
        Download = 1,
        Verification = 2,
        Check = Verification,
        Informing = 3,
        Inform = Informing,
        UpgradeProcess = 4,
        Update = UpgradeProcess,
        Copy = 5,
        Reset = 6,
        UpdateHostService = 7,
        Failure = 8,
        Error = Failure
    }

    /// <summary>
    /// Состояние плана обновления у аптеки (UPDATE_PLAN_CONTRACTOR.STATUS, UPDATE_PLAN.LAST_STATUS).
    /// </summary>
    public enum UpdateStatusType
    {
        None = 0,
        Delivered = 1,
        RedayForUpdate = 2,
        Complite = 3,
        Unsuccessed = 4,
        /// <summary>Новый план (UPDATE_PLAN.LAST_STATUS): его можно править и принять в работу.</summary>
        New = 5,
        Failure = 6,
        /// <summary>План принят в работу (UPDATE_PLAN.LAST_STATUS).</summary>
        Accepted = 7
    }

    /// <summary>
    /// Версия базы или программы с датой её выпуска.
    /// </summary>
    public interface IDatedVersionNumber
    {
        Version Version { get; }

        DateTime VersionDate { get; }
    }

    /// <summary>
    /// План обновления неверен или не выполним.
    /// </summary>
    [Serializable]
    public class UpdatePlanException : Exception
    {
        public UpdatePlanException(string message)
            : base(message)
        {
        }

        public UpdatePlanException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public static class UpdatePlanExtensions
    {
        /// <summary>
        /// Версии из строки плана ("5.1.2; 5.1.3"), без пустых.
        /// </summary>
        public static string[] ParseVersionString(this string versions)
        {
            if (string.IsNullOrEmpty(versions))
                return new string[0];
            return Array.ConvertAll(versions.Split(new[] { ';', ',', ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries), v => v.Trim());
        }
    }
}
