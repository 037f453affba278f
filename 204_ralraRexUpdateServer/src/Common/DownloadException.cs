/*
 * Wraps another exception, keeping its message and the exception itself as inner.
 */
using System;

namespace ralraRex.UpdateServer.Common
{
	public class DownloadException : Exception
	{
		public DownloadException(Exception ex) : base(ex.Message, ex) { }
	}
}
