/*
 * Checks ParamSet filter text: a nested set becomes one parenthesized group joined with AND, its
 * leaves are counted and found by name, and an open period adds nothing; also that User keeps its
 * name when a login is refused.
 */
using System.Linq;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects;
using Xunit;

namespace ralraRex.Common.Tests
{
	public class ParamSetTests
	{
		[Fact]
		public void NestedSetIsGroupedAndLeavesAreEnumeratedInOrder()
		{
			// As OperationPermission_BL asks for the permissions of a category and its subcategories.
			IParamSet ps = new ParamSet("ID_OPERATION");
			// The inner set joins LIKE and equality with OR and is added whole, so it stays one
			// group under the outer AND.
			ps.And(new ParamSet("CATEGORY", Predicate.Like, "A\\%").Or("CATEGORY", "A"));

			Assert.Equal("((ID_OPERATION is null) AND (CATEGORY LIKE 'A\\%' OR CATEGORY = 'A'))", ps.GetFilterExpression());
			// Three leaves: ID_OPERATION and the two CATEGORY ones; the indexer gives the first
			// CATEGORY leaf, the LIKE one.
			Assert.Equal(3, ps.Count);
			Assert.Equal("A\\%", ps["CATEGORY"].Value);
		}

		[Fact]
		public void OpenPeriodAddsNoDanglingRule()
		{
			// As ralraRexInterchange adds the period of the publications, which may be open at both ends.
			IParamSet ps = new ParamSet("ID_PUBLICATION", 7L);
			ps.And(ParamSet.Between("DATE_MODIFIED", new Period()));

			// GetParameterString is reached by reflection through IParamSetInternal; it prefixes
			// columns with the alias P and names each parameter after its column.
			var text = typeof(ParamSet).GetInterfaces().Single(i => i.Name == "IParamSetInternal").GetMethod("GetParameterString");
			Assert.Equal("((P.ID_PUBLICATION = @ID_PUBLICATION))", text.Invoke(ps, new object[] { new SqlDbProvider(""), "P" }));
			Assert.Equal("((ID_PUBLICATION = 7))", ps.GetFilterExpression());
		}

		[Fact]
		public void UserLoginTakesOnlyLettersAndDigits()
		{
			var user = new User();
			user.NAME = "Иванов2";

			// The rejected setter throws and leaves the earlier name in place.
			Assert.Throws<System.Exception>(() => user.NAME = "ivanov.a");
			Assert.Equal("Иванов2", user.NAME);
		}
	}
}
