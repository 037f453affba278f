using System;
using System.Data;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.Client;
using ralraRex.MetaData.Core;
using ralraRex.prinoTo.API.Client;
using Xunit;

namespace ralraRex.Acts.Tests
{
	/// <summary>
	/// Part 127: the movement request journal's actions, created as the client's grid creates them
	/// (by assembly and type name); part 009: the web VAT lookup of a lot; part 012: the defect check.
	/// </summary>
	public class InterfirmMovingRequestTests
	{
		private static IPluginGridAction Create(string className)
		{
			return (IPluginGridAction)MetaNetType.CreateInstance(new MetaNetType
			{
				AssemblyName = "ralraRex.InterfirmMoving",
				TypeName = "ralraRex.InterfirmMoving.Client." + className
			});
		}

		private static DataRow Row(string state, long from, long self)
		{
			var table = new DataTable();
			table.Columns.Add("DOC_STATE", typeof(string));
			table.Columns.Add("ID_CONTRACTOR_FROM", typeof(long));
			table.Columns.Add("ID_CONTRACTOR_SELF", typeof(long));
			return table.Rows.Add(state, from, self);
		}

		// A request is posted and unposted by its sender only, in its own state; a saved one is
		// deleted, a deleted one restored, and a movement is made from a posted one.
		[Fact]
		public void RequestActionsFollowTheStateAndTheSender()
		{
			Assert.True(Create("MovementRequestAdd").IsEnabled(null, null));
			Assert.False(Create("MovementRequestProc").IsEnabled(null, null));

			Assert.True(Create("MovementRequestProc").IsEnabled(null, Row("PREP", 5, 5)));
			Assert.False(Create("MovementRequestProc").IsEnabled(null, Row("PREP", 5, 7)));
			Assert.False(Create("MovementRequestProc").IsEnabled(null, Row("SAVE", 5, 5)));

			Assert.True(Create("MovementRequestUnProc").IsEnabled(null, Row("PROC", 5, 5)));
			Assert.True(Create("MovementRequestCreateMovement").IsEnabled(null, Row("PROC", 5, 5)));
			Assert.False(Create("MovementRequestCreateMovement").IsEnabled(null, Row("PROC", 4, 5)));

			Assert.True(Create("MovementRequestDelete").IsEnabled(null, Row("SAVE", 1, 2)));
			Assert.False(Create("MovementRequestDelete").IsEnabled(null, Row("DEL", 1, 2)));
			Assert.True(Create("MovementRequestRestore").IsEnabled(null, Row("DEL", 1, 2)));
		}

		// The return act's VAT lookup asks the prinoTo API (093) for the root lot with the user's
		// sign-in (the service writes LOT by its fields, e.g. vat_sup); an unknown lot comes back as null.
		[Fact]
		public void WebVatLookupAsksTheServiceForTheRootLot()
		{
			var listener = new HttpListener();
			int port = new Random().Next(20000, 40000);
			string prefix = "http://localhost:" + port + "/";
			listener.Prefixes.Add(prefix);
			listener.Start();
			try
			{
				Guid idLot = Guid.NewGuid();
				string seenQuery = null, seenAuth = null;
				Task server = Task.Run(() =>
				{
					for (int i = 0; i < 2; i++)
					{
						HttpListenerContext context = listener.GetContext();
						seenQuery = context.Request.Url.PathAndQuery;
						seenAuth = context.Request.Headers["Authorization"];
						byte[] body = Encoding.UTF8.GetBytes(i == 0 ? "{\"vat_sup\":10}" : "null");
						context.Response.ContentType = "application/json";
						context.Response.OutputStream.Write(body, 0, body.Length);
						context.Response.Close();
					}
				});

				var client = new PrinoToAPIClient(new PrinoToAPIClientSettings { Host = prefix, Login = "hashcode" }, "h1");

				Assert.Equal(10, client.GetRootLot(idLot).VAT_SUP);
				Assert.Equal("/api/ProApteka/RootLot?idLot=" + idLot, seenQuery);
				Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("hashcode:h1")), seenAuth);
				Assert.Null(client.GetRootLot(idLot));
				server.Wait(5000);
			}
			finally
			{
				listener.Close();
			}
		}
	
		// The return act's defect check (012) with no lines lets the act through without a lookup.
		[Fact]
		public void DefectCheckOfAnEmptyReturnPassesWithoutALookup()
		{
			var detector = new GoodsDefectDetector();
			var none = new System.Collections.Generic.List<ACT_RETURN_FROM_BUYER_ITEM>();

			Assert.Empty(detector.CheckDefect(none));
			Assert.Equal(System.Windows.Forms.DialogResult.OK, detector.CheckDefectWithInform(none, true));
		}
	}
}
