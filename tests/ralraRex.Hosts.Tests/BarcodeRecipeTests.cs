/*
 * Checks that BarcodeRecipe.CreateFormat6Recipe builds a recipe from the decoded fields of a
 * format-6 barcode, finding each value by name through BarcodeRecipeFieldMap.
 */
using System;
using ralraRex.Hosts;
using Xunit;

namespace ralraRex.Hosts.Tests
{
	public class BarcodeRecipeTests
	{
		[Fact]
		public void DecodedFieldsOfFormat6BecomeTheRecipe()
		{
			// The field names of the format-6 decoder of the cash register (044), in its order.
			var fields = new[] { "ОГРН_Врача", "КодВрача", "ОГРН_ЛПУ", "КодЛПУ", "СерияРецепта", "НомерРецепта", "КодМКБ",
				"ИсточникФинансирования", "ПроцентЛьготыРецепта", "ПризнакМНН_ТРН", "МНН_ТРН", "СНИЛС", "Дозировка",
				"КоличествоЕдиниц", "КодКатегорииЛьготы", "СрокДействия", "Год", "Месяц", "День", "ПризнакВК" };
			// Values line up with the names above by position.
			var data = new[] { "1027700000000", "D15", "1027739000000", "0501", "45-20", "123456", "E11.9",
				"1", "0", "1", "21341", "12345678901", "500 мг", "60", "081", "1", "20", "3", "17", "0" };

			BarcodeRecipe recipe = BarcodeRecipe.CreateFormat6Recipe(data, new BarcodeRecipeFieldMap(fields));

			// Series and number are joined with a backslash: 45-20 and 123456 give 45-20\123456.
			Assert.Equal("45-20\\123456", recipe.SeriaNumber);
			// Год, Месяц and День make IssueDate, with the two-digit year taken in the 2000s.
			Assert.Equal(new DateTime(2020, 3, 17), recipe.IssueDate);
			Assert.Equal("1027739000000", recipe.LpuOgrn);
			Assert.Equal("E11.9", recipe.MkbCode);
			// Flag fields are text: "1" gives true for IsMnn and "0" false for IsVk, and
			// КоличествоЕдиниц "60" becomes the decimal 60.
			Assert.Equal(1, recipe.FundingSource);
			Assert.True(recipe.IsMnn);
			Assert.Equal("21341", recipe.TrnCode);
			Assert.Equal(60m, recipe.Quantity);
			Assert.False(recipe.IsVk);
			Assert.True(recipe.IsFull);
			// A recipe made from series and number alone is not full.
			Assert.False(new BarcodeRecipe("45-20", "123456").IsFull);
		}
	}
}
