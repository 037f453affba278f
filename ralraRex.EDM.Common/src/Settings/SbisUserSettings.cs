/*
 * Mutable per-user settings that implement ISbisUserSettings.
 */
using System;
using ralraRex.EDM.Common.Interfaces;

namespace ralraRex.EDM.Common.Settings
{
    /// <summary>
    ///     Настройки пользователя СБИС
    /// </summary>
    public class SbisUserSettings : ISbisUserSettings
    {
        /// <summary>
        /// This is the only constructor, so the user id must be supplied when creating an instance,
        /// although the public setter can still change it afterwards.
        /// </summary>
        public SbisUserSettings(Guid userId)
        {
            UserId = userId;
        }

        public Guid UserId { get; set; }
        public string SignCertImprint { get; set; }
        public bool IsUseСertificateAuthentication { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string AuthCertImprint { get; set; }
    }
}
