/*
 * Holds the settings for a goods YML unload task, an access point id and a remote file name, which
 * ReadXml and WriteXml persist as XML nodes and CreateTask hands to the task it builds.
 */
using System;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.GoodsYmlUnload 
{
	[Serializable]
	public class GoodsYmlUnloadTaskSettings : BaseTaskSettings, ITaskSettings
	{
		private long _accessPointId;
		private string _remoteFileName;

		public long AccessPointId
		{
			get { return _accessPointId; }
			set { _accessPointId = value; }
		}

		public string RemoteFileName
		{
			get { return _remoteFileName; }
			set { _remoteFileName = value; }
		}

		#region ITaskSettings Members

		/// <summary>
		/// Returns false whatever the property values are.
		/// </summary>
		public bool TaskSettingsNeedSave
		{
			get { return false; }
		}

		public string Description
		{
			get { return String.Empty; }
		}

		public ITask CreateTask()
		{
			return new GoodsYmlUnloadTask(this);
		}

		public string DisplayName
		{
			get { return "Выгрузка номенклатуры YML"; }
		}

		/// <summary>
		/// Each read of this property creates a new editor control.
		/// </summary>
		public ITaskSettingsEditor Editor
		{
			get { return new GoodsYmlUnloadTaskSettingsControl(); }
		}

		/// <summary>
		/// The node names here must match those written in WriteXml, or saved settings will not
		/// load back.
		/// </summary>
		public void ReadXml(XmlNode root)
		{
			AccessPointId = Utils.GetLong(root, "AccessPointId");
			RemoteFileName = Utils.GetString(root, "RemoteFileName");
		}

		public void WriteXml(XmlNode root)
		{
			Utils.AddNode(root, "AccessPointId", AccessPointId);
			Utils.AddNode(root, "RemoteFileName", RemoteFileName);
		}
		#endregion
	}
}
