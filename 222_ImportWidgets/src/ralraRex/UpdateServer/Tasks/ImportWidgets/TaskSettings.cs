/*
 * Settings for the widget import task, holding only the source URL. The URL is read from and
 * written to a URL XML node and shown as the description. CreateTask builds the Task from the base
 * Context and these settings.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.ImportWidgets
{
	[Serializable]
	public class TaskSettings : BaseTaskSettings, ITaskSettings
	{

		public ITask CreateTask()
		{
			return new Task(Context, this);
		}

		public string DisplayName
		{
			get { return "Импорт виджетов"; }
		}

		public ITaskSettingsEditor Editor
		{
			get { return new TaskSettingsEditor(); }
		}

		public void ReadXml(XmlNode root)
		{
			Url = Utils.GetString(root, "URL");
		}

		public void WriteXml(XmlNode root)
		{
            Utils.AddNode(root, "URL", Url);
		}

		public bool TaskSettingsNeedSave
		{
			get { return false; }
		}

		public string Description
		{
			get { return Url; }
		}

        public string Url { get; set; }
	}
}
