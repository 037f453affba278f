/*
 * Holds the one setting of the ISG revaluation import, the source URL, stores it under an XML node
 * named URL, and creates the Task that uses it.
 */
using ralraRex.MetaData.Core;
using System.Xml;
using System;
using System.Text;

namespace ralraRex.UpdateServer.Tasks.ImportRevaluationIsgRequest
{
	[Serializable]
	public class TaskSettings : BaseTaskSettings, ITaskSettings
	{
		public ITask CreateTask()
		{
			// Passes its own instance, so Task reads Url from these settings.
			return new Task( Context, this );
		}

		public string DisplayName
		{
			get
			{
				return "Импорт заявок на переоценку по ИСГ";
			}
		}

		public ITaskSettingsEditor Editor
		{
			get
			{
				return new TaskSettingsEditor( );
			}
		}

		public void ReadXml( XmlNode root )
		{
			// Reads the same "URL" node that WriteXml writes, so settings round-trip through XML.
			this.Url = Utils.GetString( root, "URL" );
		}

		public void WriteXml( XmlNode root )
		{
			Utils.AddNode( root, "URL", this.Url );
		}

		public bool TaskSettingsNeedSave
		{
			get { return false; }
		}

		public string Description
		{
			// The description shown for the task is just its source URL.
			get { return Url; }
		}

		public string Url { get; set; }
	}
}
