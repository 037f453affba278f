/*
 * Refills the cheque form's goods-of-the-day banner panel, but only while the cheque is empty.
 * Goods-day plan entries from the market contract cache are matched against the stock cache by
 * global goods ids. The banner business logic then returns today's sales for the matched goods. Up
 * to twelve banner records are built, first from shuffled groups of goods sharing an actual global
 * id, then from goods without one, and passed to PaintBannersGoodsDay. Any exception in that work
 * is logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Export;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using KellermanSoftware.CompareNetObjects;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.ARMPinpad;
using ralraRex.Discount2;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Reporting.Core;
using System.Diagnostics;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Форма с чеком
    /// </summary>
    public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
    {
        /// <summary>
        /// Заполнение ПроджуриКонтрола баннерами товаров дня
        /// </summary>
        public void AddBannerGoodsDay(object sender, EventArgs e)
        {
            ARMLogger.Trace("Загрузка товаров дня");
            // On a non-UI thread the method posts itself to the UI thread with the same arguments
            // and returns at once, so all panel work below runs on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(AddBannerGoodsDay), new[] { sender, e });

                return;
            }

            // Banners are shown only while the cheque has no lines; otherwise the panel is left
            // untouched.
            if (GetChequeSourceList().Count > 0) return;

            // The old banners are removed before any early return, so an empty promotion or stock
            // list leaves the panel blank rather than stale. The removed tiles are disposed.
            foreach (var tile in flowLayoutPanelGoodsDay.Controls.Cast<Control>().ToArray())
                tile.Dispose();
            flowLayoutPanelGoodsDay.Controls.Clear();
            ClearPromotionControl();
            try
            {
                // Only plan entries of the goods-day event type are kept.
                var goodsDayPhList = ARMBusinessLogic.Caches.MarketContractCaches.MarketContractCache.GoodsPlanByContractorFd.Where(x => x.ID_EVENT_TYPE == GarroNexEventType.GoodsDay).ToList();

                // With no plan entries the method ends here, leaving the panel empty.
                if (goodsDayPhList == null || !goodsDayPhList.Any()) return;

                var stockCache = new StocksCache(cacheManager);
                var stockCacheList = stockCache.GetCache().ToList();
                // A stock entry matches a plan entry naming its actual global id, or naming its
                // own global id when its actual id differs. With own G1 and actual G2, plans G2
                // and G1 both match. With own G1 and no actual id, only G1 matches, through the
                // second test.
                var availableGoodsList = stockCacheList.Where(x => goodsDayPhList.Any(y => (y.ID_GOODS_GLOBAL == x.Value.ID_GOODS_GLOBAL_ACTUAL)
                                                                                            || (y.ID_GOODS_GLOBAL == x.Value.ID_GOODS_GLOBAL && x.Value.ID_GOODS_GLOBAL_ACTUAL != x.Value.ID_GOODS_GLOBAL))).ToList();

                if (availableGoodsList == null || !availableGoodsList.Any()) return;

                var goodsTable = new DataTable();
                goodsTable.Columns.Add("ID_GOODS", typeof(long));
                var goodsIdAdded = new List<long>();

                // The stock cache can hold several entries with one ID_GOODS, so each id goes into
                // the table once before being passed to GetBannerData.
                foreach (var item in availableGoodsList)
                {
                    if (goodsIdAdded.Contains(item.Value.ID_GOODS)) continue;
                    goodsTable.Rows.Add(item.Value.ID_GOODS);
                    goodsIdAdded.Add(item.Value.ID_GOODS);
                }

                var bannerGoodsDayList = new BANNER_GOODS_DAY_BL().GetBannerData(AppConfigManager.IdCashRegister, ArmSecurityManager.CurrentUserId, goodsTable);

                // Each returned record gets the actual global id of the first stock entry with its
                // goods id, or Guid.Empty if that entry has none. Today's sales can then be summed
                // per actual id below.
                foreach (var bgd in bannerGoodsDayList)
                {
                    var goodsFilter = stockCacheList.Where(x => x.Value.ID_GOODS == bgd.ID_GOODS);
                    if (goodsFilter.Any())
                        bgd.ID_GOODS_GLOBAL_ACTUAL = goodsFilter.First().Value.ID_GOODS_GLOBAL_ACTUAL.HasValue ? goodsFilter.First().Value.ID_GOODS_GLOBAL_ACTUAL.Value : Guid.Empty;
                }
                // Only entries with positive ACCESSIBLE and an actual id are grouped. Ordering by
                // fresh Guids shuffles the groups, so a different set of at most 12 can appear on
                // each call.
                var byGoodsGlobActual = availableGoodsList.Where(x => x.Value.ACCESSIBLE > 0 && x.Value.ID_GOODS_GLOBAL_ACTUAL.HasValue)
                    .GroupBy(x => x.Value.ID_GOODS_GLOBAL_ACTUAL)
                    .OrderBy(x => Guid.NewGuid())
                    .Take(12).ToList();

                var bannerDataList = new List<BANNER_GOODS_DAY>();
                foreach (var ggd in byGoodsGlobActual)
                {
                    // A group is never empty. It prefers the entry whose own id equals its actual
                    // id, then the one with the highest MARGINALITY_SUMMARY.
                    var stockBanner = ggd.OrderBy(x => x.Value.ID_GOODS_GLOBAL == x.Value.ID_GOODS_GLOBAL_ACTUAL ? 0 : 1).ThenByDescending(x => x.Value.MARGINALITY_SUMMARY).FirstOrDefault().Value;
                    // A plan entry for the group's actual id is preferred; failing that, any plan
                    // entry naming a member's own global id is used.
                    var matchingPhLlist = goodsDayPhList.Where(x => ggd.Key != null && ggd.Key.Value == x.ID_GOODS_GLOBAL);
                    if (!matchingPhLlist.Any())
                    {
                        matchingPhLlist = goodsDayPhList.Where(x => ggd.Any(y => y.Value.ID_GOODS_GLOBAL == x.ID_GOODS_GLOBAL));
                    }

                    // Sales are summed over all records sharing an actual id with the group. Two
                    // goods ids under one actual id, selling 3 and 2 today, give 5.
                    var goodsQuantitySale = bannerGoodsDayList.Where(x => ggd.Any(y => y.Value.ID_GOODS_GLOBAL_ACTUAL == x.ID_GOODS_GLOBAL_ACTUAL)).Sum(x => x.QUANTITY_SALE_TODAY);

                    // A group without a plan entry adds no banner, so the list can end up shorter
                    // than the number of groups taken.
                    if (matchingPhLlist.Any())
                    {
                        var ph = matchingPhLlist.First();
                        bannerDataList.Add(new BANNER_GOODS_DAY
                        {
                            ID_GOODS = stockBanner.ID_GOODS,
                            BONUS_PROVISOR = stockBanner.BONUS_PROVISOR,
                            MESSAGE = ph.MESSAGE,
                            NAME = stockBanner.GOODS_NAME,
                            PRICE = stockBanner.LOT_PRICE_VAT,
                            QUANTITY_PLAN_PROVISOR = ph.EventPlanDepartment.QUANTITY_PLAN_PROVISOR,
                            QUANTITY_SALE_TODAY = goodsQuantitySale,
                            StockDetail = stockBanner,
                            DATE_FROM_MM = ph.Event.DATE_FROM,
                            DATE_TO_MM = ph.Event.DATE_TO
                        });
                    }
                }

                // Free slots are counted by groups taken, not banners added. They are filled from
                // accessible goods without an actual id, grouped by own global id: with 9 groups
                // taken, up to 3 more.
                if (byGoodsGlobActual.Count() < 12)
                {
                    var nactualGgd = availableGoodsList.Where(x => x.Value.ACCESSIBLE > 0 && !x.Value.ID_GOODS_GLOBAL_ACTUAL.HasValue)
                                        .GroupBy(x => x.Value.ID_GOODS_GLOBAL)
                                        .OrderBy(x => Guid.NewGuid())
                                        .Take(12 - byGoodsGlobActual.Count());

                    foreach (var ggd in nactualGgd)
                    {
                        // The entry with the highest MARGINALITY_SUMMARY represents the group.
                        var stockBanner = ggd.OrderByDescending(x => x.Value.MARGINALITY_SUMMARY).FirstOrDefault().Value;
                        var ph = goodsDayPhList.Where(x => x.ID_GOODS_GLOBAL == stockBanner.ID_GOODS_GLOBAL).FirstOrDefault();
                        if (ph != null)
                        {
                            // Sales come only from the record with the same goods id, or 0 if
                            // GetBannerData returned none for it.
                            var bgd = bannerGoodsDayList.Where(x => x.ID_GOODS == stockBanner.ID_GOODS).FirstOrDefault();
                            decimal bgdQuantity = bgd != null ? bgd.QUANTITY_SALE_TODAY : 0;
                            bannerDataList.Add(new BANNER_GOODS_DAY
                            {
                                ID_GOODS = stockBanner.ID_GOODS,
                                BONUS_PROVISOR = stockBanner.BONUS_PROVISOR,
                                MESSAGE = ph.MESSAGE,
                                NAME = stockBanner.GOODS_NAME,
                                PRICE = stockBanner.LOT_PRICE_VAT,
                                QUANTITY_PLAN_PROVISOR = ph.EventPlanDepartment.QUANTITY_PLAN_PROVISOR,
                                QUANTITY_SALE_TODAY = bgdQuantity,
                                StockDetail = stockBanner,
                                DATE_FROM_MM = ph.Event.DATE_FROM,
                                DATE_TO_MM = ph.Event.DATE_TO
                            });
                        }
                    }
                }
                // All banners collected from both passes are painted in one call.
                PaintBannersGoodsDay(bannerDataList);
            }
            catch (Exception exception)
            {
                // The error and its full exception text are logged as two separate entries; the
                // completion trace below is written in either case.
                ARMLogger.Error("Ошибка при обновлении баннера Товар дня");
                ARMLogger.Error(exception.ToString());
            }
            ARMLogger.Trace("Загрузка товаров дня завершена");
        }
    }
}
