using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace ralraRex.Common.Tests
{
	public class DalcUtilsTests
	{
		[Fact]
		public void NullMarkersGoOutAsDbNull()
		{
			var cmd = new SqlCommand("dbo.USP_STORE_REMAINS");
			// The marker is boxed apart from the value, as a caller passing two numbers does.
			DalcUtils.AddParameterIn(cmd, "@ID_STORE", SqlDbType.BigInt, 0L, 0L);
			DalcUtils.AddParameterIn(cmd, "@DATE_TO", SqlDbType.DateTime, DateTime.MaxValue);

			Assert.Equal(DBNull.Value, cmd.Parameters["@ID_STORE"].Value);
			Assert.Equal(DBNull.Value, cmd.Parameters["@DATE_TO"].Value);
		}
	}
}
