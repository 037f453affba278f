using System;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.ChangeLog.Models;

namespace ralraRex.ChangeLog.Interfaces
{
	/// <summary>
	/// The sink the change log is written to (MongoDB, the REST service, RabbitMQ).
	/// </summary>
	public interface IChangeLogWriter : IDisposable
	{
		void Write(LogRecord record);

		Task WriteAsync(LogRecord record, CancellationToken cancellationToken);
	}
}
