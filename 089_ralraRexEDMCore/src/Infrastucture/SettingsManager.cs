/*
 * Stores named settings objects as JSON strings through an environment data manager and loads each
 * one lazily on first read. The base constructor calls the virtual CreateLazy, which the derived
 * manager overrides to build one Lazy per settings kind, each keyed by a fixed name. GetSettings
 * deserializes the stored string or falls back to a new instance. SetSettings serializes and
 * writes the value back but leaves the Lazy fields alone, so a value already loaded keeps
 * returning the old object for the life of this manager.
 */
using ralraRex.EDM.Common.Interfaces;
using ralraRex.EDM.Common.Settings;
using ralraRex.EDM.Data.Interfaces;
using Newtonsoft.Json;
using System;

namespace ralraRex.EDM.Core.Infrastucture
{
    public class SettingsManagerBase
    {
        private readonly IEnvironmentDataManager environmentDataManager;

        public SettingsManagerBase(IEnvironmentDataManager environmentDataManager)
        {
            if (environmentDataManager == null)
            {
                throw new ArgumentNullException("environmentDataManager");
            }

            this.environmentDataManager = environmentDataManager;

            // Runs the derived override during base construction. In SettingsManager the Lazy
            // fields are still null at this point, which CreateLazy<T> treats as a reason to build
            // a new Lazy.
            CreateLazyInternal();
		    }

		    private void CreateLazyInternal()
		    {
		        CreateLazy();
		    }

		    protected virtual void CreateLazy()
		    {
		    }

		    /// <summary>
		    /// Returns the given Lazy unchanged if it exists and hasn't loaded yet. Otherwise it
		    /// builds a new Lazy that reads settingsName, so passing a loaded Lazy forces a fresh
		    /// read on the next access.
		    /// </summary>
		    protected Lazy<T> CreateLazy<T>(Lazy<T> lazy, string settingsName) where T : new()
        {
            if (lazy == null || lazy.IsValueCreated)
            {
                lazy = new Lazy<T>(() => GetSettings<T>(settingsName));
            }

            return lazy;
        }

        protected T GetSettings<T>(string settingsName) where T : new()
        {
            var str = environmentDataManager.GetValue(settingsName);
            if (str != null)
            {
                // A stored JSON literal null deserializes to null for a reference type, not to a
                // new T.
                return JsonConvert.DeserializeObject<T>(str);
            }

            // For a reference type default(T) is null, so a new T() is returned. For a value type
            // default(T) itself is returned.
            return default(T) != null ? default(T) : new T();
        }

        protected void SetSettings<T>(T obj, string settingsName)
        {
            // Overwrites the stored string under settingsName. Lazy values that have already
            // loaded aren't refreshed by this write.
            string str = JsonConvert.SerializeObject(obj);
            environmentDataManager.SetValue(settingsName, str);
        }
    }

    /// <summary>
    /// Serves as both the SBIS and the Diadoc settings provider and also exposes typed properties.
    /// Each name constant below is the storage key for one settings kind.
    /// </summary>
    public class SettingsManager : SettingsManagerBase, ISettingsProvider<ISbisSettings>, ISettingsProvider<IDiadocSettings>
    {
        const string StartupSettingsName = "StartupSettings";
        const string DiadocSettingsName = "DiadocSettings";
        const string SbisSettingsName = "SbisSettings";
        const string RemoteSigningSettingsName = "RemoteSigningSettings";

        public SettingsManager(IEnvironmentDataManager environmentDataManager) : base(environmentDataManager)
        {
        }

        /// <summary>
        /// Assigned only by CreateLazy while the base constructor runs.
        /// </summary>
        private Lazy<DiadocSettings> diadocSettings;
        private Lazy<SbisSettings> sbisSettings;

        private Lazy<StartupSettings> startupSettings;
        private Lazy<EdmApiClientSettings> remoteSigningSettings;

        #region route settings
        /// <summary>
        /// The first read of each property deserializes from storage, so errors in a stored string
        /// surface here. Later reads return the same object.
        /// </summary>
        public StartupSettings StartupSettings
        {
            get
            {
                return startupSettings.Value;
            }
        }

        public EdmApiClientSettings RemoteSigningSettings
        {
            get
            {
                return remoteSigningSettings.Value;
            }
        }
        
        public DiadocSettings DiadocSettings
        {
            get
            {
                return diadocSettings.Value;
            }
        }

        public SbisSettings SbisSettings
        {
            get
            {
                return sbisSettings.Value;
            }
        }
        #endregion

        #region ISettingsProvider<ISbisSettings, IDiadocSettings>

        /// <summary>
        /// Explicit implementations let one object act as both provider types. Each returns the
        /// same cached instance as the matching typed property.
        /// </summary>
        ISbisSettings ISettingsProvider<ISbisSettings>.Settings
        {
            get { return SbisSettings; }
        }

        IDiadocSettings ISettingsProvider<IDiadocSettings>.Settings
        {
            get { return DiadocSettings; }
        }

        #endregion

        #region CreateSettings

        protected override void CreateLazy()
        {
            startupSettings = CreateLazy<StartupSettings>(startupSettings, StartupSettingsName);
            remoteSigningSettings = CreateLazy<EdmApiClientSettings>(remoteSigningSettings, RemoteSigningSettingsName);
            diadocSettings = CreateLazy<DiadocSettings>(diadocSettings, DiadocSettingsName);
            sbisSettings = CreateLazy<SbisSettings>(sbisSettings, SbisSettingsName);
        }
		        
        #endregion

        #region SetSettings

        /// <summary>
        /// Overloads pick the storage key from the argument type.
        /// </summary>
        public void SetSettings(StartupSettings settings)
        {
            SetSettings<StartupSettings>(settings, StartupSettingsName);
        }

        public void SetSettings(EdmApiClientSettings settings)
        {
            SetSettings<EdmApiClientSettings>(settings, RemoteSigningSettingsName);
        }
        public void SetSettings(DiadocSettings settings)
        {
            SetSettings<DiadocSettings>(settings, DiadocSettingsName);
        }
        public void SetSettings(SbisSettings settings)
        {
            SetSettings<SbisSettings>(settings, SbisSettingsName);
        }
        #endregion
    }
}
