/*
 * Edits an UpdateKeywordsTaskSettings object: the constructor lists one description per
 * KeywordsDictionary value, LoadSettings copies the object into the combo box and numeric box, and
 * SaveSettings writes them back into that same object. LoadSettings must run before SaveSettings.
 * Any edit in either control raises ControlDataChanged.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.Controls
{
	public partial class UpdateKeywordsSettingsControl : UserControl, ITaskSettingsEditor
	{
		private UpdateKeywordsTaskSettings _settings;

		public event EventHandler ControlDataChanged;

		public UpdateKeywordsSettingsControl()
		{
			InitializeComponent();

			var types = Enum.GetValues(typeof(KeywordsDictionary));

			cbKeywordsDictionary.Items.Clear();
			foreach (KeywordsDictionary type in types)
			{
				cbKeywordsDictionary.Items.Add(new KeywordsDictionaryDescription(type));
			}
			cbKeywordsDictionary.SelectedIndex = 0;
		}

		public void LoadSettings(ITaskSettings settings)
		{
			// Keeps a reference rather than a copy, so SaveSettings changes the caller's object; a
			// settings object of another type makes this cast throw.
			_settings = (UpdateKeywordsTaskSettings)settings;
			cbKeywordsDictionary.SelectedItem = new KeywordsDictionaryDescription(_settings.KeywordsType);
			nbLimit.Value = _settings.Limit;
		}

		public void SaveSettings()
		{
			_settings.KeywordsType = ((KeywordsDictionaryDescription)cbKeywordsDictionary.SelectedItem).Type;
			_settings.Limit = (int)nbLimit.Value;
		}

		protected virtual void OnControlDataChanged(EventArgs e)
		{
			if (ControlDataChanged != null)
			{
				ControlDataChanged(this, e);
			}
		}

		private void cbKeywordsDictionary_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnControlDataChanged(EventArgs.Empty);
		}

		private void nbLimit_ValueChanged(object sender, EventArgs e)
		{
			OnControlDataChanged(EventArgs.Empty);
		}
	}
}
