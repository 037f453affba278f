using System.Windows.Forms;
using ralraRex.SmartBarCodeScan.Client;
using Xunit;

namespace ralraRex.PartsH.Tests
{
    public class SmartScanQuantityTests
    {
        // The scan form's EnterQuantity takes the quantity on OK and shows ErrorMessage as an alert:
        // a failed label print must still accept the quantity and report why.
        [Fact]
        public void Ok_WithLabelPrintingButNoScenario_AcceptsQuantityAndReportsError()
        {
            using (var form = new XtraFormQuantity())
            {
                form.SpinEditQuantity.Value = 7;
                form.PrintLabel = true;
                form.Item = new DocumentItem { QUANTITY = 10, GOODS_NAME = "Аспирин" };

                form.Shown += delegate { form.AcceptButton.PerformClick(); };

                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Equal(7m, form.SpinEditQuantity.Value);
                Assert.Equal("Не выбран сценарий печати этикеток", form.ErrorMessage);
            }
        }
    }
}
