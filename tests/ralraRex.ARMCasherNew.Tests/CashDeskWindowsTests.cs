using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Controls;
using ralraRex.ARMCasherNew.Forms;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The cash desk as the cashier uses it: the LOTO goods window with no goods to show, a print
    /// after the session could not be checked, and the window that splits a lot stored in part
    /// packs.
    /// </summary>
    public class CashDeskWindowsTests
    {
        private class LotoWindow : FrmLOTOCards
        {
            public LotoWindow(IEnumerable<AP_CO_GROUP> groups)
            {
                typeof(FrmLOTOCards).GetProperty("List").SetValue(this, groups);
                OnLoad(EventArgs.Empty);
            }

            public bool Press(Keys key)
            {
                var msg = new Message();
                return ProcessCmdKey(ref msg, key);
            }
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void LotoWindowWithOnlyEmptyGroupsTakesEnterAndClosesOnEscape()
        {
            // every group of the goods is empty, so no tab is built
            using (var window = new LotoWindow(new[] { new AP_CO_GROUP { APCODE_NAME = "Витамины" } }))
            {
                Assert.True(window.Press(Keys.Return));
                Assert.Null(window.StockDetail);

                Assert.True(window.Press(Keys.Escape));
                Assert.Equal(DialogResult.Cancel, window.DialogResult);
            }
        }

        [Fact]
        public void PrintAfterAFailedSessionCheckFailsAgainInsteadOfPrintingNothing()
        {
            // no session is open and the till's database can't be reached, so the session check
            // before the print fails; the next print must not return as if one were running
            var cheques = new[] { new CHEQUE() };
            Assert.NotNull(Record.Exception(() => ChequeManager.PrintChequeInternal(cheques, false)));
            Assert.NotNull(Record.Exception(() => ChequeManager.PrintChequeInternal(cheques, false)));
        }

        [Fact]
        public void SplittingALotOfHalfPacksCountsThePacksOfTheLot()
        {
            using (var form = new FrmDisassemblingLot())
            {
                // the lot is kept in halves of a 10-tablet pack: one half holds 5 tablets
                form.GetType().GetField("_baseScalingRatio", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(form, new ARM_SCALING_RATIO { ID_SCALING_RATIO = 1, NUMERATOR = 1, DENOMINATOR = 2 });
                Field<NumericTextBox>(form, "numAccessible").Value = 1;
                var unit = Field<ComboBox>(form, "cmbUnit");
                unit.Items.Add(new ARM_SCALING_RATIO { ID_SCALING_RATIO = 2, NUMERATOR = 1, DENOMINATOR = 10 });
                unit.SelectedIndex = 0;
                Assert.Equal(5m, Field<NumericTextBox>(form, "txtQuantityDivised").Value);

                // 10 tablets need two halves, but one is in stock
                Field<NumericTextBox>(form, "txtQuantityDivised").Value = 10;
                var ok = Assert.Throws<TargetInvocationException>(() => form.GetType()
                    .GetMethod("buttonOk_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, EventArgs.Empty }));
                Assert.Equal("Недостаточно товара на складе", ok.InnerException.Message);
            }
        }
    }
}
