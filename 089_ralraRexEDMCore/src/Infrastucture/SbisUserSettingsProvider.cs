/*
 * Looks up one user's SBIS settings in the map held by the injected settings provider. When the
 * map is absent or lacks that user, it returns a fresh settings object built for the user id.
 */
using System;
using ralraRex.EDM.Common.Interfaces;
using ralraRex.EDM.Common.Settings;

namespace ralraRex.EDM.Core.Infrastucture
{
    public class SbisUserSettingsProvider : ISbisUserSettingsProvider
    {
        private readonly ISettingsProvider<ISbisSettings> settingsProvider;

        public SbisUserSettingsProvider(ISettingsProvider<ISbisSettings> settingsProvider)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            this.settingsProvider = settingsProvider;
        }

        public ISbisUserSettings GetUserSettings(Guid userId)
        {
            ISbisUserSettings userSettings;
            // Settings is read again on each call, and a default built on a miss isn't stored back
            // into the map.
            if (settingsProvider.Settings.UserSettings == null ||
                !settingsProvider.Settings.UserSettings.TryGetValue(userId, out userSettings))
            {
                return new SbisUserSettings(userId);
            }
            return userSettings;
        }
    }
}
