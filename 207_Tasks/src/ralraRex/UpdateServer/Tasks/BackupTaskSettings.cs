/*
 * Holds and persists the settings of the database backup task: agent id, database name, target
 * folder, pruning rule and its limit. The host reads and writes them as XML and shows Description
 * in its lists. It calls CreateTask to build a BackupTask that shares this settings object and the
 * base Context.
 */
using System;
using System.Xml;
using ralraRex.UpdateServer.Common;
using ralraRex.UpdateServer.Tasks.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks
{
	[Serializable]
	public class BackupTaskSettings: BaseTaskSettings, ITaskSettings
	{
		private string _backupFolder;

		private BackupTaskRoll _roll;

		private int _unit;

		private string _backupAgentId;

		private string _dbName;

		public ITask CreateTask()
		{
			return new BackupTask(base.Context, this);
		}

		/// <summary>
		/// Tells the host to stop the job when this task fails.
		/// </summary>
		public bool StopOnError
		{
			get { return true; }
		}

		public string DisplayName
		{
			get { return "Резервное копирование БД"; }
		}

		public ITaskSettingsEditor Editor
		{
			// A new editor is built on every access.
			get { return new BackupTaskSettingsEditor(base.Context); }
		}

		public string BackupFolder
		{
			get { return _backupFolder; }
			set { _backupFolder = value; }
		}

		public string BackupAgentId
		{
			get { return _backupAgentId; }
			set { _backupAgentId = value; }
		}

		public string DbName
		{
			get { return _dbName; }
			set { _dbName = value; }
		}

		public BackupTaskRoll Roll
		{
			get { return _roll; }
			set { _roll = value; }
		}

		public int Unit
		{
			get { return _unit; }
			set { _unit = value; }
		}

		public void ReadXml(System.Xml.XmlNode root)
		{
			_backupAgentId = Utils.GetString(root, "BackupAgentId");
			_dbName = Utils.GetString(root, "DbName");
			_backupFolder = Utils.GetString(root, "BackupFolder");
			// The roll is stored as the text produced by BackupTaskRollDescription, not as the
			// enum's own name or number.
			BackupTaskRollDescription.TryParse(Utils.GetString(root, "Roll"), out _roll);
			// Unit is kept under the element "taskRoll", matching WriteXml, so renaming only one
			// side loses the value.
			_unit = Utils.GetInt(root, "taskRoll");
		}

		public void WriteXml(System.Xml.XmlNode root)
		{
			Utils.AddNode(root, "BackupAgentId", _backupAgentId);
			Utils.AddNode(root, "DbName", _dbName);
			Utils.AddNode(root, "BackupFolder", _backupFolder);
			Utils.AddNode(root, "Roll", BackupTaskRollDescription.ToString(_roll));
			// Written as a long but read back with GetInt.
			Utils.AddNode(root, "taskRoll", (long)_unit);
		}

		public bool TaskSettingsNeedSave
		{
			get { return false; }
		}

		public string Description
		{
			get
			{
				var agentId = String.IsNullOrEmpty(BackupAgentId) ? "<агент не выбран>" : BackupAgentId;
				var dbName = String.IsNullOrEmpty(DbName) ? "<БД не выбрана>" : DbName;
				var backupFolder = "<каталог не задан>";
				if (!String.IsNullOrEmpty(_backupFolder))
				{
					backupFolder = _backupFolder;
				}
				// Yields "<db> на <agent> в <folder>", with placeholders in place of empty values.
				return String.Format("{0} на {1}", dbName, agentId) + " в " + backupFolder;
			}
		}
	}
}
