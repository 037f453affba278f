/*
 * Wraps the given settings in a CachedAppSettings before passing them to the base class, so base
 * reads and writes go through that cache, which SaveSettings and ResetSettings then act on.
 */
using ralraRex.Hosts;

namespace ralraRex.BackupAgent {
	public class BackupAgentCachedSettings :
		BackupAgentSettings,
		IBackupAgentCachedSettings {
		public BackupAgentCachedSettings(IAppSettings settings)
			: base(new CachedAppSettings(settings)) {
		}

		#region Implementation of IBackupAgentCachedSettings
		public void SaveSettings() {
			((CachedAppSettings)Settings).SaveSettings();
		}

		public void ResetSettings() {
			((CachedAppSettings)Settings).ResetSettings();
		}
		#endregion
	}
}
