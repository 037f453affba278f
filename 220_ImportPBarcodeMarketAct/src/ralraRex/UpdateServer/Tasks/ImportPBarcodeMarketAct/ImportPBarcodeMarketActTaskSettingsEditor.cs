// Written for the build: the settings editor was missing from the first commit. The settings hold
// only the source location (Url), which this editor shows and stores.
using System;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.ImportPBarcodeMarketAct
{
	public class ImportPBarcodeMarketActTaskSettingsEditor : UserControl, ITaskSettingsEditor
	{
		private ImportPBarcodeMarketActTaskSettings _settings;

		private readonly TextBox tbUrl = new TextBox();

		public ImportPBarcodeMarketActTaskSettingsEditor()
		{
			var lUrl = new Label { Text = "Адрес файлов акций", Location = new System.Drawing.Point(3, 6), AutoSize = true };
			tbUrl.Location = new System.Drawing.Point(130, 3);
			tbUrl.Width = 300;
			tbUrl.TextChanged += (sender, e) => OnControlDataChanged(EventArgs.Empty);
			Controls.Add(lUrl);
			Controls.Add(tbUrl);
			Size = new System.Drawing.Size(440, 30);
		}

		/// <summary>
		/// Инициализация формы значениями параметров, полученными из хранилища настроек
		/// </summary>
		public void LoadSettings(ITaskSettings settings)
		{
			_settings = (ImportPBarcodeMarketActTaskSettings)settings;
			tbUrl.Text = _settings.Url;
		}

		/// <summary>
		/// Сохранение значение параметров введенных в форму в хранилище настроек
		/// </summary>
		public void SaveSettings()
		{
			_settings.Url = tbUrl.Text;
		}

		/// <summary>
		/// Событие изменения значений контролов
		/// </summary>
		public event EventHandler ControlDataChanged;

		protected virtual void OnControlDataChanged(EventArgs e)
		{
			if (ControlDataChanged != null)
				ControlDataChanged(this, e);
		}
	}
}
