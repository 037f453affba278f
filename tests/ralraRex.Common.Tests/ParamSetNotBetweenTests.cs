/*
 * Checks that NotBetween turns a period into a strict less-than on its start OR a strict
 * greater-than on its end.
 */
using System;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using Xunit;

namespace ralraRex.Common.Tests
{
	public class ParamSetNotBetweenTests
	{
		[Fact]
		public void NotBetweenTakesWhatLiesOutsideThePeriod()
		{
			IParamSet ps = ParamSet.NotBetween("DATE_MODIFIED", new Period(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31)));

			Assert.Equal("(DATE_MODIFIED < '01/01/2024 00:00:00' OR DATE_MODIFIED > '01/31/2024 00:00:00')", ps.GetFilterExpression());
		}
	}
}
