/*
 * Event data that passes a SqlDataReader to handlers; the reader is kept exactly as given, null
 * included.
 */
using System;
using System.Data.SqlClient;

namespace ralraRex.MetaData.Server
{
	public class SqlDataReaderEventArgs : EventArgs
	{
		private readonly SqlDataReader reader;

		public SqlDataReaderEventArgs(SqlDataReader reader)
		{
			this.reader = reader;
		}

		public SqlDataReader Reader
		{
			get { return reader; }
		}
	}
}
