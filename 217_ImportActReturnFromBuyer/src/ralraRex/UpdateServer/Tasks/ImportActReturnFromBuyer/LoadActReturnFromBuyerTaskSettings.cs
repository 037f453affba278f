/*
 * Holds the import task's settings: the source folder, the file-name mask and the
 * position-matching mode, with defaults set in the constructor. It reads and writes these settings
 * as child nodes of an XML settings node. CreateTask builds the task around this object, and the
 * task reads the properties when Execute starts.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer.Tasks.ImportActReturnFromBuyer
{
	[Serializable]
	public class LoadActReturnFromBuyerTaskSettings : BaseTaskSettings, ITaskSettings
	{
		#region [ Public Methods  ]

		public LoadActReturnFromBuyerTaskSettings()
		{
			FileFolderPath = @"C:\ActReturnToBuyerXml\";
			FileMask = @"ACT_RETURN_TO_BUYER_*.XML";
			// The task passes ExactPositionMatching to the loader, which sends its negation to the
			// stored procedure as @TOTAL_COUNT_MODE.
			ExactPositionMatching = true;
		}

		public string DisplayName
		{
			get { return "Импорт актов возврата покупателя"; }
		}


		public ITaskSettingsEditor Editor
		{
			get { return new LoadActReturnFromBuyerSettingsEditor(); }
		}

		public bool TaskSettingsNeedSave
		{
			get { return false; }
		}

		public string Description
		{
			get { return string.Empty; }
		}

		public ITask CreateTask()
		{
			return new LoadActReturnFromBuyerTask(this);
		}

		public void ReadXml(XmlNode root)
		{
			// ReadXml replaces all three constructor defaults with the values Utils returns for
			// these nodes.
			FileFolderPath = Utils.GetString(root, "FileFolderPath");
			FileMask = Utils.GetString(root, "FileMask");
			ExactPositionMatching = Utils.GetBool(root, "ExactPositionMatching");
		}

		public void WriteXml(XmlNode root)
		{
			if (root == null)
			{
				return;
			}

			Utils.AddNode(root, "FileFolderPath", FileFolderPath);
			Utils.AddNode(root, "FileMask", FileMask);
			Utils.AddNode(root, "ExactPositionMatching", ExactPositionMatching);
		}

		#endregion

		#region [ Public Properties ]

		public string FileFolderPath { get; set; }
		public string FileMask { get; set; }
		public bool ExactPositionMatching { get; set; }

		#endregion
	}
}
