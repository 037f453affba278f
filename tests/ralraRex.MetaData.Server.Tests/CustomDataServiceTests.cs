using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using Xunit;

namespace ralraRex.MetaData.Server.Tests
{
	public class CustomDataServiceTests
	{
		private class BranchDatabase : IConnectionStringProvider
		{
			public string ConnectionString
			{
				get { return "Data Source=branch;Initial Catalog=ralraRex"; }
			}
		}

		[Fact]
		public void CommandsRunOnTheProvidersDatabaseOrOnTheSessionsConnection()
		{
			IConnectionStringProvider saved = ConnectionStringProvider.Current;
			ConnectionStringProvider.Current = new BranchDatabase();
			try
			{
				SqlCommand alone = CustomDataService.CreateCommandText("select getdate()");
				Assert.Equal("Data Source=branch;Initial Catalog=ralraRex", alone.Connection.ConnectionString);
				Assert.Equal(alone.Connection.ConnectionString, new DataService_BL().ConnectionString);

				using (var session = new CustomDataService())
				{
					SqlCommand inSession = CustomDataService.CreateCommandStoredProc("USP_X",
						CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, Guid.Empty));
					Assert.Same(session.Connection, inSession.Connection);
					Assert.Equal(CommandType.StoredProcedure, inSession.CommandType);
					Assert.Equal(DBNull.Value, inSession.Parameters["@ID"].Value);
				}
				Assert.NotSame(alone.Connection, CustomDataService.CreateCommandText("select 1").Connection);
			}
			finally
			{
				ConnectionStringProvider.Current = saved;
			}
		}

		[Fact]
		public void ProcedureScriptIsRunBatchByBatch()
		{
			var batches = DataService_BL.SplitBatches("ALTER PROCEDURE dbo.A @XMLPARAM NTEXT AS SELECT 'GO'\r\nGO\r\n\r\nALTER PROCEDURE dbo.B AS RETURN\r\n go \r\n");

			Assert.Equal(2, batches.Count);
			Assert.Contains("SELECT 'GO'", batches[0]);
			Assert.Contains("dbo.B", batches[1]);
		}
	}
}
