using System;
using System.Reflection;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.Client.Core.Constants;
using ralraRex.Client.Core.Constants.F3Mobile;
using ralraRex.Client.Core.VatCorrect;
using Xunit;

namespace ralraRex.Client.Tests
{
    public class OptionEditorsTests
    {
        /// <summary>
        /// A KIZ_DOC staleness option that was never saved opens in its editor at the lowest
        /// period the editor allows, 30 days, and is saved as such.
        /// </summary>
        [Fact]
        public void UnsavedKizPeriodOpensAtThirtyDays()
        {
            using (var editor = new UCSysOptionKizPeriodExpiration())
            {
                var option = new SYS_OPTION();
                editor.Object2Control(option);
                editor.Control2Object(option);
                Assert.Equal(30, ralraRex.CommonEx.SysOption.Deserialize<SysOptionKizPeriodExpiration>(option.VALUE).Timespan);
            }
        }

        /// <summary>
        /// Devices added to the F3Mobile registration option that has no stored value yet are
        /// saved with the option.
        /// </summary>
        [Fact]
        public void DevicesAddedToAnEmptyRegistrationAreSaved()
        {
            using (var editor = new UCSysOptionRegDevice2F3Mobile())
            {
                var option = new SYS_OPTION();
                editor.Object2Control(option);
                typeof(UCSysOptionRegDevice2F3Mobile).GetMethod("btnAdd_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(editor, new object[] { null, EventArgs.Empty });
                var rows = (BindingSource)typeof(UCSysOptionRegDevice2F3Mobile).GetField("bindingSource", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                ((RegDevice2F3Mobile)rows[0]).IMEI = "356938035643809";

                Assert.Null(editor.ValidateValues());
                editor.Control2Object(option);
                Assert.Contains("356938035643809", option.VALUE);
            }
        }

        /// <summary>A VAT correction line's sum reads back as it was set, however often it is read.</summary>
        [Fact]
        public void VatCorrectionSumDoesNotGrowWhenRead()
        {
            var item = new VAT_CORRECT_ITEM { SUM_SUP = 120m, SUMM = 500m };
            Assert.Equal(500m, item.SUMM);
            Assert.Equal(500m, item.SUMM);
        }
    }
}
