/*
 * Settings contract with explicit saving and resetting of cached changes.
 */
namespace ralraRex.BackupAgent {
	public interface IBackupAgentCachedSettings : IBackupAgentSettings {
		void SaveSettings();
		void ResetSettings();
	}
}
