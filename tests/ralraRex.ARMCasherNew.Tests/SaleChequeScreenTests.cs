/*
 * Opens the compensated-discount window without showing it, feeds it details, presses Enter
 * through ProcessCmdKey and checks the DialogResult and the chosen lot. The stock cache it reads
 * is a dictionary put into the process-wide MemoryCache.Default and removed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Caching;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.Loyalty;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The compensated-discount window the sales screen opens (Alt+S), which hands back the chosen
    /// lot from the stock cache.
    /// </summary>
    public class SaleChequeScreenTests
    {

        /// <summary>
        /// A subclass only to reach the protected ProcessCmdKey; the base constructor is given
        /// null.
        /// </summary>
        private class CompensatedDiscountWindow : FrmCompensatedDiscount
        {
            public CompensatedDiscountWindow() : base(null) { }

            public bool Press(Keys key)
            {
                var msg = new Message();
                return ProcessCmdKey(ref msg, key);
            }
        }

        [Fact]
        public void CompensatedDiscountEnterReturnsTheLotFromStockWithItsMyHealthFlag()
        {
            var lot = new STOCK_DETAIL { ID_LOT_GLOBAL = Guid.NewGuid() };
            // The window finds lots in this dictionary under the key StocksCache; the key is
            // removed in finally because MemoryCache.Default is shared by every test.
            new MemoryCacheManager(MemoryCache.Default).Set("StocksCache", new Dictionary<Guid, STOCK_DETAIL> { { lot.ID_LOT_GLOBAL, lot } });
            try
            {
                using (var window = new CompensatedDiscountWindow())
                {
                    window.Init(new[] { new COMPENSATED_DISCOUNT_DETAIL { ID_LOT_GLOBAL = lot.ID_LOT_GLOBAL, IS_MY_HEALTH_ONLY = true } });

                    Assert.True(window.Press(Keys.Return));
                    Assert.Equal(DialogResult.OK, window.DialogResult);
                    Assert.Same(lot, window.StockDetail);
                    // Choosing the line copies its IS_MY_HEALTH_ONLY onto the cached lot itself.
                    Assert.True(lot.IS_MY_HEALTH_ONLY);
                }

                using (var window = new CompensatedDiscountWindow())
                {
                    // a lot no longer in stock: Enter is taken, the window stays open
                    window.Init(new[] { new COMPENSATED_DISCOUNT_DETAIL { ID_LOT_GLOBAL = Guid.NewGuid() } });

                    // Enter is still reported as handled, though no lot is found.
                    Assert.True(window.Press(Keys.Return));
                    Assert.Equal(DialogResult.None, window.DialogResult);
                    Assert.Null(window.StockDetail);
                }
            }
            finally
            {
                MemoryCache.Default.Remove("StocksCache");
            }
        }
    }
}
