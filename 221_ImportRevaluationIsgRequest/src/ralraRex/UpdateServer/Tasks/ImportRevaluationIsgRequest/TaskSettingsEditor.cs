/*
 * Edits the one setting of the import task, the download manager folder, in a single text box.
 * LoadSettings fills the box, SaveSettings writes it back, and every text change raises
 * ControlDataChanged.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.ImportRevaluationIsgRequest
{
	/// <summary>
	/// Редактор настроек задачи: каталог менеджера загрузок, из которого берутся файлы.
	/// </summary>
	public class TaskSettingsEditor : UserControl, ITaskSettingsEditor
	{
		private TaskSettings _settings;
		private Label lUrl;
		private TextBox tbUrl;

		public TaskSettingsEditor()
		{
			InitializeComponent();
		}

		public void LoadSettings(ITaskSettings settings)
		{
			_settings = (TaskSettings)settings;
			// Setting the text here also raises ControlDataChanged through tbUrl_TextChanged.
			tbUrl.Text = _settings.Url;
		}

		public void SaveSettings()
		{
			_settings.Url = tbUrl.Text;
		}

		public event EventHandler ControlDataChanged;

		private void tbUrl_TextChanged(object sender, EventArgs e)
		{
			if (ControlDataChanged != null)
			{
				ControlDataChanged(this, e);
			}
		}

		private void InitializeComponent()
		{
			lUrl = new Label();
			tbUrl = new TextBox();
			SuspendLayout();
			lUrl.AutoSize = true;
			lUrl.Location = new System.Drawing.Point(12, 17);
			lUrl.Text = "Каталог менеджера загрузок:";
			tbUrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbUrl.Location = new System.Drawing.Point(14, 33);
			tbUrl.Size = new System.Drawing.Size(334, 20);
			tbUrl.TextChanged += tbUrl_TextChanged;
			Controls.Add(lUrl);
			Controls.Add(tbUrl);
			Name = "TaskSettingsEditor";
			Size = new System.Drawing.Size(361, 70);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
