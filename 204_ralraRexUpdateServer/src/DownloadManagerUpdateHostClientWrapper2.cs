/*
 * Wraps a download-manager host client. Each remote call is routed through RemotingOperation, so a
 * remoting or socket failure fires the disconnect handler and surfaces as
 * HostClientDisconnectedException. Two nested wrappers give the replication service and the recipe
 * connector the same treatment by forwarding every call through the outer wrapper. One Download
 * overload goes further than forwarding: it streams a remote file into a local folder.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using ralraRex.Hosts;
using WrClientLib;
using WrClientLib.localhost;

namespace ralraRex.UpdateServer
{
	public class DownloadManagerUpdateHostClientWrapper2 : UpdateHostClientWrapper2
	{
		/// <summary>
		/// A MarshalByRefObject so it can be handed out by reference. A ClientSponsor keeps the
		/// remote service's lease renewed until Dispose.
		/// </summary>
		private class RepServiceWrapper : MarshalByRefObject, IRepService
		{
			private readonly DownloadManagerUpdateHostClientWrapper2 _wrapper;
			private readonly IRepService _service;
			private readonly ClientSponsor _sponsor;

			public RepServiceWrapper(DownloadManagerUpdateHostClientWrapper2 wrapper, string url, string user, string password)
			{
				_wrapper = wrapper;
				_sponsor = new ClientSponsor();
				// The creation call runs directly, not inside RemotingOperation, so its exceptions
				// reach the caller as thrown.
				_service = _wrapper._downloadManager.CreateRepService(url, user, password);
				// The cast requires the returned service to be a MarshalByRefObject for the
				// sponsor to register it.
				_sponsor.Register((MarshalByRefObject)_service);
			}

			public void LogError(string globalCode, byte[] packedData)
			{
				_wrapper.RemotingOperation(() => _service.LogError(globalCode, packedData));
			}

			public byte[] CreateSession(UserInfo user)
			{
				return _wrapper.RemotingOperation(() => _service.CreateSession(user));
			}

			public void WriteLog(Guid sessionId, Guid tableId, string message)
			{
				_wrapper.RemotingOperation(() => _service.WriteLog(sessionId, tableId, message));
			}

			public void DropTempTables(Guid sessionId)
			{
				_wrapper.RemotingOperation(() => _service.DropTempTables(sessionId));
			}

			public DataInfo ExportData(Guid sessionId, Guid tableId, long lastRv)
			{
				return _wrapper.RemotingOperation(() => _service.ExportData(sessionId, tableId, lastRv));
			}

			public void SaveLastRv(Guid sessionId, Guid tableId, long lastRv)
			{
				_wrapper.RemotingOperation(() => _service.SaveLastRv(sessionId, tableId, lastRv));
			}

			public void ImportData(Guid sessionId, Guid tableId, byte[] bytes)
			{
				_wrapper.RemotingOperation(() => _service.ImportData(sessionId, tableId, bytes));
			}

			/// <summary>
			/// Reading or setting these properties is also a remote call, so it gets the same
			/// disconnect handling.
			/// </summary>
			public string Url
			{
				get { return _wrapper.RemotingOperation(() => _service.Url); }
				set { _wrapper.RemotingOperation(() => _service.Url = value); }
			}

			public System.Net.ICredentials Credentials
			{
				get { return _wrapper.RemotingOperation(() => _service.Credentials); }
				set { _wrapper.RemotingOperation(() => _service.Credentials = value); }
			}

			public System.Net.IWebProxy Proxy
			{
				get { return _wrapper.RemotingOperation(() => _service.Proxy); }
				set { _wrapper.RemotingOperation(() => _service.Proxy = value); }
			}

			/// <summary>
			/// Unregisters first so the sponsor stops renewing the lease, then disconnects the
			/// sponsor from remoting.
			/// </summary>
			public void Dispose()
			{
				_sponsor.Unregister((MarshalByRefObject)_service);
				RemotingServices.Disconnect(_sponsor);
			}
		}

		/// <summary>
		/// The connector is fetched once in the constructor and reused for every call.
		/// </summary>
		private class LgotaRecipeServiceConnectorWrapper : ILgotaRecipeServiceConnector
		{
			private readonly DownloadManagerUpdateHostClientWrapper2 _wrapper;
			private readonly ILgotaRecipeServiceConnector _connector;

			public LgotaRecipeServiceConnectorWrapper(DownloadManagerUpdateHostClientWrapper2 wrapper)
			{
				_wrapper = wrapper;
				_connector = _wrapper._downloadManager.GetLgotaRecipeServiceConnector();
			}

			public LgotaRecipeStatus QueryRecipe(string seriaNumber, DateTime saleDate)
			{
				return _wrapper.RemotingOperation(() => _connector.QueryRecipe(seriaNumber, saleDate));
			}

			public LgotaRecipe[] RecipePatientRequest(LgotaRecipePatientParam patientParam)
			{
				return _wrapper.RemotingOperation(() => _connector.RecipePatientRequest(patientParam));
			}

			public LgotaRecipeStatus ImportWithGetRecipeStatus(string seriaNumber, DateTime saleDate)
			{
				return _wrapper.RemotingOperation(() => _connector.ImportWithGetRecipeStatus(seriaNumber, saleDate));
			}

			public void CreateRecipe(BarcodeRecipe recipe)
			{
				_wrapper.RemotingOperation(() => _connector.CreateRecipe(recipe));
			}

			public string RecipeCheck(string seriaNumber, DateTime saleDate)
			{
				return _wrapper.RemotingOperation(() => _connector.RecipeCheck(seriaNumber, saleDate));
			}

			public void DelayRecipe(string seriaNumber, DateTime date)
			{
				_wrapper.RemotingOperation(() => _connector.DelayRecipe(seriaNumber, date));
			}

			public bool CanModifyRecipe(string seriaNumber)
			{
				return _wrapper.RemotingOperation(() => _connector.CanModifyRecipe(seriaNumber));
			}
		}

		private readonly IDownloadManagerUpdateHostClient2 _downloadManager;
		public DownloadManagerUpdateHostClientWrapper2(IHostClient client) : base(client)
		{
			_downloadManager = (IDownloadManagerUpdateHostClient2)client;
		}

		/// <summary>
		/// An empty url returns an empty array without a remote call; an empty mask becomes "*.*",
		/// meaning every file.
		/// </summary>
		public string[] ListContents(string url, string mask)
		{
			if (string.IsNullOrEmpty(url))
				return new string[0];
			if (string.IsNullOrEmpty(mask))
				mask = "*.*";
			return RemotingOperation(() => _downloadManager.ListContents(url, mask));
		}

		/// <summary>
		/// Validates all three arguments; empty strings also throw ArgumentNullException. It opens
		/// the remote stream through the two-argument overload and copies it in 8 KB chunks to
		/// localUrl combined with fileName. An existing file is overwritten, and the file is opened
		/// with no sharing. Returns that combined path.
		/// </summary>
		public string Download(string remoteUrl, string fileName, string localUrl)
		{
			if (string.IsNullOrEmpty(remoteUrl))
				throw new ArgumentNullException("remoteUrl", "Не указан удаленный ресурс для загрузки файла. Загрузка произведена не будет.");
			if (string.IsNullOrEmpty(fileName))
				throw new ArgumentNullException("fileName", "Не указано имя файла. Загрузка произведена не будет.");
			if (string.IsNullOrEmpty(localUrl))
				throw new ArgumentNullException("localUrl", "Не указан локальный ресурс для загрузки файла. Загрузка произведена не будет.");

			// Disposing the BinaryReader also closes the remote stream.
			using (var br = new BinaryReader(Download(remoteUrl, fileName)))
			{
				const int bufferSize = 8 * 1024;
				var buffer = new byte[bufferSize];
				// The same 8 KB is also used as the FileStream's internal buffer size.
				using (var bw = new BinaryWriter(new FileStream(Path.Combine(localUrl, fileName), FileMode.Create, FileAccess.Write, FileShare.None, buffer.Length)))
				{
					int read;
					// Read returns 0 only at end of stream, which ends the copy; the last chunk
					// may be shorter than the buffer.
					while ((read = br.Read(buffer, 0, buffer.Length)) > 0)
						bw.Write(buffer, 0, read);
				}
			}
			return Path.Combine(localUrl, fileName);
		}

		/// <summary>
		/// Only obtaining the stream is guarded; reads made later on the returned stream run
		/// outside RemotingOperation.
		/// </summary>
		public Stream Download(string remoteUrl, string fileName)
		{
			return RemotingOperation(() => _downloadManager.Download(remoteUrl, fileName));
		}

		public long Send(ISendProto proto, SendData data)
		{
			return RemotingOperation(() => _downloadManager.Send(proto, data));
		}

		public void DeleteRemoteFile(string url, string fileName)
		{
			RemotingOperation(() => _downloadManager.DeleteRemoteFile(url, fileName));
		}

		/// <summary>
		/// The caller owns the returned wrapper and must dispose it to release the lease sponsor.
		/// </summary>
		public IRepService CreateRepService(string url, string user, string password)
		{
			return new RepServiceWrapper(this, url, user, password);
		}

		public void CreateRemoteFolder(string url, string folderName)
		{
			RemotingOperation(() => _downloadManager.CreateRemoteFolder(url, folderName));
		}

		public ILgotaRecipeServiceConnector GetLgotaRecipeServiceConnector()
		{
			// Building the wrapper inside RemotingOperation puts the remote connector fetch done
			// by its constructor under disconnect handling.
			return RemotingOperation(() => new LgotaRecipeServiceConnectorWrapper(this));
		}
	}
}
