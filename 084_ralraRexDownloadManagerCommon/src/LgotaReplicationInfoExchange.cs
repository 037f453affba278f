/*
 * Reads local replication info as XML and sends its session markers and last load date to the
 * remote drugstore service. Run does this only when the ReplicationInfoExchange setting is on. The
 * loop body runs at most once: every path ends in a break, either early on empty data or after the
 * try block, including after a caught exception. A non-blank remote reply is treated as an error,
 * caught by the general handler and reported through Notify.
 */
using System;
using System.Data;
using System.IO;
using ralraRex.Common;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaReplicationInfoExchange : ILgotaExchanger
	{
		private readonly BaseDownloadManagerService _lgotaExchange;
		private readonly RemoteLgotaDrugstoreService _remote;
		private readonly LgotaDrugstoreService _service;
		private readonly LgotaRecipeServiceSettings _settings;

		public event EventHandler<LgotaExchangeNotifyEventArgs> Notify;

		public LgotaReplicationInfoExchange(LgotaExchange lgotaExchange,
			LgotaDrugstoreService service,
			RemoteLgotaDrugstoreService remote,
			LgotaRecipeServiceSettings settings)
		{
			_lgotaExchange = lgotaExchange;
			_service = service;
			_remote = remote;
			_settings = settings;
		}

		private void SendReplicationInfo()
		{
			while (!_lgotaExchange.CancelRun)
			{
				try
				{
					OnNotify("Отправка данных о репликации");
					string ri = _service.LoadReplicationInfo();
					// An empty string from the local service means there is nothing to send, so no
					// remote call is made.
					if (string.IsNullOrEmpty(ri))
					{
						break;
					}

					using (StringReader reader = new StringReader(ri))
					{
						DataSet dt = new DataSet();
						dt.ReadXml(reader);

						// Only the first row of the first table is read; a document without tables
						// or rows sends nothing.
						if (dt.Tables.Count == 0 || dt.Tables[0].Rows.Count == 0)
						{
							break;
						}
						
						// A missing column becomes an empty string, so the remote call still goes
						// out with whatever values are present.
						string lastExportedSession = dt.Tables[0].Columns.Contains("LastExportedSession") ? dt.Tables[0].Rows[0]["LastExportedSession"].ToString() : "";
						string lastReceivedSession = dt.Tables[0].Columns.Contains("LastReceivedSession") ? dt.Tables[0].Rows[0]["LastReceivedSession"].ToString() : "";
						DateTime lastLoadDateFromRemote = ralraRex.MetaData.Core.Utils.GetDate(dt.Tables[0].Rows[0], "LastLoadDate");

						string result = _remote.ReplicationResponse(lastExportedSession, lastReceivedSession, lastLoadDateFromRemote);
						// Thrown here so the general catch below reports the remote text with a
						// stack trace.
						if (!string.IsNullOrWhiteSpace(result)) throw new Exception(result);
					}
				}
				catch (RemoteLgotaServiceException ex)
				{
					OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
				}
				catch (LgotaServiceException ex)
				{
					OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
				}
				catch (Exception ex)
				{
					OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace), ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
				}
				// Reached after both success and a reported failure, so a failed send is not
				// retried within the same Run.
				break;
			}
		}

        private void OnNotify(string message, params object[] args)
        {
            EventHandler<LgotaExchangeNotifyEventArgs> handler = Notify;
            if (handler != null)
            {
                handler(this, new LgotaExchangeNotifyEventArgs(message, args));
            }
        }

		public string Name
		{
			get { return "ReplicationInfo"; }
		}

		public void Run()
		{
			if (_settings.ReplicationInfoExchange)
			{
				SendReplicationInfo();
			}
		}
	}
}
