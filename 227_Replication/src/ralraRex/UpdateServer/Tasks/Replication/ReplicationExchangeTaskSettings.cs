/*
 * Persists which replication actions, data models and partners a scheduled job should process, and
 * runs that job. The settings are stored as child XML nodes, and CreateTask builds a task from
 * them. When the task runs, it hooks a trace listener that forwards trace output to the Progress
 * event. It then turns the flags into a ReplicationManagerArg and runs the replication manager. If
 * the transport is not asynchronous, transport import runs first and export plus delete run
 * afterwards. The transport wrapper is static and created lazily, so every task in the process
 * shares one instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using ralraRex.MetaData.Core;
using ReplicationLib;
using ReplConfig = ReplicationLib.ReplConfig;
using ralraRex.Replication;

namespace ralraRex.UpdateServer.Tasks.Replication
{
	class CheckedListItem
	{
		public readonly ReplConfig.REPLICATION_CONFIG Item;

		public CheckedListItem(ReplConfig.REPLICATION_CONFIG aItem)
		{
			Item = aItem;
		}

		public override string ToString()
		{
			// With GLOBAL_CODE 12 and CONTRACTOR_NAME "X", the list shows "(12) - X".
			return string.Format("({0}) - {1}", Item.GLOBAL_CODE, Item.CONTRACTOR_NAME);
		}
	}

	[Serializable]
	public class ReplicationExchangeSettings : BaseTaskSettings, ITaskSettings
	{
		#region ITaskSettings

		public ITask CreateTask()
		{
			return new ReplicationExchangeTask(Context, this);
		}

		public string DisplayName
		{
			get
			{
				return "Обмен данными (Ядро)";
			}
		}

		public ITaskSettingsEditor Editor
		{
			get { return new ReplicationExchangeTaskEditor(); }
		}

		/// <summary>
		/// Each flag is read from a child node with the same name that WriteXml writes. Partners is
		/// cleared first, so a read replaces the list instead of appending to it. Partner nodes
		/// with empty text are dropped.
		/// </summary>
		public void ReadXml(XmlNode root)
		{
			IsActionAll        = Utils.GetBool(root, "IsActionAll");
			IsActionImportResp = Utils.GetBool(root, "IsActionImportResp");
			IsActionImport     = Utils.GetBool(root, "IsActionImport");
			IsActionCreate     = Utils.GetBool(root, "IsActionCreate");
			IsActionExport     = Utils.GetBool(root, "IsActionExport");

			IsModelAll  = Utils.GetBool(root, "IsModelAll");
			IsModelDct  = Utils.GetBool(root, "IsModelDct");
			IsModelDoc  = Utils.GetBool(root, "IsModelDoc");
			IsModelRest = Utils.GetBool(root, "IsModelRest");

			IsPartnersAll = Utils.GetBool(root, "IsPartnersAll");
			Partners.Clear();
			var partnerNodes = root.SelectNodes("Partner");
			if (partnerNodes != null)
			{
				foreach (XmlNode node in partnerNodes)
				{
					var partner = node.InnerText;
					if (!string.IsNullOrEmpty(partner))
					{
						Partners.Add(partner);
					}
				}
			}
		}

		/// <summary>
		/// Node names must stay in step with ReadXml. Partners is written as repeated "Partner"
		/// nodes, even when IsPartnersAll is set.
		/// </summary>
		public void WriteXml(XmlNode root)
		{
			Utils.AddNode(root, "IsActionAll", IsActionAll);
			Utils.AddNode(root, "IsActionImportResp", IsActionImportResp);
			Utils.AddNode(root, "IsActionImport", IsActionImport);
			Utils.AddNode(root, "IsActionCreate", IsActionCreate);
			Utils.AddNode(root, "IsActionExport", IsActionExport);

			Utils.AddNode(root, "IsModelAll", IsModelAll);
			Utils.AddNode(root, "IsModelDct", IsModelDct);
			Utils.AddNode(root, "IsModelDoc", IsModelDoc);
			Utils.AddNode(root, "IsModelRest", IsModelRest);

            Utils.AddNode(root, "IsPartnersAll", IsPartnersAll);
			foreach (var partner in Partners)
			{
				Utils.AddNode(root, "Partner", partner);
			}
		}

		public bool TaskSettingsNeedSave
		{
			get { return true; }
		}

		public string Description
		{
			get { return "Description"; }
		}

		#endregion

		#region Properties

		public bool IsActionAll{ get; set; }
		public bool IsActionImportResp{ get; set; }
		public bool IsActionImport{ get; set; }
		public bool IsActionCreate{ get; set; }
		public bool IsActionExport{ get; set; }

		public bool IsModelAll{ get; set; }
		public bool IsModelDct{ get; set; }
		public bool IsModelDoc{ get; set; }
		public bool IsModelRest{ get; set; }

		public bool IsPartnersAll{ get; set; }
		/// <summary>
		/// Must stay non-null, because ReadXml, WriteXml and Execute use it without a null check.
		/// </summary>
		public List<string> Partners{ get; set; }

		#endregion
		#region Constructor

		public ReplicationExchangeSettings()
		{
			Partners = new List<string>();
		}

		#endregion
	}

	public class ReplicationExchangeTask : ITask, IDisposable
	{
		private readonly IJobContext m_Context;
		private readonly ReplicationExchangeSettings m_Settings;

		#region Trace

		private System.Diagnostics.TraceListener traceListener;

		#endregion

		/// <summary>
		/// Used only to construct the shared transport wrapper. The actions and models chosen in
		/// Execute go into a separate local argument, not into this one.
		/// </summary>
		private static readonly ReplicationManagerArg mRmArg = new ReplicationManagerArg();

		private static ReplicationTransportLib.ReplicationTransportWrapper mRtw;
		private static ReplicationTransportLib.ReplicationTransportWrapper Rtw
		{
			get
			{
				if (mRtw == null)
					mRtw = new ReplicationTransportLib.ReplicationTransportWrapper(mRmArg);
				return mRtw;
			}
			// The setter is empty, so any assignment to Rtw is ignored.
			set { }
		}

		public ReplicationExchangeTask(IJobContext context, ReplicationExchangeSettings settings)
		{
			m_Context = context;
			m_Settings = settings;
		}

		public void Execute()
		{
			try
			{
				InitTask();

				// Decides whether transport import, export and delete run inline here. When they
				// are asynchronous, this task only runs the replication manager.
				bool isExecuteTransportAsynchronous = Replication_BL.IsExecuteTransportAsynchronousWithCore();
				if (!isExecuteTransportAsynchronous)
				{
					ReplicationUtils.WriteLog("Import() - начало");
					Rtw.Import();
					ReplicationUtils.WriteLog("Import() - конец");
				}

				using (var replicationManager = new ReplicationManager())
				{
					ReplicationManagerArg replicationManagerArg = new ReplicationManagerArg();

					// IsActionAll overrides the individual flags. Otherwise the actions are added
					// in the fixed order ImportResponse, Import, Create, Export.
					if (m_Settings.IsActionAll)
					{
						replicationManagerArg.AddAction(EReplicationAction.All);
					}
					else
					{
						if (m_Settings.IsActionImportResp)
						{
							replicationManagerArg.AddAction(EReplicationAction.ImportResponse);
						}
						if (m_Settings.IsActionImport)
						{
							replicationManagerArg.AddAction(EReplicationAction.Import);
						}
						if (m_Settings.IsActionCreate)
						{
							replicationManagerArg.AddAction(EReplicationAction.Create);
						}
						if (m_Settings.IsActionExport)
						{
							replicationManagerArg.AddAction(EReplicationAction.Export);
						}
					}

					if (m_Settings.IsModelAll)
					{
						replicationManagerArg.AddModel(EReplicationModel.AllModel);
					}
					else
					{
						if (m_Settings.IsModelDoc)
						{
							replicationManagerArg.AddModel(EReplicationModel.Doc);
						}
						// One dictionary flag adds two models: DctCommon and DctUpdate.
						if (m_Settings.IsModelDct)
						{
							replicationManagerArg.AddModel(EReplicationModel.DctCommon);
							replicationManagerArg.AddModel(EReplicationModel.DctUpdate);
						}
						if (m_Settings.IsModelRest)
						{
							replicationManagerArg.AddModel(EReplicationModel.Rest);
						}
					}

					// Partners are passed only when IsPartnersAll is false. With an empty list, no
					// partner is added.
					if (!m_Settings.IsPartnersAll)
					{
						replicationManagerArg.Partners.AddRange(m_Settings.Partners);
					}

					replicationManager.Execute(replicationManagerArg);
				}

				// Delete runs after Export. If the manager or Export throws, the later steps are
				// skipped and control goes to finally.
				if (!isExecuteTransportAsynchronous)
				{
					ReplicationUtils.WriteLog("Export() - начало");
					Rtw.Export();
					ReplicationUtils.WriteLog("Export() - конец");
					ReplicationUtils.WriteLog("Delete() - начало");
					Rtw.Delete();
					ReplicationUtils.WriteLog("Delete() - конец");
				}
			}
			finally
			{
				// Removes the listener even on failure. Otherwise it would stay in the
				// process-wide Trace.Listeners and keep forwarding messages.
				Dispose();
			}
		}

		#region INotifyProgress

		public event Action<TaskProgressEventArgs> Progress;

		protected virtual void OnProgress(TaskProgressEventArgs e)
		{
			// Copying to a local means a handler that unsubscribes between the check and the call
			// cannot cause a null invocation.
			var progress = Progress;
			if (progress != null)
			{
				progress(e);
			}
		}

		#endregion

		#region Trace

		private void InitTask()
		{
			// The listener stores the delegate value Progress holds at this moment. Handlers added
			// after InitTask therefore receive no trace messages, so subscribers must attach
			// before Execute.
			traceListener = new ReplicationLibTraceListener(ref this.Progress);
			System.Diagnostics.Trace.Listeners.Add(traceListener);
			// This is a static setting, and Dispose does not restore it, so it stays false after
			// the task ends.
			ReplicationUtils.IsAddDateTimeToTog = false;
		}

		#endregion

		public void Dispose()
		{
			System.Diagnostics.Trace.Listeners.Remove(traceListener);
		}
	}

	/// <summary>
	/// Класс, перехватывающий ReplicationLib.Trace
	/// </summary>
	public sealed class ReplicationLibTraceListener : System.Diagnostics.TraceListener
	{
		#region Fields

		private readonly Action<TaskProgressEventArgs> m_TaskTextInfo;

		#endregion

		#region Constructor

		public ReplicationLibTraceListener(ref Action<TaskProgressEventArgs> aTaskTextInfo)
		{
			Name = "ReplicationLib.Trace";
			this.m_TaskTextInfo = aTaskTextInfo;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Every trace message becomes a progress event carrying the message text. Nothing is sent
		/// when no handler was captured.
		/// </summary>
		public override void Write(string message)
		{
			if (this.m_TaskTextInfo != null)
				this.m_TaskTextInfo(new TaskProgressEventArgs(message));
		}

		/// <summary>
		/// Line writes are forwarded exactly like Write, so progress receivers cannot tell them
		/// apart.
		/// </summary>
		public override void WriteLine(string message)
		{
			Write(message);
		}

		#endregion
	}
}
