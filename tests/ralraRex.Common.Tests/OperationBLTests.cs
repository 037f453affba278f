using System.Data.SqlClient;
using ralraRex.Security.BusinessLogic;
using Xunit;

namespace ralraRex.Common.Tests
{
	public class OperationBLTests
	{
		[Fact]
		public void OperationAccessIsAskedOfTheDatabase()
		{
			// No database here (dbhost): the answer of OPERATION$HasOperationAccess can't be had, so
			// the question fails at its SqlClient connection instead of granting the access.
			Assert.Throws<SqlException>(() => new Operation_BL().HasOperationAccess("ralraRex.Dictionary.Server.UNIT_BL", "Save", 1, 0));
		}
	}
}
