using System;
using Xunit;

namespace ralraRex.Dictionary.Server.Tests
{
	public class PromotionDalcTests
	{
		[Fact]
		public void PromotionThatCannotBeReadReportsTheFailure()
		{
			// No database here: the promotion query fails at its SqlClient connection.
			Assert.Throws<InvalidOperationException>(() => new PROMOTION_DALC().Load(1));
		}
	}
}
