using System;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Sends the data as a file (named by the FileName header) into a remote folder.
	/// </summary>
	[Serializable]
	public class SendProtoBase : ISendProto
	{
		private readonly string _remoteUrl;

		public SendProtoBase(string remoteUrl)
		{
			_remoteUrl = remoteUrl;
		}

		public string RemoteUrl
		{
			get { return _remoteUrl; }
		}
	}
}
