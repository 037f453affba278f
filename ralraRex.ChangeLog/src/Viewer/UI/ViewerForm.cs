/*
 * Shows in a grid the change log entries of the entity type chosen in a drop-down list, reading at
 * most MaxRecords of them through an IChangeLogReader. RegisterType keeps a list aligned index for
 * index with the combo box items, so the selected index maps back to a Type. Changing the
 * selection reloads the grid only once the form is visible, and LoadData can also be called
 * directly. A reader passed to the constructor is used as given; otherwise GetReader tries once,
 * on the first load, to build one from application configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;
using ralraRex.ChangeLog.Mongo;
using ralraRex.Serialization;

namespace ralraRex.ChangeLog.Viewer.UI
{
	/// <summary>
	/// История изменений: the change log entries of one registered entity type, newest first, with
	/// the time, the action, the user, the computer and the entity's saved data. Without a reader
	/// the log is read from MongoDB when that is the configured sink.
	/// </summary>
	public class ViewerForm : Form
	{
		/// <summary>
		/// Passed as the record limit to the reader on every load.
		/// </summary>
		public const int MaxRecords = 1000;

		private readonly ComboBox typeBox;
		private readonly DataGridView grid;
		private readonly Label statusLabel;
		private readonly List<KeyValuePair<Type, string>> types = new List<KeyValuePair<Type, string>>();
		private IChangeLogReader reader;
		/// <summary>
		/// True once a reader is known or the configuration has been checked, so GetReader consults
		/// the configuration at most once.
		/// </summary>
		private bool readerResolved;

		public ViewerForm()
			: this(null)
		{
		}

		public ViewerForm(IChangeLogReader reader)
		{
			this.reader = reader;
			readerResolved = reader != null;

			Text = "История изменений";
			Width = 900;
			Height = 600;

			typeBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
			// Selecting an index while the form is still hidden, for example through SelectedType
			// before Show, does not read the log.
			typeBox.SelectedIndexChanged += delegate { if (Visible) LoadData(); };
			grid = new DataGridView
			{
				Dock = DockStyle.Fill,
				ReadOnly = true,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells
			};
			statusLabel = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 20 };
			// The Fill grid is added first so that, in Windows Forms docking order, it takes the
			// space left between the top combo box and the bottom label.
			Controls.Add(grid);
			Controls.Add(typeBox);
			Controls.Add(statusLabel);
		}

		/// <summary>
		/// Offers an entity type for viewing under the given name.
		/// </summary>
		public void RegisterType(Type type, string displayName)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			types.Add(new KeyValuePair<Type, string>(type, displayName ?? type.Name));
			typeBox.Items.Add(displayName ?? type.Name);
		}

		public Type SelectedType
		{
			get { return typeBox.SelectedIndex < 0 ? null : types[typeBox.SelectedIndex].Key; }
			set
			{
				// An unregistered type, null included, throws ArgumentException; for a type
				// registered twice the first entry is selected.
				int index = types.FindIndex(pair => pair.Key == value);
				if (index < 0)
					throw new ArgumentException("Тип " + value + " не зарегистрирован");
				typeBox.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Whether the user may choose another type.
		/// </summary>
		public bool IsTypeEnabled
		{
			get { return typeBox.Enabled; }
			set { typeBox.Enabled = value; }
		}

		/// <summary>
		/// The rows shown, one per entry.
		/// </summary>
		public DataTable Data
		{
			get { return grid.DataSource as DataTable; }
		}

		public string Status
		{
			get { return statusLabel.Text; }
		}

		/// <summary>
		/// Reads the entries of the selected type and shows them.
		/// </summary>
		public void LoadData()
		{
			DataTable table = new DataTable("LogRecords");
			table.Columns.Add("Изменено", typeof(DateTime));
			table.Columns.Add("Действие", typeof(string));
			table.Columns.Add("Пользователь", typeof(string));
			table.Columns.Add("Компьютер", typeof(string));
			table.Columns.Add("Данные", typeof(string));

			Type type = SelectedType;
			IChangeLogReader logReader = GetReader();
			// The table with its columns is bound to the grid even when nothing can be read, so
			// the grid is emptied and the status label explains why.
			if (type == null)
				statusLabel.Text = "Не выбран тип объектов";
			else if (logReader == null)
				statusLabel.Text = "Журнал изменений не хранится в MongoDB и не может быть прочитан";
			else
			{
				ZipSerializer serializer = new ZipSerializer(new JsonSerializer());
				IList<LogRecord> records = logReader.Read(type.FullName, MaxRecords);
				foreach (LogRecord record in records)
				{
					// Change times are taken as UTC and shown in local time; a missing user, host
					// or container leaves that cell empty.
					table.Rows.Add(
						DateTime.SpecifyKind(record.ChangedLocalUtc, DateTimeKind.Utc).ToLocalTime(),
						GetChangeTypeText(record.ChangeType),
						record.User == null ? null : record.User.AppHumanName,
						record.Host == null ? null : record.Host.MachineName,
						record.Container == null ? null : serializer.DeserializeContainer(record.Container).Content);
				}
				statusLabel.Text = string.Format("Записей: {0}", records.Count);
			}
			grid.DataSource = table;
		}

		public static string GetChangeTypeText(ChangeType changeType)
		{
			switch (changeType)
			{
				case ChangeType.Save:
					return "Создание";
				case ChangeType.Modify:
					return "Изменение";
				case ChangeType.Delete:
					return "Удаление";
				default:
					// Values without a Russian caption are shown by their enum name.
					return changeType.ToString();
			}
		}

		private IChangeLogReader GetReader()
		{
			if (!readerResolved)
			{
				// Set before the configuration is loaded, so a failing load or a sink other than
				// MongoDB is not retried and every later load reports that the log cannot be read.
				readerResolved = true;
				AppConfigChangeLogConfiguration configuration = new AppConfigChangeLogConfiguration();
				configuration.Load();
				if (configuration.LogWriter == TypeLogWriter.MongoDb)
				{
					AppConfigMongoConfiguration mongoConfiguration = new AppConfigMongoConfiguration();
					mongoConfiguration.Load();
					reader = new MongoWriter(mongoConfiguration);
				}
			}
			return reader;
		}
	}
}
