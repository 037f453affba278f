using System.Globalization;
using System.Windows.Forms;
using ralraRex.ARMCasher.Controls;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The sum and quantity box of the cash desk's windows (NumericTextBox), keyed as the cashier
    /// keys it.
    /// </summary>
    public class NumericTextBoxTests
    {
        private class SumBox : NumericTextBox
        {
            public void Press(Keys key)
            {
                var msg = new Message();
                ProcessCmdKey(ref msg, key);
            }
        }

        private static string Sum(decimal value)
        {
            return value.ToString("#0.00", CultureInfo.CurrentCulture);
        }

        [Fact]
        public void SumBoxMadeInCodeTakesADigitBeforeTheSeparator()
        {
            // as FrmCashIn makes it: no DecimalDigitCount set
            using (var box = new SumBox())
            {
                // the caret after the 0 of "0.00"
                box.SelectionStart = 1;
                box.Press(Keys.D5);

                Assert.Equal(Sum(5m), box.Text);
                Assert.Equal(5m, box.Value);
            }
        }

        [Fact]
        public void BackspaceInsideTheFractionKeepsTheDigitsAfterTheCaret()
        {
            using (var box = new SumBox { DecimalDigitCount = 2 })
            {
                box.Value = 1.23m;
                // the caret between 2 and 3
                box.SelectionStart = box.Text.Length - 1;
                box.Press(Keys.Back);

                Assert.Equal(Sum(1.3m), box.Text);
            }
        }
    }
}
