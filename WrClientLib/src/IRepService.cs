using System;
using System.Net;
using WrClientLib.localhost;

namespace WrClientLib
{
	/// <summary>
	/// The calls of the unified reference book's replication web service (RepService.asmx) and the
	/// connection settings of its client. The SOAP proxy RepService implements it; the download
	/// manager and the update server hand it on across remoting.
	/// </summary>
	public interface IRepService
	{
		void LogError(string globalCode, byte[] packedData);

		byte[] CreateSession(UserInfo user);

		void WriteLog(Guid sessionId, Guid tableId, string message);

		void DropTempTables(Guid sessionId);

		DataInfo ExportData(Guid sessionId, Guid tableId, long lastRv);

		void SaveLastRv(Guid sessionId, Guid tableId, long lastRv);

		void ImportData(Guid sessionId, Guid tableId, byte[] bytes);

		string Url { get; set; }

		ICredentials Credentials { get; set; }

		IWebProxy Proxy { get; set; }
	}
}
