/*
 * Edits the settings for loading outgoing invoices: the folder with data files, the file mask and
 * whether to create the typical route. Every input reports changes through control_Changed to
 * ControlDataChanged. The "..." button picks the folder with a folder browser dialog.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.LoadInvoiceOutTask
{
	/// <summary>
	/// Редактор настроек загрузки расходных накладных: каталог с файлами, маска файлов и
	/// создание типового маршрута.
	/// </summary>
	public class LoadInvoiceOutSettingsEditor : UserControl, ITaskSettingsEditor
	{
		private LoadInvoiceOutTaskSettings _settings;
		private Label lPath;
		private TextBox tbPath;
		private Button btnOpenFolder;
		private Label lMask;
		private TextBox tbMask;
		private CheckBox cbCreateTypalRouteRound;

		public LoadInvoiceOutSettingsEditor()
		{
			InitializeComponent();
		}

		public void LoadSettings(ITaskSettings settings)
		{
			_settings = (LoadInvoiceOutTaskSettings)settings;
			tbPath.Text = _settings.PathOfDataFile;
			tbMask.Text = _settings.DataFileMask;
			cbCreateTypalRouteRound.Checked = _settings.CreateTypalRouteRound;
		}

		public void SaveSettings()
		{
			_settings.PathOfDataFile = tbPath.Text;
			_settings.DataFileMask = tbMask.Text;
			_settings.CreateTypalRouteRound = cbCreateTypalRouteRound.Checked;
		}

		public event EventHandler ControlDataChanged;

		private void OnControlDataChanged(EventArgs e)
		{
			if (ControlDataChanged != null)
			{
				ControlDataChanged(this, e);
			}
		}

		private void btnOpenFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			// The dialog starts at the folder already typed and shows the label's text as its
			// description.
			dlg.Description = lPath.Text;
			dlg.SelectedPath = tbPath.Text;
			dlg.ShowNewFolderButton = true;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Assigning the text raises TextChanged, so a folder picked here is reported just
				// like a typed one.
				tbPath.Text = dlg.SelectedPath;
			}
		}

		private void control_Changed(object sender, EventArgs e)
		{
			OnControlDataChanged(e);
		}

		private void InitializeComponent()
		{
			lPath = new Label();
			tbPath = new TextBox();
			btnOpenFolder = new Button();
			lMask = new Label();
			tbMask = new TextBox();
			cbCreateTypalRouteRound = new CheckBox();
			SuspendLayout();
			lPath.AutoSize = true;
			lPath.Location = new System.Drawing.Point(12, 17);
			lPath.Text = "Путь к файлам с данными расходных накладных";
			tbPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbPath.Location = new System.Drawing.Point(14, 33);
			tbPath.Size = new System.Drawing.Size(312, 20);
			tbPath.TextChanged += control_Changed;
			btnOpenFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnOpenFolder.Location = new System.Drawing.Point(330, 32);
			btnOpenFolder.Size = new System.Drawing.Size(22, 21);
			btnOpenFolder.Text = "...";
			btnOpenFolder.Click += btnOpenFolder_Click;
			lMask.AutoSize = true;
			lMask.Location = new System.Drawing.Point(13, 59);
			lMask.Text = "Маска файла:";
			tbMask.Location = new System.Drawing.Point(14, 77);
			tbMask.Size = new System.Drawing.Size(194, 20);
			tbMask.TextChanged += control_Changed;
			cbCreateTypalRouteRound.AutoSize = true;
			cbCreateTypalRouteRound.Location = new System.Drawing.Point(16, 110);
			cbCreateTypalRouteRound.Text = "Создавать типовой маршрут";
			cbCreateTypalRouteRound.CheckedChanged += control_Changed;
			Controls.Add(lPath);
			Controls.Add(tbPath);
			Controls.Add(btnOpenFolder);
			Controls.Add(lMask);
			Controls.Add(tbMask);
			Controls.Add(cbCreateTypalRouteRound);
			Name = "LoadInvoiceOutSettingsEditor";
			Size = new System.Drawing.Size(361, 140);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
