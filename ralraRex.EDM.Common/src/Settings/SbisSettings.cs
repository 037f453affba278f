/*
 * Operator settings with a plain UserSettings list for binding. The explicit
 * ISbisSettings.UserSettings turns that list into a dictionary keyed by user id. The proxy and
 * logging fields are plain properties with no checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.EDM.Common.Interfaces;

namespace ralraRex.EDM.Common.Settings
{
    /// <summary>
    ///     Настройки СБИС (хранятся в EDM_ENVIRONMENT в виде JSON)
    /// </summary>
    public class SbisSettings : ISbisSettings
    {
        public string Url { get; set; }
        public bool IsUseExtendedLogging { get; set; }
        public string ExtendedLoggingPath { get; set; }
        public bool IsUseProxy { get; set; }
        public string ProxyAddress { get; set; }
        public string ProxyLogin { get; set; }
        public string ProxyPassword { get; set; }
        public List<SbisUserSettings> UserSettings { get; set; }

        IDictionary<Guid, ISbisUserSettings> ISbisSettings.UserSettings
        {
            get
            {
                // A new dictionary is built on every access, so changes made to it never reach the
                // list. A null list gives null. For a repeated UserId the first entry in list
                // order wins, which avoids the duplicate-key exception that ToDictionary would
                // otherwise throw.
                return UserSettings == null
                    ? null
                    : UserSettings.GroupBy(s => s.UserId).ToDictionary(g => g.Key, g => (ISbisUserSettings)g.First());
            }
        }
    }
}
