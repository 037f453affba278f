using ralraRex.CommonEx.Controls;
using Xunit;

namespace ralraRex.CommonEx.Controls.Tests
{
	/// <summary>
	/// The numeric box parses what is typed and keeps its value within the rules of its settings.
	/// </summary>
	public class NumericInputTests
	{
		[Fact]
		public void TypingKeepsOnlyWhatMakesANumber()
		{
			NumericBehavior behavior = new NumericBehavior(new NumericBehaviorSettings(',', 2, ".", false, 1000, false));

			Assert.Equal("12,", behavior.Insert("12", 2, 0, '.'));
			Assert.Null(behavior.Insert("12,5", 4, 0, ','));
			Assert.Null(behavior.Insert("12,55", 5, 0, '1'));
			Assert.Null(behavior.Insert("12", 0, 0, '-'));
			Assert.Null(behavior.Insert("100", 3, 0, '1'));
			Assert.Null(new NumericBehavior(NumericBehaviorSettings.N0).Insert("5", 1, 0, ','));
		}

		[Fact]
		public void ValueIsBoundedAndRoundedByTheSettings()
		{
			using (ralraRexNumericBox box = new ralraRexNumericBox { DecimalPlaces = 2, DecimalSeparator = ',', Positive = true })
			{
				int changes = 0;
				box.ValueChanged += delegate { changes++; };

				box.Text = "1 234,567";
				Assert.Equal(1234.57m, box.Value);
				box.Value = -5m;
				Assert.Equal(0m, box.Value);
				Assert.Equal("0,00", box.Text);
				Assert.Equal(2, changes);

				box.Behavior.Settings = NumericBehaviorSettings.Weight;
				box.Text = "2,34567";
				Assert.Equal(2.346m, box.Value);
			}
		}
	}
}
