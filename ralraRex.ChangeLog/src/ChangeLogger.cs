using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;
using ralraRex.Serialization.Interfaces;

namespace ralraRex.ChangeLog
{
	/// <summary>
	/// Logs entity changes: each change becomes a log record (the entity serialized, its extra
	/// values, the user, the host, the UTC time) written through the configured sink. Nothing is
	/// written while the change log is switched off.
	/// </summary>
	public class ChangeLogger : IChangeLogger
	{
		private readonly IChangeLogConfiguration configuration;
		private readonly IChangeLogWriter writer;
		private readonly IEntitySerializer serializer;
		private readonly IUserInfoProvider userInfoProvider;
		private readonly IHostInfoProvider hostInfoProvider;

		public ChangeLogger(IChangeLogConfiguration configuration, IChangeLogWriter writer, IEntitySerializer serializer,
			IUserInfoProvider userInfoProvider, IHostInfoProvider hostInfoProvider)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (serializer == null)
				throw new ArgumentNullException("serializer");
			this.configuration = configuration;
			this.writer = writer;
			this.serializer = serializer;
			this.userInfoProvider = userInfoProvider;
			this.hostInfoProvider = hostInfoProvider;
		}

		public void Log(object entity, ChangeType changeType)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");
			if (!configuration.IsEnabled)
				return;
			writer.Write(CreateRecord(entity, changeType));
		}

		public Task LogAsync(IEnumerable entities)
		{
			if (entities == null)
				throw new ArgumentNullException("entities");
			if (!configuration.IsEnabled)
				return Task.FromResult(0);
			// The records are made now, so later changes of the entities do not reach the log.
			List<LogRecord> records = new List<LogRecord>();
			foreach (object entity in entities)
			{
				if (entity != null)
					records.Add(CreateRecord(entity, ChangeType.Modify));
			}
			return Task.Run(async () =>
			{
				foreach (LogRecord record in records)
					await writer.WriteAsync(record, CancellationToken.None).ConfigureAwait(false);
			});
		}

		public void SelfTest()
		{
			writer.Write(CreateRecord(new SelfTestEntry { Time = DateTime.UtcNow }, ChangeType.Save));
		}

		private LogRecord CreateRecord(object entity, ChangeType changeType)
		{
			IHasExtProperties hasExtProperties = entity as IHasExtProperties;
			return new LogRecord
			{
				Id = Guid.NewGuid(),
				TypeName = entity.GetType().FullName,
				ChangeType = changeType,
				ChangedLocalUtc = DateTime.UtcNow,
				User = userInfoProvider == null ? null : userInfoProvider.GetUserInfo(),
				Host = hostInfoProvider == null ? null : hostInfoProvider.GetHostInfo(),
				ExtProperties = hasExtProperties == null ? null : hasExtProperties.GetExtProperties(),
				Container = serializer.Serialize(entity)
			};
		}

		public void Dispose()
		{
			writer.Dispose();
		}

		/// <summary>
		/// The entity of the entry SelfTest writes.
		/// </summary>
		public class SelfTestEntry
		{
			public DateTime Time { get; set; }
		}
	}
}
