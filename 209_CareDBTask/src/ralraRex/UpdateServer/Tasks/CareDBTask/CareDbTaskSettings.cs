/*
 * Holds the flags and numeric thresholds that select which maintenance steps the task runs, stores
 * them as XML child nodes, and creates the task and its settings editor. ReadXml and WriteXml use
 * the same node names, so written settings read back to the same values, except that an OldesDays
 * of 0 reads back as 30.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer.Tasks.CareDBTask
{
	[Serializable]
	public class CareDbTaskSettings : BaseTaskSettings, ITaskSettings
	{
		public ITask CreateTask()
		{
			// Each call builds a new task bound to this instance, so later edits here affect tasks
			// that have not yet executed.
			return new CareDbTask(this);
		}

		public string DisplayName
		{
			get { return "Уход за базой"; }
		}

		public ITaskSettingsEditor Editor
		{
			// A new editor is built on every access instead of one being cached.
			get { return new CareDbSettingsEditor(); }
		}

		/// <summary>
		/// Every property is overwritten from the node, so values set earlier on this object do not
		/// survive a read.
		/// </summary>
		public void ReadXml(XmlNode root)
		{
			IsReindex = ralraRex.MetaData.Core.Utils.GetBool(root, "IsReindex");
			IsShrinkDatabase = ralraRex.MetaData.Core.Utils.GetBool(root, "IsShrinkDatabase");
			IsDeleteReplicationSession = ralraRex.MetaData.Core.Utils.GetBool(root, "IsDeleteReplicationSession");
			OlderThenMonth = ralraRex.MetaData.Core.Utils.GetInt(root, "OlderThenMonth");
			
			IsMonthExpiriedOfDeletedDocItem = ralraRex.MetaData.Core.Utils.GetBool(root, "IsMonthExpiriedOfDeletedDocItem");
			MonthExpiriedOfDeletedDocItem = ralraRex.MetaData.Core.Utils.GetInt(root, "MonthExpiriedOfDeletedDocItem");
			
			Discount2CardLocalAccumulateSumRecalc = ralraRex.MetaData.Core.Utils.GetBool(root, "Discount2CardLocalAccumulateSumRecalc");
			CorrectionUsedScalingRatio = ralraRex.MetaData.Core.Utils.GetBool(root, "CorrectionUsedScalingRatio");
			TombstoneClear = ralraRex.MetaData.Core.Utils.GetBool(root, "TombstoneClear");
			
			ISetIsReadyTo1 = ralraRex.MetaData.Core.Utils.GetBool(root, "ISetIsReadyTo1");
			OldesDays = ralraRex.MetaData.Core.Utils.GetInt(root, "OldesDays");
			// Zero is treated as unset and becomes 30, for example a stored 0 gives 30; negative
			// values are kept as they are.
			OldesDays = OldesDays == 0 ? 30 : OldesDays;
		}

		public void WriteXml(XmlNode root)
		{
			// A null root writes nothing and raises no error.
			if (root != null)
			{
				ralraRex.MetaData.Core.Utils.AddNode(root, "IsReindex", IsReindex.ToString());
				ralraRex.MetaData.Core.Utils.AddNode(root, "IsShrinkDatabase", IsShrinkDatabase.ToString());
				ralraRex.MetaData.Core.Utils.AddNode(root, "IsDeleteReplicationSession", IsDeleteReplicationSession.ToString());
				ralraRex.MetaData.Core.Utils.AddNode(root, "OlderThenMonth", OlderThenMonth.ToString());
				
				ralraRex.MetaData.Core.Utils.AddNode(root, "IsMonthExpiriedOfDeletedDocItem", IsMonthExpiriedOfDeletedDocItem.ToString());
				ralraRex.MetaData.Core.Utils.AddNode(root, "MonthExpiriedOfDeletedDocItem", MonthExpiriedOfDeletedDocItem.ToString());
				
				ralraRex.MetaData.Core.Utils.AddNode(root, "Discount2CardLocalAccumulateSumRecalc", Discount2CardLocalAccumulateSumRecalc.ToString());
				ralraRex.MetaData.Core.Utils.AddNode(root, "CorrectionUsedScalingRatio", CorrectionUsedScalingRatio.ToString());
				ralraRex.MetaData.Core.Utils.AddNode(root, "TombstoneClear", TombstoneClear.ToString());
				
				ralraRex.MetaData.Core.Utils.AddNode(root, "ISetIsReadyTo1", ISetIsReadyTo1.ToString());
				ralraRex.MetaData.Core.Utils.AddNode(root, "OldesDays", OldesDays.ToString());
			}
		}

		/// <summary>
		/// Always false, so this object never asks the host to save its settings.
		/// </summary>
		public bool TaskSettingsNeedSave => false;

		public string Description { get { return string.Empty; } }

		public bool IsReindex { get; set; }

		public bool IsShrinkDatabase { get; set; }

		public bool IsDeleteReplicationSession { get; set; }

		public Int32 OlderThenMonth { get; set; }

		public bool IsMonthExpiriedOfDeletedDocItem { get; set; }

		public Int32 MonthExpiriedOfDeletedDocItem { get; set; }

		public bool Discount2CardLocalAccumulateSumRecalc { get; set; }

		public bool CorrectionUsedScalingRatio { get; set; }

		public bool TombstoneClear { get; set; }

		public bool ISetIsReadyTo1 { get; set; }

		public Int32 OldesDays { get; set; }

		public CareDbTaskSettings()
		{
			// Matches the fallback in ReadXml, so a new object and one read from an empty value
			// agree.
			OldesDays = 30;
		}
	}
}
