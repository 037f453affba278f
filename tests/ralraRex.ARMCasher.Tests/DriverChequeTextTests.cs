using System;
using System.Collections.Generic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.IO;
using ralraRex.KKMWrapper;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    /// <summary>
    /// What the drivers that register a cheque as one sum print as text (the older Atol and
    /// Shtrih drivers), and the data blocks the Shtrih driver sends.
    /// </summary>
    public class DriverChequeTextTests
    {
        private static KKM_CHEQUE SaleCheque()
        {
            var cheque = new KKM_CHEQUE(new CHEQUE { CHEQUE_TYPE = "SALE" }, "Cash", false, 0, DateTime.Now, false, null, null)
            {
                SUMM = 90m, SUM_DISCOUNT = 10m, SUM_CREDIT = 45m
            };
            cheque.CHEQUE_ITEMS.Add(new KKM_CHEQUE_ITEM
            {
                UNIT_NAME = "уп", GOODS_NAME = "Аспирин", QUANTITY = 2, LOT_PRICE_VAT = 50m, SUMM = 90m, SUMM_DISCOUNT = 10m,
                SCALING_RATIO_FACTOR = true, SERIES = "A1"
            });
            return cheque;
        }

        [Fact]
        public void ItemsAndFooterFollowPrintSettings()
        {
            var driver = new TextDriver();
            try
            {
                KkmWrapperSettings.PrintDiscountPercent = true;
                driver.PrintItemsAndFooter(SaleCheque());
            }
            finally
            {
                KkmWrapperSettings.PrintDiscountPercent = false;
            }

            Assert.Equal(new[]
            {
                "1.уп Аспирин Серия:A1 СГ:________(Скидка:10.00%=10.00)",
                "  2 x 50.00 = 100.00",
                "СКИДКА НА ЧЕК: 10.00%",
                "Скидка на сумму чека по льготе:50.00%"
            }, driver.Lines);

            driver.Lines.Clear();
            driver.PrintChequeItemsSHRTIH(SaleCheque(), driver.Lines.Add);
            Assert.Equal("1.уп Аспирин Серия:A1 СГ:________", driver.Lines[0]);
            Assert.Equal(2, driver.Lines.Count);
        }

        [Fact]
        public void LastDataBlockIsShorter()
        {
            byte[] data = { 1, 2, 3, 4, 5 };

            Assert.Equal(new byte[] { 3, 4 }, data.SubstringTaleSafeMode(2, 2));
            Assert.Equal(new byte[] { 5 }, data.SubstringTaleSafeMode(4, 2));
            Assert.Empty(data.SubstringTaleSafeMode(6, 2));
        }

        /// <summary>Driver of the tests: keeps the printed lines.</summary>
        private class TextDriver : RecordingDriver
        {
            public readonly List<string> Lines = new List<string>();

            public void PrintItemsAndFooter(KKM_CHEQUE cheque)
            {
                PrintChequeItemsATOL(cheque);
                PrintChequeFooterATOL(cheque, null, 42);
            }

            protected override void DrawString(string data)
            {
                Lines.Add(data);
            }
        }
    }
}
