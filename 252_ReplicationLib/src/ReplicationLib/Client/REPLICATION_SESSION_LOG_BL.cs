/*
 * Calls the replication stored procedures that save a session log, list unanswered responses for a
 * contractor, load the latest session log and apply an ownership-transfer response. SaveLog and
 * ParseOwnerTransfer call procedures on the shared ReplicationConnection. NoResponce and
 * LoadLastLog build EXEC text, run it through DataService_BL and map the first result table to
 * objects. ReplicationSessionLogItem and REPLICATION_SESSION_RESPONCE_INFO are row shapes for
 * these results, and SendingReplicationSessionError sends error report files to the access points
 * named in the session settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using ralraRex.Replication;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx;
using ralraRex.CommonEx.AccessPoint;

namespace ReplicationLib.Client
{
	public class REPLICATION_SESSION_LOG_BL
	{
		/// <summary>
		/// Stores one session's XML log. Through out parameters it returns the session id and error
		/// count that the procedure produces.
		/// </summary>
		public void SaveLog(string aGlobalCodeFrom, string aGlobalCodeNetwork, int aSessionNum, EReplicationModel aReplModel, string aSessionLog, out Guid aSessionId, out int aErrorsCount)
		{
			using (SqlCommandEx cmd = new SqlCommandEx("REPL_SESSION_LOG_SAVE", ReplicationConnection.Connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.AddParameterIn("@GLOBAL_CODE_FROM", SqlDbType.VarChar, aGlobalCodeFrom);
				// A null or empty network code is sent as SQL NULL instead of an empty string.
				cmd.AddParameterIn("@GLOBAL_CODE_NETWORK", SqlDbType.VarChar, string.IsNullOrEmpty(aGlobalCodeNetwork) ? DBNull.Value : (object)aGlobalCodeNetwork);
				cmd.AddParameterIn("@SESSION_NUMBER", SqlDbType.Int, aSessionNum);
				cmd.AddParameterIn("@XML_DATA", SqlDbType.VarChar, aSessionLog);
				cmd.AddParameterIn("@REPLICATION_MODEL", SqlDbType.VarChar, aReplModel);

				SqlParameter retIdParam = new SqlParameter("ID_REPLICATION_SESSION_OUT", SqlDbType.UniqueIdentifier);
				retIdParam.Direction = ParameterDirection.Output;
				cmd.SqlCommand.Parameters.Add(retIdParam);

				SqlParameter errCountParam = new SqlParameter("@ERRORS_COUNT_OUT", SqlDbType.Int);
				errCountParam.Direction = ParameterDirection.Output;
				cmd.Parameters.Add(errCountParam);

				// Output parameters are filled only after execution, so the casts below must
				// follow this call. A DBNull output value would make either cast throw
				// InvalidCastException.
				cmd.ExecuteNonQuery();

				aSessionId = (Guid)retIdParam.Value;
				aErrorsCount = (int)errCountParam.Value;
			}
		}

		public List<REPLICATION_RESPONCE> NoResponce(Guid contractorId, EReplicationModel replModel)
		{
			DataService_BL bl = new DataService_BL();
			// The contractor Guid is quoted into the command text, and string.Format writes the
			// model enum by its name.
			string sql = string.Format("EXEC REPL_SESSION_RESP_EMPTY '{0}', {1}", contractorId, replModel);
			DataSet ds = bl.Execute(sql);

			SqlLoaderEx<REPLICATION_RESPONCE> loader = new SqlLoaderEx<REPLICATION_RESPONCE>();
			List<REPLICATION_RESPONCE> list = loader.GetList(ds.Tables[0]);

			return list;
		}

		public List<ReplicationSessionLogItem> LoadLastLog(Guid id_session)
		{
			DataService_BL bl = new DataService_BL();
			DataSet ds = bl.Execute(string.Format("EXEC REPL_SESSION_LOAD_LAST_LOG '{0}'", id_session));
			SqlLoader<ReplicationSessionLogItem> loader = new SqlLoader<ReplicationSessionLogItem>();

			// If the procedure returns no result set, the method returns an empty list instead of
			// indexing a missing table.
			if (ds.Tables.Count > 0)
				return loader.GetList(ds.Tables[0]);

			return new List<ReplicationSessionLogItem>();
		}

		public void ParseOwnerTransfer(string data)
		{
			using (SqlCommandEx cmd = new SqlCommandEx("REPL_OWNER_TRANS_PARSE_RESPONSE", ReplicationConnection.Connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.AddParameterIn("@XML_DATA", SqlDbType.VarChar, data);

				cmd.ExecuteNonQuery();
			}
		}
	}

	public class ReplicationSessionLogItem
	{
		Guid id_replication_session;
		string msg_type;
		string message;
		string msg_text;
		string session_state;
		Guid id_replication_config_from;
		string replication_model;
		long sessin_number;
		DateTime date_op;

		public Guid ID_REPLICATION_SESSION { get { return id_replication_session; } set { id_replication_session = value; } }
		public string MSG_TYPE { get { return msg_type; } set { msg_type = value; } }
		public string MESSAGE { get { return message; } set { message = value; } }
		public string MSG_TEXT { get { return msg_text; } set { msg_text = value; } }
		public string SESSION_STATE { get { return session_state; } set { session_state = value; } }
		public Guid ID_REPLICATION_CONFIG_FROM { get { return id_replication_config_from; } set { id_replication_config_from = value; } }

		/// <summary>
		/// Compares the stored text with each enum name, case-sensitively. Null or unmatched text
		/// falls back to ALL; for example, lowercase "all" also yields ALL.
		/// </summary>
		public ralraRex.Replication.EReplicationModel Model
		{
			get
			{
				Array values = Enum.GetValues(typeof(EReplicationModel));
				foreach (EReplicationModel model in values)
					if (model.ToString() == replication_model)
						return model;

				return EReplicationModel.ALL;
			}
		}
		public long SESSION_NUMBER { get { return sessin_number; } set { sessin_number = value; } }
		public DateTime DATE_OP { get { return date_op; } set { date_op = value; } }
		public string REPLICATION_MODEL { get { return replication_model; } set { replication_model = value; } }

		public void ToXml(XmlNode root)
		{
			// Each log line becomes a ROW child. Session state, config id, model and session
			// number are not written.
			XmlNode item = root.AddNode("ROW", (string)null);
			item.AddNode("ID_REPLICATION_SESSION", ID_REPLICATION_SESSION);
			item.AddNode("MSG_TYPE", MSG_TYPE);
			item.AddNode("MESSAGE", MESSAGE);
			item.AddNode("MSG_TEXT", MSG_TEXT);
			item.AddNode("DATE_OP", DATE_OP);
		}
	}

	public class REPLICATION_SESSION_RESPONCE_INFO
	{
		public string SESSION_STATE { get; set; }
		public Guid ID_REPLICATION_SESSION { get; set; }
		public int COUNT_REC { get; set; }
		public int COUNT_SENT_OK { get; set; }
		public int COUNT_RESP_OK { get; set; }
		public int COUNT_RESP_ERR { get; set; }
	}

	class SendingReplicationSessionError
	{
		public void Send(ReplicationSessionErrorsInfo info)
		{
			// Nothing is sent when there are no errors. Otherwise the summary file goes to
			// AP_ERROR if that code is set, and the critical file goes to AP_CRITICAL_ERROR only
			// when critical errors exist and that code is set.
			if (info.HasErrors)
			{
				if (!string.IsNullOrEmpty(info.Settings.AP_ERROR))
				{
					ReplicationUtils.WriteLog("Отправка файла: {0}", info.ErrorsFileName);
					SendFileByManager(info.Settings.AP_ERROR, info.ErrorsFileName);
				}
				else
					ReplicationUtils.WriteLog("Отправка сводной информации об ошибках репликации отключена.");

				if (info.HasCriticalErrors && !string.IsNullOrEmpty(info.Settings.AP_CRITICAL_ERROR))
				{
					ReplicationUtils.WriteLog("Отправка файла: {0}", info.CriticalErrorsFileName);
					SendFileByManager(info.Settings.AP_CRITICAL_ERROR, info.CriticalErrorsFileName);
				}
				else
					ReplicationUtils.WriteLog("Отправка сводной информации о критических ошибках репликации отключена.");
			}
		}

		/// <summary>
		/// EndSession runs in finally, so it is called even when StartSession or Send throws.
		/// </summary>
		private void SendFileByManager(string code, string fileName)
		{
			AccessPointManager ap = new AccessPointManager(code);
			try
			{
				ap.StartSession();
				ap.Send(fileName, "Отчет об ошибках", false);
			}
			finally
			{
				ap.EndSession();
			}
		}
	}
}
