/*
 * Outcome of an online check, with a Russian Description for each value.
 */
using System.ComponentModel;

namespace ralraRex.RegistratorWrapper
{
    public enum EOnlineCheckStatus
    {
        [Description("Прошла успешно")]
        Successfully,
        [Description("Не проводилась")]
        NotDone,
        /// <summary>
        /// Set to 3, so value 2 has no member.
        /// </summary>
        [Description("Прошла не успешно")]
        Unsuccessfully = 3
    }
}
