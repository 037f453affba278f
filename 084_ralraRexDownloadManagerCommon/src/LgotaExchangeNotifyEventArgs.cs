using System;

namespace ralraRex.DownloadManager.Common
{
	/// <summary>
	/// Carries a format string and its arguments, kept apart, from an exchanger's Notify event to
	/// LgotaExchange, which passes both on unchanged.
	/// </summary>
	internal class LgotaExchangeNotifyEventArgs : EventArgs
	{
		private readonly object[] _args;
		private readonly string _message;

		public LgotaExchangeNotifyEventArgs(string message, params object[] args)
		{
			_message = message;
			_args = args;
		}

		public string Message
		{
			get { return _message; }
		}

		public object[] Args
		{
			get { return _args; }
		}
	}
}
