/*
 * Editor panel for the settings of the buyer return act import task. LoadSettings copies the
 * folder path, file mask and exact-matching flag from a settings object into the controls, and
 * SaveSettings writes the control values back into that same object. Path and mask edits raise
 * ControlDataChanged so a host can react to changes. LoadSettings must run before SaveSettings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.ImportActReturnFromBuyer
{
	public partial class LoadActReturnFromBuyerSettingsEditor : UserControl, ITaskSettingsEditor
	{
		#region Constructors

		public LoadActReturnFromBuyerSettingsEditor() {
			InitializeComponent();
		}

		#endregion Constructors
		#region Fields

		private LoadActReturnFromBuyerTaskSettings _settings = null;

		#endregion Fields

		#region Methods

		/// <summary>
		/// Инициализация формы значениями параметров, полученными из хранилища настроек
		/// </summary>
		/// <param name="settings">Параметры полученные из хранилища</param>
		public void LoadSettings(ITaskSettings settings) {
			// The cast throws InvalidCastException if any other ITaskSettings type is passed in.
			_settings = (LoadActReturnFromBuyerTaskSettings)settings;
			tbPath.Text = _settings.FileFolderPath;
			tbMask.Text = _settings.FileMask;
			cbExactPositionMatching.Checked = _settings.ExactPositionMatching;
		}
		/// <summary>
		/// Сохранение значение параметров введенных в форму в хранилище настроек
		/// </summary>
		public void SaveSettings() {
			// Writes into the object passed to LoadSettings; before that call _settings is null
			// and this line throws NullReferenceException.
			_settings.FileFolderPath = tbPath.Text;
			_settings.FileMask = tbMask.Text;
			_settings.ExactPositionMatching = cbExactPositionMatching.Checked;
		}

		private void btnOpenFolder_Click(object sender, EventArgs e) {
			FolderBrowserDialog openFolderDialog = new FolderBrowserDialog();
			openFolderDialog.Description = lPath.Text;
			openFolderDialog.SelectedPath = tbPath.Text;
			openFolderDialog.ShowNewFolderButton = true;
			// On cancel the path is left unchanged.
			DialogResult result = openFolderDialog.ShowDialog();
			if (result == DialogResult.OK) {
				tbPath.Text = openFolderDialog.SelectedPath;
				// Setting tbPath.Text already raises the event through TextChanged when the text
				// differs, so handlers can run twice here.
				OnControlDataChanged(EventArgs.Empty);
			}
		}

		#endregion Methods

		#region Events

		#region ControlDataChanged event
		/// <summary>
		/// Событие изменения значений контролов
		/// </summary>
		public event EventHandler ControlDataChanged;
		/// <summary>
		/// Метод, вызывающий обработчики события ControlDataChanged
		/// </summary>
		protected void OnControlDataChanged(EventArgs e) {
			// With no subscribers, raising the event does nothing.
			if (ControlDataChanged != null)
				ControlDataChanged(this, e);
		}
		#endregion ControlDataChanged event

		#region Events handlers

		/// <summary>
		/// Only path and mask edits are wired to the event; toggling the checkbox raises nothing.
		/// </summary>
		private void tbPathOfDataFile_TextChanged(object sender, EventArgs e) {
			OnControlDataChanged(e);
		}

		private void tbDataFileMask_TextChanged(object sender, EventArgs e) {
			OnControlDataChanged(e);
		}

		#endregion Events handlers

		#endregion Events
	}
}
