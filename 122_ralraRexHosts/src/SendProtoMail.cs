using System;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Sends the data as the body of a mail (the Subj header is its subject) through an SMTP
	/// server.
	/// </summary>
	[Serializable]
	public class SendProtoMail : ISendProto
	{
		private readonly string _server;
		private readonly int _port;
		private readonly string _user;
		private readonly string _pass;
		private readonly string _from;
		private readonly string _to;

		public SendProtoMail(string server, int port, string user, string pass, string from, string to)
		{
			_server = server;
			_port = port;
			_user = user;
			_pass = pass;
			_from = from;
			_to = to;
		}

		public string Server { get { return _server; } }

		public int Port { get { return _port; } }

		public string User { get { return _user; } }

		public string Pass { get { return _pass; } }

		public string From { get { return _from; } }

		public string To { get { return _to; } }
	}
}
