/*
 * Mutable per-user settings that implement IDiadocUserSettings.
 */
using System;
using ralraRex.EDM.Common.Interfaces;

namespace ralraRex.EDM.Common.Settings
{
    /// <summary>
    ///     Настройки пользователя Диадока
    /// </summary>
    public class DiadocUserSettings : IDiadocUserSettings
    {
        /// <summary>
        /// This is the only constructor, so every instance gets a user id here, though the public
        /// setter can still change it later.
        /// </summary>
        public DiadocUserSettings(Guid userId)
        {
            UserId = userId;
        }

        public Guid UserId { get; set; }
        public string PathToSignCert { get; set; }
        public bool IsUseСertificateAuthentication { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string PathToAuthCert { get; set; }
    }
}
