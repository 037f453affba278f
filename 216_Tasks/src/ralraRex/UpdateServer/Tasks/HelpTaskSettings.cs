/*
 * Holds the help task's settings and builds the task from them: CreateTask wraps this object in a
 * HelpTask, and Editor supplies a new control for editing it. Most other members return fixed
 * values.
 */
using System;
using System.Xml;

namespace ralraRex.UpdateServer.Tasks
	{
	[Serializable]
	public class HelpTaskSettings : BaseTaskSettings, ITaskSettings
		{
		private int _limit;

		public ITask CreateTask()
			{
			return new HelpTask( this );
			}

		public bool StopOnError
			{
			get { return false; }
			}

		public string DisplayName
			{
			get { return "Отправка сообщений в группу технической поддержки."; }
			}

		public int Limit
			{
			get { return _limit; }
			// Stored as given, with no range check.
			set { _limit = value; }
			}

		public ITaskSettingsEditor Editor
			{
			get { return new Controls.HelpSettingsControl(); }
			}

		#region ITaskSettings Members


		public bool TaskSettingsNeedSave
			{
			get { return false; }
			}

		public string Description
			{
			get { return string.Empty; }
			}

		/// <summary>
		/// Both XML methods are empty, so Limit is neither read from nor written to XML here.
		/// </summary>
		public void ReadXml( XmlNode root )
			{
			}

		public void WriteXml( XmlNode root )
			{
			}

		#endregion
		}
	}
