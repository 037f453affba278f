// Written for the build: the settings editor was missing from the first commit. It edits what
// BackupTaskSettings holds: the backup agent (chosen among the connected ones), the database, the
// backup folder and how old copies are cleared.
using System;
using System.Windows.Forms;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer.Tasks.Controls
{
	/// <summary>
	/// Edits BackupTaskSettings through five labelled rows. Every row's TextChanged raises
	/// ControlDataChanged, and changing the agent text refills the database list from that agent.
	/// </summary>
	public class BackupTaskSettingsEditor : UserControl, ITaskSettingsEditor
	{
		/// <summary>
		/// May be null; then the agent list stays empty and no databases are offered.
		/// </summary>
		private readonly IJobContext _context;
		private BackupTaskSettings _settings;

		private readonly ComboBox cbAgent = new ComboBox();
		private readonly ComboBox cbDbName = new ComboBox();
		private readonly TextBox tbBackupFolder = new TextBox();
		private readonly ComboBox cbRoll = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		/// <summary>
		/// The maximum is int.MaxValue, so the value always fits the int cast in SaveSettings.
		/// </summary>
		private readonly NumericUpDown nudUnit = new NumericUpDown { Maximum = int.MaxValue };

		public BackupTaskSettingsEditor(IJobContext context)
		{
			_context = context;
			cbRoll.Items.AddRange(BackupTaskRollDescription.All);
			AddRow(0, "Агент", cbAgent);
			AddRow(1, "База данных", cbDbName);
			AddRow(2, "Каталог копий", tbBackupFolder);
			AddRow(3, "Очистка", cbRoll);
			AddRow(4, "Значение", nudUnit);
			cbAgent.TextChanged += (sender, e) => FillDatabases();
			nudUnit.ValueChanged += (sender, e) => OnControlDataChanged(EventArgs.Empty);
			Size = new System.Drawing.Size(420, 140);
		}

		private void AddRow(int row, string text, Control control)
		{
			// Rows are 26 pixels apart, with labels at x 3 and inputs at x 110 and 300 wide; row
			// 2, for example, puts its input at y 55.
			Controls.Add(new Label { Text = text, Location = new System.Drawing.Point(3, 6 + row * 26), AutoSize = true });
			control.Location = new System.Drawing.Point(110, 3 + row * 26);
			control.Width = 300;
			control.TextChanged += (sender, e) => OnControlDataChanged(EventArgs.Empty);
			Controls.Add(control);
		}

		/// <summary>
		/// Подключенный агент резервного копирования с заданным id, иначе null
		/// </summary>
		private BackupAgentUpdateHostClientWrapper2 FindAgent(string id)
		{
			if (_context == null)
				return null;
			// Works on a snapshot of the client collection and returns only a connected backup
			// agent whose ClientId equals id exactly.
			foreach (HostClientWrapper client in _context.ClientCollection.ToArray())
			{
				var agent = client as BackupAgentUpdateHostClientWrapper2;
				if (agent != null && client.Connected && agent.ClientId == id)
					return agent;
			}
			return null;
		}

		private void FillDatabases()
		{
			// The list is cleared first, so an agent that is unknown or not connected leaves the
			// database list empty.
			cbDbName.Items.Clear();
			var agent = FindAgent(cbAgent.Text);
			if (agent != null)
				cbDbName.Items.AddRange(agent.ConfiguredDatabases());
		}

		public void LoadSettings(ITaskSettings settings)
		{
			_settings = (BackupTaskSettings)settings;
			cbAgent.Items.Clear();
			if (_context != null)
			{
				foreach (HostClientWrapper client in _context.ClientCollection.ToArray())
				{
					var agent = client as BackupAgentUpdateHostClientWrapper2;
					if (agent != null && client.Connected)
						cbAgent.Items.Add(agent.ClientId);
				}
			}
			// The agent is set before the database, so its TextChanged has already refilled the
			// database list.
			cbAgent.Text = _settings.BackupAgentId;
			cbDbName.Text = _settings.DbName;
			tbBackupFolder.Text = _settings.BackupFolder;
			// FindIndex returns -1 when the saved Roll has no description, which leaves no item
			// selected; SaveSettings then keeps the old Roll.
			cbRoll.SelectedIndex = Array.FindIndex(BackupTaskRollDescription.All, d => d.Roll == _settings.Roll);
			// NumericUpDown rejects values below its Minimum, which is 0 by default, so a negative
			// Unit is shown as 0.
			nudUnit.Value = Math.Max(0, _settings.Unit);
		}

		public void SaveSettings()
		{
			_settings.BackupAgentId = cbAgent.Text;
			_settings.DbName = cbDbName.Text;
			_settings.BackupFolder = tbBackupFolder.Text;
			if (cbRoll.SelectedItem != null)
				_settings.Roll = ((BackupTaskRollDescription)cbRoll.SelectedItem).Roll;
			_settings.Unit = (int)nudUnit.Value;
		}

		public event EventHandler ControlDataChanged;

		protected virtual void OnControlDataChanged(EventArgs e)
		{
			if (ControlDataChanged != null)
				ControlDataChanged(this, e);
		}
	}
}
