/*
 * Holds the settings of the report-update task, persists them to XML, and decides where the last
 * processed archive number lives based on the update type. For Base that number sits in the shared
 * environment reached through Context, and for Custom it sits in this object. Reading it in File
 * mode throws. ReadXml and WriteXml touch the archive prefix and number only in Custom mode.
 * ReportUpdateTaskTypeDescription maps each update type to a display text and converts types to
 * and from strings.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Common.Tasks.ReportUpdateTask
{
	[Serializable]
	public class ReportUpdateTaskSettings : BaseTaskSettings, ITaskSettings
	{
		private string _remoteUrl;
		private ReportUpdateTaskType _reportUpdateType;
		private string _archivePrefix;
		private int _latestReportArchiveNumber;

		/// <summary>
		/// Reads throw ArgumentOutOfRangeException in File mode, while writes in File mode are
		/// dropped silently because neither branch matches.
		/// </summary>
		public int LatestReportArchiveNumber
		{
			get
			{
				if (ReportUpdateType == ReportUpdateTaskType.Base)
					return Context.Environment.LatestReportArchiveNumber;
				if (ReportUpdateType == ReportUpdateTaskType.Custom)
					return _latestReportArchiveNumber;
				throw new ArgumentOutOfRangeException("ReportUpdateType");
			}
			set
			{
				if (ReportUpdateType == ReportUpdateTaskType.Base)
					Context.Environment.LatestReportArchiveNumber = value;
				if (ReportUpdateType == ReportUpdateTaskType.Custom)
					_latestReportArchiveNumber = value;
			}
		}

		public ReportUpdateTaskSettings()
			: this(ReportUpdateTaskTypeDescription.Default)
		{

		}

		/// <summary>
		/// The remote URL starts null, so a task built from a fresh object skips downloading until
		/// RemoteUrl is set.
		/// </summary>
		public ReportUpdateTaskSettings(ReportUpdateTaskType reportUpdateType)
		{
			_reportUpdateType = reportUpdateType;
			_remoteUrl = null;
		}

		/// <summary>
		/// Passes this object itself, so any archive number the task writes back lands here or in
		/// the environment, depending on the type.
		/// </summary>
		public ITask CreateTask()
		{
			return new ralraRex.UpdateServer.ReportUpdateTask(Context, this);
		}

		public string DisplayName
		{
			get { return "Обновление отчетов"; }
		}

		public ITaskSettingsEditor Editor
		{
			get { throw new Exception("Не доступно"); }
		}

		public void ReadXml(System.Xml.XmlNode root)
		{
			_remoteUrl = Utils.GetString(root, "RemoteUrl");
			var str = Utils.GetString(root, "ReportUpdateType");
			// An absent, empty or unrecognised value falls back to Default, which is File.
			if (!ReportUpdateTaskTypeDescription.TryParse(str, out _reportUpdateType))
				_reportUpdateType = ReportUpdateTaskTypeDescription.Default;
			// Only Custom reads the prefix and number; for Base the number stays in the
			// environment and the mask uses a fixed prefix.
			if (_reportUpdateType == ReportUpdateTaskType.Custom)
			{
				_archivePrefix = Utils.GetString(root, "ArchivePrefix");
				_latestReportArchiveNumber = Utils.GetInt(root, "LatestReportArchiveNumber");
			}
		}

		public void WriteXml(System.Xml.XmlNode root)
		{
			Utils.AddNode(root, "RemoteUrl", _remoteUrl);
			Utils.AddNode(root, "ReportUpdateType", ReportUpdateTaskTypeDescription.ToString(_reportUpdateType));
			if (_reportUpdateType == ReportUpdateTaskType.Custom)
			{
				Utils.AddNode(root, "ArchivePrefix", _archivePrefix);
				Utils.AddNode(root, "LatestReportArchiveNumber", (long)_latestReportArchiveNumber);
			}
		}

		public string RemoteUrl
		{
			get { return _remoteUrl; }
			set { _remoteUrl = value; }
		}


		public string ArchivePrefix
		{
			get { return _archivePrefix; }
			set { _archivePrefix = value; }
		}

		/// <summary>
		/// Builds the archive file mask used both remotely and locally. Base gives "C_*.rar", and
		/// Custom with prefix " R1 " is trimmed to "R1_*.rar". File, or Custom with a null or blank
		/// prefix, gives an empty string, which the archive steps treat as nothing to do.
		/// </summary>
		public string ArchiveMask
		{
			get
			{
				string prefix = string.Empty;
				switch (_reportUpdateType)
				{
					case ReportUpdateTaskType.Base:
						prefix = "C";
						break;
					case ReportUpdateTaskType.Custom:
						prefix = (_archivePrefix ?? string.Empty).Trim();
						break;
				}
				if (!string.IsNullOrEmpty(prefix))
					return string.Format("{0}_*.rar", prefix);
				return string.Empty;
			}
		}

		public ReportUpdateTaskType ReportUpdateType
		{
			get { return _reportUpdateType; }
			set { _reportUpdateType = value; }
		}


		/// <summary>
		/// Only Custom keeps its archive number in this object, so only then must the settings be
		/// written back after a run.
		/// </summary>
		public bool TaskSettingsNeedSave
		{
			get { return ReportUpdateType == ReportUpdateTaskType.Custom; }
		}

		public string Description
		{
			// Building the description throws for any value outside File, Base and Custom.
			get { return new ReportUpdateTaskTypeDescription(_reportUpdateType).Description; }
		}
	}

	public class ReportUpdateTaskTypeDescription
	{
		private readonly string _description;
		private readonly ReportUpdateTaskType _type;

		public ReportUpdateTaskTypeDescription(ReportUpdateTaskType type)
		{
			_type = type;
			switch (_type)
			{
				case ReportUpdateTaskType.File:
					_description = "Отчеты без архива";
					break;
				case ReportUpdateTaskType.Base:
					_description = "Основной архив с отчетами";
					break;
				case ReportUpdateTaskType.Custom:
					_description = "Дополнительный архив с отчетами";
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public ReportUpdateTaskType Type
		{
			get { return _type; }
		}

		public string Description
		{
			get { return _description; }
		}

		public static string ToString(ReportUpdateTaskType type)
		{
			return type.ToString();
		}

		/// <summary>
		/// Parsing ignores case, so "custom" yields Custom. Null or empty input returns false with
		/// result File. Text naming no member makes Enum.Parse throw ArgumentException, which is
		/// caught here and returned as false.
		/// </summary>
		public static bool TryParse(string value, out ReportUpdateTaskType result)
		{
			result = ReportUpdateTaskType.File;

			if (string.IsNullOrEmpty(value))
				return false;

			try
			{
				result = (ReportUpdateTaskType)Enum.Parse(typeof(ReportUpdateTaskType), value, true);
				return true;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		public override string ToString()
		{
			return _description;
		}

		/// <summary>
		/// Two descriptions are equal when their types match; any other object falls back to the
		/// base comparison.
		/// </summary>
		public override bool Equals(object obj)
		{
			var rtd = obj as ReportUpdateTaskTypeDescription;
			if (rtd != null) 
				return rtd._type == this._type;
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Yields each enum value once, as boxed ReportUpdateTaskType values rather than
		/// description objects.
		/// </summary>
		public static System.Collections.IEnumerable List
		{
			get
			{
				return System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Cast<ReportUpdateTaskType>(Enum.GetValues(typeof(ReportUpdateTaskType))));
			}
		}

		public static ReportUpdateTaskType Default
		{
			get
			{
				return ReportUpdateTaskType.File;
			}
		}
	}

}
