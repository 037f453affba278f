/*
 * Settings with a plain UserSettings list for binding. The explicit IDiadocSettings.UserSettings
 * turns that list into a dictionary keyed by user id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.EDM.Common.Interfaces;

namespace ralraRex.EDM.Common.Settings
{
    /// <summary>
    ///     Настройки Диадока (хранятся в EDM_ENVIRONMENT в виде JSON)
    /// </summary>
    public class DiadocSettings : IDiadocSettings
    {
        public string ApiUrl { get; set; }
        public string ClientId { get; set; }
        public List<DiadocUserSettings> UserSettings { get; set; }

        IDictionary<Guid, IDiadocUserSettings> IDiadocSettings.UserSettings
        {
            get
            {
                // Rebuilt on every read. A null list gives null. For a repeated UserId the first
                // entry in list order is kept, so ToDictionary never sees a duplicate key.
                return UserSettings == null
                    ? null
                    : UserSettings.GroupBy(s => s.UserId).ToDictionary(g => g.Key, g => (IDiadocUserSettings)g.First());
            }
        }
    }
}
