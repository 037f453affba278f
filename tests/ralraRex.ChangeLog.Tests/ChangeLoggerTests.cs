using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.ChangeLog;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;
using ralraRex.Serialization;
using Xunit;

namespace ralraRex.ChangeLog.Tests
{
	public class ChangeLoggerTests
	{
		public class PriceItem : IHasExtProperties
		{
			public Guid ID_P_LIST_ITEM { get; set; }
			public long ID_LOT { get; set; }
			public decimal PRICE { get; set; }

			public Dictionary<string, object> GetExtProperties()
			{
				return new Dictionary<string, object> { { "ID_LOT", ID_LOT } };
			}
		}

		private class MemoryWriter : IChangeLogWriter
		{
			public readonly List<LogRecord> Records = new List<LogRecord>();
			public bool Disposed;

			public void Write(LogRecord record) { lock (Records) Records.Add(record); }

			public Task WriteAsync(LogRecord record, CancellationToken cancellationToken)
			{
				Write(record);
				return Task.FromResult(0);
			}

			public void Dispose() { Disposed = true; }
		}

		private class User : IUserInfoProvider
		{
			public UserInfo GetUserInfo() { return new UserInfo { AppHumanName = "Иванов" }; }
		}

		[Fact]
		public void AChangeIsWrittenThroughTheSinkWithTheEntityAndItsExtraValues()
		{
			var writer = new MemoryWriter();
			var logger = new ChangeLogger(new EmptyChangeLogConfiguration { IsEnabled = true }, writer,
				new ZipSerializer(new JsonSerializer()), new User(), null);
			var item = new PriceItem { ID_P_LIST_ITEM = Guid.NewGuid(), ID_LOT = 42, PRICE = 10.5m };

			logger.Log(item, ChangeType.Modify);

			LogRecord record = Assert.Single(writer.Records);
			Assert.Equal(typeof(PriceItem).FullName, record.TypeName);
			Assert.Equal(ChangeType.Modify, record.ChangeType);
			Assert.Equal(42L, record.ExtProperties["ID_LOT"]);
			Assert.Equal("Иванов", record.User.AppHumanName);
			Assert.True(DateTime.UtcNow - record.ChangedLocalUtc < TimeSpan.FromMinutes(1));
			Assert.Equal(10.5m, new ZipSerializer(new JsonSerializer()).Deserialize<PriceItem>(record.Container).PRICE);

			logger.Dispose();
			Assert.True(writer.Disposed);
		}

		[Fact]
		public void NothingIsWrittenWhileTheLogIsSwitchedOff()
		{
			var writer = new MemoryWriter();
			var logger = new ChangeLogger(new EmptyChangeLogConfiguration(), writer, new JsonSerializer(), null, null);
			logger.Log(new PriceItem(), ChangeType.Save);
			logger.LogAsync(new[] { new PriceItem() }).Wait();
			Assert.Empty(writer.Records);
		}

		[Fact]
		public void ABatchIsLoggedAsModifiedInTheBackground()
		{
			var writer = new MemoryWriter();
			var logger = new ChangeLogger(new EmptyChangeLogConfiguration { IsEnabled = true }, writer, new JsonSerializer(), null, null);
			logger.LogAsync(new List<PriceItem> { new PriceItem { ID_LOT = 1 }, new PriceItem { ID_LOT = 2 } }).Wait();
			Assert.Equal(2, writer.Records.Count);
			Assert.All(writer.Records, r => Assert.Equal(ChangeType.Modify, r.ChangeType));
		}
	}
}
