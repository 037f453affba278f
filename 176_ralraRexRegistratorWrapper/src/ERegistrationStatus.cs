/*
 * Registration status of a marking code, where Registered is 0 and Unregistered is 1.
 */
using System.ComponentModel;

namespace ralraRex.RegistratorWrapper
{
    public enum ERegistrationStatus
    {
        [Description("КМ зарегистрирован")]
        Registered,
        [Description("КМ не зарегистрирован")]
        Unregistered
    }
}
