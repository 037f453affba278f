namespace ralraRex.EDM.Core.Infrastucture
{
    using System;

    using ralraRex.EDM.Common.Interfaces;
    using ralraRex.EDM.Common.Settings;

    /// <summary>
    ///     Provides Diadoc user-specific settings.
    /// </summary>
    public class DiadocUserSettingsProvider : IDiadocUserSettingsProvider
    {
        #region Fields
        private readonly ISettingsProvider<IDiadocSettings> settingsProvider;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DiadocUserSettingsProvider" /> class.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="settingsProvider"/> is null.
        /// </exception>
        public DiadocUserSettingsProvider(ISettingsProvider<IDiadocSettings> settingsProvider)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            this.settingsProvider = settingsProvider;
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>
        /// The <see cref="IDiadocUserSettings"/>.
        /// </returns>
        public IDiadocUserSettings GetUserSettings(Guid userId)
        {
            // Settings are read from the provider on every call, not cached here.
            IDiadocUserSettings userSettings;

            // A missing user dictionary or a user not found in it gives new default settings for
            // that user, never null.
            if (this.settingsProvider.Settings.UserSettings == null ||
                !this.settingsProvider.Settings.UserSettings.TryGetValue(userId, out userSettings))
            {
                return new DiadocUserSettings(userId);
            }

            return userSettings;
        }
        #endregion
    }
}
