/*
 * Edits the three settings of the exchange task, the web service address, the user name and the
 * password, each in its own text box. LoadSettings copies the values in, and SaveSettings writes
 * them back into the same settings object. Any text change raises ControlDataChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.EsExchangeTask
{
	/// <summary>
	/// Редактор настроек задачи: адрес веб-службы репликации ЕС, пользователь и пароль.
	/// </summary>
	public class TaskSettingsEditor : UserControl, ITaskSettingsEditor
	{
		private TaskSettings _settings;
		private readonly TextBox tbUrl = new TextBox();
		private readonly TextBox tbUser = new TextBox();
		/// <summary>
		/// UseSystemPasswordChar only masks the characters on screen.
		/// </summary>
		private readonly TextBox tbPassword = new TextBox { UseSystemPasswordChar = true };

		public TaskSettingsEditor()
		{
			AddField("Адрес веб-службы:", tbUrl, 8);
			AddField("Пользователь:", tbUser, 52);
			AddField("Пароль:", tbPassword, 96);
			Name = "TaskSettingsEditor";
			Size = new Size(361, 140);
		}

		private void AddField(string caption, TextBox textBox, int top)
		{
			Controls.Add(new Label { AutoSize = true, Location = new Point(12, top), Text = caption });
			textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// Each box sits 16 pixels under its label, and rows are 44 pixels apart, as set by the
			// top values passed in the constructor.
			textBox.Location = new Point(14, top + 16);
			textBox.Size = new Size(334, 20);
			textBox.TextChanged += (sender, e) =>
			{
				if (ControlDataChanged != null)
					ControlDataChanged(this, e);
			};
			Controls.Add(textBox);
		}

		public void LoadSettings(ITaskSettings settings)
		{
			_settings = (TaskSettings)settings;
			tbUrl.Text = _settings.Url;
			tbUser.Text = _settings.UserName;
			tbPassword.Text = _settings.Password;
		}

		public void SaveSettings()
		{
			_settings.Url = tbUrl.Text;
			_settings.UserName = tbUser.Text;
			_settings.Password = tbPassword.Text;
		}

		public event EventHandler ControlDataChanged;
	}
}
