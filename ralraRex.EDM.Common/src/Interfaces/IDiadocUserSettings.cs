/*
 * Read-only settings for one user, keyed by UserId: a signing certificate path, an authentication
 * certificate path, a login and password, and a flag that selects certificate authentication.
 */
using System;

namespace ralraRex.EDM.Common.Interfaces
{
    /// <summary>
    ///     Настройки пользователя Диадока
    /// </summary>
    public interface IDiadocUserSettings
    {
        Guid UserId { get; }
        string PathToSignCert { get; }
        bool IsUseСertificateAuthentication { get; }
        string Login { get; }
        string Password { get; }
        string PathToAuthCert { get; }
    }
}
