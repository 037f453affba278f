using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MongoDB.Bson;
using ralraRex.ChangeLog.Models;
using ralraRex.ChangeLog.Mongo;
using ralraRex.ChangeLog.Rest;
using ralraRex.Rest.Configurations;
using ralraRex.Serialization;
using Xunit;

namespace ralraRex.ChangeLog.Tests
{
	public class SinkTests
	{
		private static LogRecord NewRecord()
		{
			return new LogRecord
			{
				Id = Guid.NewGuid(),
				TypeName = "ralraRex.Invoice.BusinessObjects.INVOICE",
				ChangeType = ChangeType.Delete,
				ChangedLocalUtc = DateTime.UtcNow,
				ExtProperties = new Dictionary<string, object> { { "ID_GOODS_GLOBAL", Guid.NewGuid() }, { "ID_LOT", 7L } },
				Container = new JsonSerializer().SerializeJson("{\"ID\":1}")
			};
		}

		[Fact]
		public void MongoStoresTheRecordUnderItsIdWithStandardGuids()
		{
			LogRecord record = NewRecord();
			BsonDocument document = MongoWriter.ToDocument(record);
			Assert.Equal(BsonBinarySubType.UuidStandard, document["_id"].AsBsonBinaryData.SubType);
			Assert.Equal(record.Id, document["_id"].AsGuid);
			Assert.Equal(record.TypeName, document["TypeName"].AsString);
			Assert.Equal(7L, document["ExtProperties"]["ID_LOT"].AsInt64);
			Assert.Equal(BsonBinarySubType.UuidStandard, document["ExtProperties"]["ID_GOODS_GLOBAL"].AsBsonBinaryData.SubType);
		}

		private static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		[Fact]
		public void TheRestSinkPostsTheRecordAsJsonAndFailsOnAnErrorReply()
		{
			int port = FreePort();
			string prefix = "http://localhost:" + port + "/";
			using (var listener = new HttpListener())
			{
				listener.Prefixes.Add(prefix);
				listener.Start();
				var writer = new RestWriter(new EmptyRestConfiguration { BaseAddress = prefix, User = "hashcode", Password = "secret" });
				LogRecord record = NewRecord();

				Task write = Task.Run(() => writer.Write(record));
				HttpListenerContext context = listener.GetContext();
				string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				Assert.Equal("POST", context.Request.HttpMethod);
				Assert.Equal("/api/ChangeLog", context.Request.Url.AbsolutePath);
				Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("hashcode:secret")), context.Request.Headers["Authorization"]);
				Assert.Contains(record.TypeName, body);
				context.Response.StatusCode = 200;
				context.Response.Close();
				write.Wait(TimeSpan.FromSeconds(30));

				Task failing = Task.Run(() => writer.Write(record));
				context = listener.GetContext();
				context.Response.StatusCode = 500;
				context.Response.Close();
				var error = Assert.Throws<AggregateException>(() => failing.Wait(TimeSpan.FromSeconds(30)));
				Assert.IsType<InvalidOperationException>(error.InnerException);
				writer.Dispose();
			}
		}
	}
}
