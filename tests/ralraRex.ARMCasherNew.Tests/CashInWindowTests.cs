using System.Windows.Forms;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The cash-in window the sales screen opens (Shift+F1, MainPresenter.OnCashInRequest): no
    /// cheque is printed for a zero sum; Esc cancels.
    /// </summary>
    public class CashInWindowTests
    {
        private class CashInWindow : FrmCashIn
        {
            public bool Press(Keys key)
            {
                var msg = new Message();
                return ProcessCmdKey(ref msg, key);
            }
        }

        [Fact]
        public void ZeroSumIsNotPrintedAndEscCancels()
        {
            using (var window = new CashInWindow())
            {
                Assert.Equal(0m, window.Cash);
                Assert.True(window.Press(Keys.F9));
                Assert.Equal(DialogResult.None, window.DialogResult);

                Assert.True(window.Press(Keys.Escape));
                Assert.Equal(DialogResult.Cancel, window.DialogResult);
            }
        }
    }
}
