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
    /// The sales screen (FrmSaleCheque): the loyalty lines of its discount list (the buyer named by
    /// phone or by card), and the compensated-discount window it opens (Alt+S), which hands back the
    /// chosen lot from the stock cache.
    /// </summary>
    public class SaleChequeScreenTests
    {
        [Fact]
        public void LoyaltyBuyerIsNamedByPhoneOrByCard()
        {
            // FrmSaleCheque.OnRefreshDiscountInfo writes "<title>: <id>" for each programme of the cheque
            var byPhone = new LoyaltyCardInfo { ClientIdType = PublicIdType.Phone, Phone = "89123456789", CardNumber = "2000123" };
            Assert.Equal("Телефон", LoyaltyProgManager.GetPublicIdTypeTitle(byPhone.ClientIdType));
            Assert.Equal("+7 (912) 345-67-89", LoyaltyProgManager.FormatPublicId(byPhone.GetPublicId(), byPhone.ClientIdType));
            Assert.Equal("+7 (912) 345-67-89", LoyaltyProgManager.FormatPublicId("9123456789", PublicIdType.Phone));
            // not a Russian mobile number: shown as the programme gave it
            Assert.Equal("+44 20 7946 0958", LoyaltyProgManager.FormatPublicId("+44 20 7946 0958", PublicIdType.Phone));

            var byCard = new LoyaltyCardInfo { CardNumber = "79123456789", Phone = "89123456789" };
            Assert.Equal("Карта", LoyaltyProgManager.GetPublicIdTypeTitle(byCard.ClientIdType));
            Assert.Equal("79123456789", LoyaltyProgManager.FormatPublicId(byCard.GetPublicId(), byCard.ClientIdType));
        }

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
            new MemoryCacheManager(MemoryCache.Default).Set("StocksCache", new Dictionary<Guid, STOCK_DETAIL> { { lot.ID_LOT_GLOBAL, lot } });
            try
            {
                using (var window = new CompensatedDiscountWindow())
                {
                    window.Init(new[] { new COMPENSATED_DISCOUNT_DETAIL { ID_LOT_GLOBAL = lot.ID_LOT_GLOBAL, IS_MY_HEALTH_ONLY = true } });

                    Assert.True(window.Press(Keys.Return));
                    Assert.Equal(DialogResult.OK, window.DialogResult);
                    Assert.Same(lot, window.StockDetail);
                    Assert.True(lot.IS_MY_HEALTH_ONLY);
                }

                using (var window = new CompensatedDiscountWindow())
                {
                    // a lot no longer in stock: Enter is taken, the window stays open
                    window.Init(new[] { new COMPENSATED_DISCOUNT_DETAIL { ID_LOT_GLOBAL = Guid.NewGuid() } });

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
