using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Server;
using ralraRex.Server.Core;
using Xunit;

namespace ralraRex.MetaData.Server.Tests
{
	public class SqlLoaderTests
	{
		private static object Value(SqlCommand command, string name)
		{
			return command.Parameters[name].Value;
		}

		[Fact]
		public void InsertOfABranchLeavesItsIdentityToTheTableAndSendsValuesAsParameters()
		{
			var loader = new SqlLoader<ENTERPRISE_BRANCH>("ENTERPRISE_BRANCH", new DataService_BL("Data Source=none"));
			var branch = new ENTERPRISE_BRANCH { ID_CONTRACTOR = 7, CODE = "O'Neil", IS_SELF = true, ID_GLOBAL = 3 };

			SqlCommand command = loader.CreateInsertCommand(branch);

			Assert.Equal("insert into [ENTERPRISE_BRANCH] ([ID_CONTRACTOR], [CODE], [IS_SELF], [IS_ACTIVE], [ID_GLOBAL]) "
				+ "values (@ID_CONTRACTOR, @CODE, @IS_SELF, @IS_ACTIVE, @ID_GLOBAL); select cast(scope_identity() as bigint)", command.CommandText);
			Assert.Equal("O'Neil", Value(command, "@CODE"));
			Assert.Equal(true, Value(command, "@IS_SELF"));
			Assert.Equal(5, command.Parameters.Count);
		}

		[Fact]
		public void StoreCodeIsWrittenAndFoundByItsGuidKey()
		{
			var loader = new SqlLoader<STORE_CODE>("STORE_CODE", new DataService_BL("Data Source=none"));
			var key = Guid.NewGuid();
			var code = new STORE_CODE { ID_STORE_CODE_GLOBAL = key, STORE_CODE_EXT = "A1" };

			SqlCommand insert = loader.CreateInsertCommand(code);
			SqlCommand update = loader.CreateUpdateCommand(code);
			SqlCommand load = loader.CreateLoadByIdCommand(key.ToString());

			Assert.StartsWith("insert into [STORE_CODE] ([ID_STORE_CODE_GLOBAL], ", insert.CommandText);
			Assert.DoesNotContain("scope_identity", insert.CommandText);
			Assert.EndsWith(" where [ID_STORE_CODE_GLOBAL] = @ID_STORE_CODE_GLOBAL", update.CommandText);
			Assert.Equal(key, Value(update, "@ID_STORE_CODE_GLOBAL"));
			Assert.Equal("A1", Value(update, "@STORE_CODE_EXT"));
			Assert.Equal("select * from [STORE_CODE] where [ID_STORE_CODE_GLOBAL] = @id", load.CommandText);
			Assert.Equal(key, Value(load, "@id"));
		}

		[Fact]
		public void ProcedureCallOfBranchLoadTakesItsArgumentsAsParameters()
		{
			SqlCommand command = SqlLoader<ENTERPRISE_BRANCH>.Format("ENTERPRISE_BRANCH_LOAD {0}, '{1}', {0}", new object[] { 5L, null });

			Assert.Equal("ENTERPRISE_BRANCH_LOAD @p0, @p1, @p0", command.CommandText);
			Assert.Equal(5L, Value(command, "@p0"));
			Assert.Equal(DBNull.Value, Value(command, "@p1"));
		}

		[Fact]
		public void RowOfTheBranchProcedureFillsMarkedAndNamedProperties()
		{
			var table = new DataTable();
			table.Columns.Add("ID_ENTERPRISE_BRANCH", typeof(long));
			table.Columns.Add("CODE", typeof(string));
			table.Columns.Add("IS_SELF", typeof(int));
			table.Columns.Add("CONTRACTOR_NAME", typeof(string));
			table.Rows.Add(12L, DBNull.Value, 1, "Аптека");

			ENTERPRISE_BRANCH branch = new SqlLoaderEx<ENTERPRISE_BRANCH>().LoadItem(table);

			Assert.Equal(12L, branch.ID_ENTERPRISE_BRANCH);
			Assert.Null(branch.CODE);
			Assert.True(branch.IS_SELF);
			Assert.Equal("Аптека", branch.CONTRACTOR_NAME);
			Assert.Null(new SqlLoader<ENTERPRISE_BRANCH>().LoadItem(table.Clone()));
		}
	}
}
