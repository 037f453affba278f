/*
 * Read-only settings for one user: signing and authentication certificate imprints, a login and
 * password, and a flag that selects certificate authentication.
 */
using System;

namespace ralraRex.EDM.Common.Interfaces
{
    /// <summary>
    ///     Настройки пользователя СБИС
    /// </summary>
    public interface ISbisUserSettings
    {
        Guid UserId { get; }
        string SignCertImprint { get; }
        bool IsUseСertificateAuthentication { get; }
        string Login { get; }
        string Password { get; }
        string AuthCertImprint { get; }
    }
}
