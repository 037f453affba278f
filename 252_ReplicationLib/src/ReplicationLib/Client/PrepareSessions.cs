/*
 * Creates replication sessions for the active contractor configurations, either at once or after a
 * preparation pass that the user confirms in a dialog. PrepareAndCreate gives each configuration
 * in Dict an empty list. It then either calls Create, or runs CreateSessions in prepare mode and
 * shows PrepareSessionForm over Dict. CreateSessions runs the models in a fixed order:
 * DCT_FOR_ALL, DOC, DCT, goods collapse, then REST. TryCreateSession wraps each contractor's
 * TryCreateSessionInternal call in trace logging. Dict is the shared state: prepare mode fills it
 * with proposed document sessions, create mode passes them as ITEM nodes to CreateSession, and
 * every DOC run clears the list first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;
using ReplicationLib.ReplConfig;
using ralraRex.Replication;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ReplicationShared;

namespace ReplicationLib.Client
{
    public class PrepareSessions
	{
		Replication_BL bl = new Replication_BL(true);

		/// <summary>
		/// Static, so all instances share one configuration loader.
		/// </summary>
		private static REPLICATION_CONFIG_BL ebl = new REPLICATION_CONFIG_BL();

		/// <summary>
		/// Create treats a null list the same as an empty one; a list becomes null only through the
		/// Dict setter.
		/// </summary>
		Dictionary<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>> dict = new Dictionary<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>>();

		public Dictionary<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>> Dict
		{
			get { return dict; }
			set { dict = value; }
		}

		public PrepareSessions(EReplicationModel replModel)
        {
			replModelCurent = replModel;
		}

        public PrepareSessions()
        {
            replModelCurent = EReplicationModel.ALL;
        }

        /// <summary>
        /// Chooses which model blocks CreateSessions runs, where ALL runs every block. The public
        /// CreateSessions overload overwrites it, and the new value holds for later calls.
        /// </summary>
        private EReplicationModel replModelCurent;

		public bool PrepareAndCreate()
        {
			List<REPLICATION_CONFIG> aReplConfig = ebl.ListActiveAndNotSelf(null);

			foreach (REPLICATION_CONFIG config in aReplConfig)
            {
				// Every configuration ends with a fresh empty list, so items from any earlier
				// preparation are discarded.
				if (!dict.ContainsKey(config))
					dict.Add(config, null);
				dict[config] = new List<REPLICATION_SESSION_ITEM>();
			}
			string replType = bl.GetReplicationType();

            // Automatic types and any unrecognised value create sessions at once. Only PROC,
            // SELECTED and PREPARED go through the preparation dialog.
            switch (replType)
            {
                case "AUTO":
                case "PREPARED_AUTO":
                case "PROC_AUTO":
                    return Create();
                case "PROC":
                case "SELECTED":
                case "PREPARED":
                    break;
                default:
                    return Create();
            }

			// Prepare pass with IS_PREPARE = 1: DOC runs refill Dict with the proposed items that
			// the form then shows.
			CreateSessions(false, aReplConfig);

            using (var ps = new PrepareSessionForm())
            {
                ps.Init(dict);
                // The result only says whether the dialog was closed with OK.
                return ps.ShowDialog() == DialogResult.OK;
            }
		}

		public void CreateSessions(EReplicationModel replModel, string repConfGlobalCode, int idTableInt)
		{
			replModelCurent = replModel;
			this.CreateSessions(true, ebl.ListActiveAndNotSelf(repConfGlobalCode), idTableInt);
		}

		private void CreateSessions(bool create, List<REPLICATION_CONFIG> contractors)
		{
			CreateSessions(create, contractors, 0);
		}


		private void CreateSessions(bool create, List<REPLICATION_CONFIG> aReplConfigTo, int idTable = 0)
		{
			var count = aReplConfigTo.Count;

			Replication_BL.ReplLogClearObjectNotExists();

			// DCT_FOR_ALL runs once, with a null config and always in create mode, and only when
			// the local configuration is the centre.
			if (replModelCurent == EReplicationModel.DCT_FOR_ALL || replModelCurent == EReplicationModel.ALL)
			{
				if (Replication_BL.ReplConfigSelfIsCenter())
				{
					TryCreateSession(null, true, EReplicationModel.DCT_FOR_ALL, idTable);
				}
			}

			if (replModelCurent == EReplicationModel.DOC || replModelCurent == EReplicationModel.ALL)
            {
				foreach (REPLICATION_CONFIG config in aReplConfigTo)
				{
					TryCreateSession(config, create, EReplicationModel.DOC, idTable);
				}
			}
			
			if (replModelCurent == EReplicationModel.DCT || replModelCurent == EReplicationModel.ALL)
            {
				List<REPLICATION_CONFIG> aDCT;
				// A centre sends reference data to contractors with a non-empty
				// ID_REPLICATION_NETWORK. A non-centre sends it only to contractors whose
				// EXPORT_MODEL is CENTER or AUDITOR.
				if (Replication_BL.ReplConfigSelfIsCenter())
				{
					aDCT = aReplConfigTo.Where(a => a.ID_REPLICATION_NETWORK != Guid.Empty).ToList();
				}
				else
				{
					aDCT = aReplConfigTo.Where(a => a.EXPORT_MODEL == "CENTER" || a.EXPORT_MODEL == "AUDITOR").ToList();
				}

				// Справочники
				foreach (REPLICATION_CONFIG config in aDCT)
				{
					TryCreateSession(config, create, EReplicationModel.DCT, idTable);
				}
			}

			// Runs on every call, whatever the current model.
			bl.CreateSessions_GoodsCollapse();

			if (replModelCurent == EReplicationModel.REST || replModelCurent == EReplicationModel.ALL)
            {
				bl.CreateSessionRest();
			}
		}

		public void TryCreateSession(REPLICATION_CONFIG config, bool create, EReplicationModel replModel, int idTable)
		{
			string aContr = config == null ? "Контрагент: Всем, " : string.Format("Контрагент: {0}, Код: {1}, ", config.CONTRACTOR_NAME, config.GLOBAL_CODE);
			string aParams = string.Format("{0}Модель: {1}", aContr, replModel);
			const string logSpName = "c#:TryCreateSession:->REPL_SESSION_CREATE";

			// The returned trace id links the END or error record to this BEGIN record.
			long Id = ReplLog.ToDb.ReplTrace(0, Guid.Empty, logSpName, "INFO", "BEGIN", aParams);
			try
			{
				TryCreateSessionInternal(config, create, replModel, idTable);

				ReplLog.ToDb.ReplTrace(Id, Guid.Empty, logSpName, "INFO", "END", "");
			}
			catch (AbortReplicationException)
            {
				// An abort is rethrown so the caller stops the whole run. Any other error is
				// logged and swallowed, so the caller's loop moves on to the next contractor.
				throw;
			}
			catch (Exception ex)
			{
				string mess = string.Format("Прервано создание сессий для [{0}], ошибка: [{1}]", aParams, ex.Message);
				ReplicationUtils.WriteLog(mess);
				ReplLog.ToDb.ReplError(Id, Guid.Empty, logSpName, "ERROR", "CATCH", mess);
			}
		}

		public void TryCreateSessionInternal(REPLICATION_CONFIG config, bool create, EReplicationModel replModel, int idTable)
		{
			var doc = new XmlDocument();
			var root = doc.AddNode("XML");
			// 0 in create mode, 1 in prepare mode.
			root.AddNode("IS_PREPARE", create == true ? 0L : 1L);
			// Only in create mode are this contractor's prepared items added as ITEM nodes. The
			// same document is passed to every CreateSession call below.
			if (create == true && config != null)
			{
				if (dict.ContainsKey(config))
				{
					foreach (var session in dict[config])
					{
						var val1 = root.AddNode("ITEM");
						session.ToXml(val1);
					}
				}
			}

			System.Data.DataSet set = null;
			// Upper bound on CreateSession calls per contractor and model. It stays 50 unless
			// CREATE_SESSION_COUNT is positive, taken from the contractor or, when config is null,
			// from the local configuration.
			long mC = 50;
			int i;
			Guid ID_ROW_GLOBAL;
			REPLICATION_SESSION_ITEM item;

			if (config == null)
			{
				var _bl = new REPLICATION_CONFIG_BL();
				var _config = _bl.LoadSelf();
				if (_config.CREATE_SESSION_COUNT > 0)
				{
					mC = _config.CREATE_SESSION_COUNT;
				}
			}
			else
			{
				if (config.CREATE_SESSION_COUNT > 0)
				{
					mC = config.CREATE_SESSION_COUNT;
				}
			}

			if (config == null)
			{
				ReplicationUtils.WriteLog("Создание новых сессий по модели [{0}]", replModel.Description());
			}
			else
			{
				ReplicationUtils.WriteLog("Создание новых сессий для [{0}] по модели [{1}]", config.CONTRACTOR_NAME, replModel.Description());
			}

			// Example: with mC = 50, if the third call returns Guid.Empty, the loop stops after
			// three calls and set holds the third call's result. Between calls, an RDWH lock
			// throws AbortReplicationException.
			for (i = 0; i < mC; i++)
			{
				// Reset so that set reflects only the latest call.
				set = null;
				var gId = bl.CreateSession(config, doc, out set, replModel, idTable, ReplicationConnection.Connection);
				if (gId == Guid.Empty)
				{
					break;
				}
				ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();
			}

			// Only DOC runs for a specific contractor touch Dict. The list is cleared, and in
			// prepare mode it is refilled from the first table of the last result, skipping rows
			// whose ID_ROW_GLOBAL is empty.
			if (config != null && replModel == EReplicationModel.DOC)
			{
				if (!dict.ContainsKey(config))
				{
					dict.Add(config, new List<REPLICATION_SESSION_ITEM>());
				}
				dict[config].Clear();

				if (create == false && set != null && set.Tables != null && set.Tables.Count > 0 && set.Tables[0].Rows != null && set.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow row in set.Tables[0].Rows)
					{
						ID_ROW_GLOBAL = row.GetGuid("ID_ROW_GLOBAL");
						if (ID_ROW_GLOBAL != Guid.Empty && dict.ContainsKey(config))
						{
							item = new REPLICATION_SESSION_ITEM();
							item.FromDataRow(row);
							dict[config].Add(item);
						}
					}
				}
			}
		}

		public bool Create()
		{
			var configs = new List<REPLICATION_CONFIG>();
			// Определяем активные контрагенты
			foreach (var contr in dict.Keys)
			{
				if(contr.IS_ACTIVE)
				{
					configs.Add(contr);
				}
			}
			
			CreateSessions(true, configs);
		
			// True only when every list in Dict is null or empty after creation. Lists of
			// configurations skipped here, such as inactive ones, keep whatever they held.
			var ok = true;
			foreach (var key in dict.Keys)
			{
				if (dict[key] != null && dict[key].Count > 0)
				{
					ok = false;
					break;
				}
			}
			return ok;
		}
    }
}
