/*
 * Shows the list of deferred cheques and prepares a selected one for issuing at the till. A filter
 * change reloads the master list from the model and binds it. Moving to another row loads that
 * cheque's items and payments into the detail binding, but only if they are not already loaded.
 * Issuing checks VAT, builds a ChequeQueueInfo with payments and discount programs, attaches
 * profit data, passes marking codes to the KKM and binds any internet-order recipe before closing
 * the view. The caller then reads ChequeQueue, and the event subscriptions made in the constructor
 * are removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Caching;
using System.Text;
using System.Windows.Forms;

using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.MarketContractCaches;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using ralraRex.ARMBusinessLogic.RetailRecipe;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Helpers;
using ralraRex.ARMCasherNew.Reports;
using ralraRex.ARMCasherNew.RetailRecipe;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.KKMWrapper;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.ARMCasherNew.Presenter
{
    /// <summary>
    /// Представитель списка отложенных чеков
    /// </summary>
    internal class DepositChequePresenter : BaseChequeListPresenter<IDepositChequeList>
    {
        /// <summary>
        /// Set by View_IssueCheque and set back to null when the store check fails; read through
        /// ChequeQueue, where null means there is nothing to issue.
        /// </summary>
        private ChequeQueueInfo chequeQueueInfo;

        /// <summary>
        /// Отложенные интернет-чеки
        /// </summary>
        public bool IsEshop { private get; set; }

        /// <summary>
        /// Представитель списка отложенных чеков
        /// </summary>
        public DepositChequePresenter(IDepositChequeList view)
            : base(view)
        {
            // Every handler wired here is unsubscribed in Dispose, so a new event must be added to
            // both places.
            View.FilterChanged += View_FilterChanged;
            View.DeleteCheque += View_DeleteCheque;
            View.IssueCheque += View_IssueCheque;
            View.PrintCashMemoReport += View_PrintCashMemoReport;
            // Maps keys to captions that the view shows through RegHotKeys; HotKeyHandler below
            // handles only F3, Alt+F3 and Escape itself.
            Dictionary<Keys, String> dtHotKeys = new Dictionary<Keys, string>();

            dtHotKeys.Add(Keys.Return, "Оформить");
            dtHotKeys.Add(Keys.F3,     "Товарный чек");
            dtHotKeys.Add(Keys.F4,     "Объединить");
            // F8 is offered only to users allowed to delete deferred cheques; View_DeleteCheque
            // checks the same right again.
            if (ArmSecurityManager.AllowDeleteDeferredCheque)
            {
                dtHotKeys.Add(Keys.F8, "Удалить");
            }
            // Combining the flags makes Alt+F3 a key distinct from plain F3.
            dtHotKeys.Add(Keys.F3 | Keys.Alt, "Квитанция Оптика");

            ((IChequeListView)View).RegHotKeys(dtHotKeys);
        }

        /// <summary>
        /// Отложенный чек - оформление
        /// </summary>
        private void View_IssueCheque(object sender, EventArgs e)
        {
            // Current is null when the list is empty, and the handler then does nothing.
            var cheque = (CHEQUE)MasterBs.Current;
            if (cheque == null)
            {
                return;
            }

            var vatValidator = new ItemVatValidator();
            // A single item that fails the VAT check (validated against the current time) stops
            // issuing before any queue state is built.
            if (cheque.CHEQUE_ITEMS.Any(item => !vatValidator.Validate(item, DateTime.Now, true)))
            {
                return;
            }

            ARMLogger.Trace("Оформление отложенного чека");

            chequeQueueInfo = new ChequeQueueInfo
                    {
                        Cheque = cheque
                    };

            // Payments are read from the ExternalFarmNet server with a filter string built from
            // the cheque's global id.
            cheque.SetChequePayments(
                PaymentModel.List(string.Format("ID_CHEQUE_GLOBAL = '{0}'", cheque.ID_CHEQUE_GLOBAL),
                                  ServerType.ExternalFarmNet));

            var chequeBl = new CHEQUE_BL();
            var discountPrograms = chequeBl.ListChequeDiscountPrograms(cheque, ServerType.ExternalFarmNet);

            // The Cast throws if any returned program is not a DISCOUNT2_PROGRAM.
            var programs = discountPrograms.Cast<DISCOUNT2_PROGRAM>().ToList();
            chequeQueueInfo.DiscountProgramList = programs;

            // Profit data, marking codes and digital info are all handled before the store check
            // below; an exception from SendKizMarksToKKM ends the handler here.
            BindProfitToCheque(cheque);
            SendKizMarksToKKM(cheque);

            cheque.SetDigitalChequeInfo();

            // When items do not belong to this ARM's store, the queue is cleared so ChequeQueue
            // yields null; the view may still close below.
            if (!BaseFocusedForm.ValidateChequeItemsIsItFromStoreForThisArm(chequeQueueInfo.Cheque, true))
            {
                chequeQueueInfo = null;
            }

            // The view closes when the cheque has no recipe or the recipe was bound; on failure
            // the user stays on the list.
            if (BindRetailRecipeToCheque(cheque))
            {
                View.Close();
            }
        }

        /// <summary>
        /// Shows a wait form and runs ChequeManager.CheckKizMark for every marking code of every
        /// item, passing that item's Numerator, Denominator and QUANTITY with an undefined process
        /// type. Errors are logged and rethrown, and the form is closed in every case.
        /// </summary>
        private void SendKizMarksToKKM(CHEQUE cheque)
        {
            ARMLogger.Trace("Показываем форму 'Идет передача кодов маркировки в ККМ. Подождите...'");

            using (FrmKizMarkSendToKKMProcess frm = new FrmKizMarkSendToKKMProcess())
            {
                ARMLogger.Trace("Показываем форму (Show)");
                frm.Show();
                // Lets the form paint before the loop, which runs synchronously on the UI thread.
                Application.DoEvents();

                try
                {
                    foreach (CHEQUE_ITEM ch_item in cheque.CHEQUE_ITEMS)
                    {
                        foreach (KizItem kizMark in ch_item.Kiz)
                        {
                            ChequeManager.CheckKizMark(kizMark.BARCODE,
                                                       ch_item.Numerator,
                                                       ch_item.Denominator,
                                                       ch_item.QUANTITY,
                                                       KMProcessType.Undefined);
                        }
                    }
                }
                catch (Exception e)
                {
                    ARMLogger.Error("Ошибка при передачи кодов маркировки в ККМ.");
                    ARMLogger.Error(e.ToString());
                    // Rethrowing keeps the original stack and aborts View_IssueCheque.
                    throw;
                }
                finally
                {
                    ARMLogger.Trace("Закрываем форму (Close)");
                    frm.Close();
                }
            }
        }

        /// <summary>
        /// Returns true at once when the cheque has no recipe GUID. Otherwise it fetches the
        /// recipe, matches its items against the cheque's internet-order lots and stores the result
        /// in cheque.RetailRecipeApply. Each failure shows a message and returns false, which
        /// leaves RetailRecipeApply unset.
        /// </summary>
        internal static Boolean BindRetailRecipeToCheque(CHEQUE cheque)
        {
            if (cheque.INTERNET_ORDER_RECIPE_GUID == Guid.Empty)
            {
                return true;
            }

            var par = new RetailRecipePatientParam
            {
                RecipeGuid = cheque.INTERNET_ORDER_RECIPE_GUID,
            };
            IERecipeResponse recipes = RetailRecipeManager.RetailRecipePatient(par);

            if (RetailRecipeManager.IsEmptyRecipes(recipes))
            {
                UtilsArm.ShowMessageInformationOK(string.Format("Не удалось получить рецепт с RecipeGuid = {0}.\nЧек не будет связан с рецептом.\nЧек не может быть отпущен.",
                                                                cheque.INTERNET_ORDER_RECIPE_GUID));
                return false;
            }

            // Only the first recipe in the response is used.
            IERecipe irecipe = recipes.Items.First();
            if (RetailRecipeManager.IsRecipeError(irecipe))
            {
                UtilsArm.ShowMessageInformationOK(string.Format("По запрошенному рецепту с RecipeGuid = {0} есть ошибки.\n{1}\nЧек не будет связан с рецептом.\nЧек не может быть отпущен.",
                                                                cheque.INTERNET_ORDER_RECIPE_GUID,
                                                                irecipe.InfoMessageView));
                return false;
            }

            if (irecipe.Items == null || !irecipe.Items.Any())
            {
                UtilsArm.ShowMessageInformationOK(string.Format("Рецепт с RecipeGuid = {0} не содержит позиции выписки.\nЧек не будет связан с рецептом.\nЧек не может быть отпущен.",
                                                                cheque.INTERNET_ORDER_RECIPE_GUID));
                return false;
            }

            // The outer map holds one entry keyed by this recipe, and the inner map links each
            // recipe item to its lot takes; the final apply reads the inner map back through the
            // outer one.
            var retailRecipeApplyEventArgsItems = new Dictionary<IERecipe, Dictionary<IERecipeItem, List<RetailRecipeLotTakeEventArgs>>>();
            var retailRecipeApplyEventArgsLotTakes = new Dictionary<IERecipeItem, List<RetailRecipeLotTakeEventArgs>>();
            retailRecipeApplyEventArgsItems.Add(irecipe, retailRecipeApplyEventArgsLotTakes);
            var selectLotInfo = new RetailRecipeSelectLotInfo(irecipe);

            var itemMissListStr = new StringBuilder();
            foreach (IERecipeItem irecipeItem in irecipe.Items)
            {
                // A recipe item that already has lot takes is skipped; one that matched nothing is
                // not stored, so a repeat of it is searched again.
                if (retailRecipeApplyEventArgsLotTakes.ContainsKey(irecipeItem))
                {
                    continue;
                }
                var retailRecipeApplyEventArgsLotTakesList = new List<RetailRecipeLotTakeEventArgs>();

                var lotSelector = new LotSelector();
                // The filter text is the item's prefix and query joined together; the cheque and
                // selectLotInfo go in as context.
                lotSelector.SetFilter(string.Format("{0}", irecipeItem.PrefixSearchQuery + irecipeItem.SearchQuery), cheque, null, selectLotInfo);
                if (lotSelector.List != null)
                {
                    // Only internet-order cheque items whose lot appears in the selector's list
                    // count. The query is lazy and runs again in the loop.
                    var lotsFindItems = cheque.CHEQUE_ITEMS.Where(ci => ci.IsInternetOrder && lotSelector.List.Any(ls => ls.ID_LOT_GLOBAL == ci.ID_LOT_GLOBAL));
                    if (!lotsFindItems.Any())
                    {
                        // Missing positions are collected into one message instead of failing at
                        // once; the message is shown only if some other position matched.
                        itemMissListStr.AppendLine(string.Format("В чеке отсутствуют партии для позиции рецепта {0}, МНН = {1}, ЛФ, дозировка = {2}, Выписано, ед. = {3}, ТН = {4}",
                                                                 irecipeItem.ItemGuid,
                                                                 irecipeItem.MnnName,
                                                                 irecipeItem.CureFormName,
                                                                 irecipeItem.QuantityAtom,
                                                                 irecipeItem.TrnName));
                    }

                    foreach (CHEQUE_ITEM lot in lotsFindItems)
                    {
                        // Find returns the first cheque item carrying this lot, so its QUANTITY
                        // becomes the take quantity.
                        CHEQUE_ITEM chequeItem = cheque.CHEQUE_ITEMS.Find(ci => ci.ID_LOT_GLOBAL == lot.ID_LOT_GLOBAL);

                        // The stocks cache is read again for every lot. A lot is skipped if the
                        // cache is empty, the item is not found or the lot is not in stock.
                        var cashe = new StocksCache(MemoryCacheManager.Create());
                        var stocks = cashe.GetCache();
                        if (!stocks.Any())
                        {
                            continue;
                        }
                        if (chequeItem == null)
                        {
                            continue;
                        }
                        if (!stocks.ContainsKey(lot.ID_LOT_GLOBAL))
                        {
                            continue;
                        }
                        var retailRecipeValidationsLotTake = new RetailRecipeLotTakeEventArgs
                        {
                            RetailRecipe = irecipe,
                            RetailRecipeIssue = irecipeItem,
                            Quantity = chequeItem.QUANTITY,
                            StockDetail = stocks[lot.ID_LOT_GLOBAL],
                        };
                        retailRecipeApplyEventArgsLotTakesList.Add(retailRecipeValidationsLotTake);
                        // Only items that produced a lot take are flagged as recipe issues.
                        chequeItem.IS_RECIPE_ISSUE = true;
                    }
                }

                if (retailRecipeApplyEventArgsLotTakesList.Count > 0)
                {
                    retailRecipeApplyEventArgsLotTakes.Add(irecipeItem, retailRecipeApplyEventArgsLotTakesList);
                }
            }
            // Example: a recipe with two items where only one matches leaves one entry here, shows
            // the missing position and continues; with no match at all the method returns false.
            if (retailRecipeApplyEventArgsLotTakes.Count > 0)
            {
                if (itemMissListStr.Length > 0)
                {
                    UtilsArm.ShowMessageInformationOK(itemMissListStr.ToString());
                }
            }
            else
            {
                UtilsArm.ShowMessageQuestionYesNo(string.Format("По рецепту RecipeGuid = {0} ничего не подобрано из чека.\nЧек не будет связан с рецептом.\nЧек не может быть отпущен.",
                                                                irecipe.RecipeGuid));
                return false;
            }

            bool isSetResolvent = false;
            // For a course recipe the user is asked whether to close it; only Yes sets the flag
            // passed to the apply arguments.
            if (irecipe.IsCourse)
            {
                var res = UtilsArm.ShowMessageQuestionYesNo("Чек связан с курсовым рецептом за полную стоимость. Хотите закрыть курсовой рецепт?");
                if (res == DialogResult.Yes)
                {
                    isSetResolvent = true;
                }
            }
            // The cheque's global id is the id handed to the apply arguments.
            var retailRecipeId = cheque.ID_CHEQUE_GLOBAL;
            cheque.RetailRecipeApply = new RetailRecipeApplyEventArgs(irecipe,
                                                                      retailRecipeApplyEventArgsItems[irecipe],
                                                                      isSetResolvent,
                                                                      retailRecipeId);
            return true;
        }

        /// <summary>
        /// Skipped for a null cheque or under the Gardelia licence. Stock details and goods groups
        /// are loaded in one call each from single-column tables, one row per item, duplicates
        /// included. Then each item without profit data gets its margin, marketing flag and
        /// marginality.
        /// </summary>
        private void BindProfitToCheque(CHEQUE cheque)
        {
            if (cheque == null || AppConfigurator.IsGardeliaLic)
            {
                return;
            }

            var idLotGlobalTable = new DataTable();
            idLotGlobalTable.Columns.Add("ID_LOT_GLOBAL", typeof(Guid));

            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                idLotGlobalTable.Rows.Add(new object[] { item.ID_LOT_GLOBAL });
            }

            var stockDetailBl = new STOCK_DETAIL_BL();

            var stockDetails = stockDetailBl.GetStockDetailByIdLotGlobal(AppConfigManager.IdCashRegister, idLotGlobalTable);

            var dataTable = new DataTable();
            dataTable.Columns.Add("ID_GOODS", typeof(long));
            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                dataTable.Rows.Add(new object[] { item.ID_GOODS });
            }

            var goodsBl = new GOODS_BL();
            var goods2GroupList = goodsBl.GetGoods2GroupList(dataTable);

            /*Фирмы, входящие  в маркетинговое соглашение с контрактом*/
            var marketContractManager = new MarketContractManager(true);

            var cacheManager = new MemoryCacheManager(MemoryCache.Default);
            // The returned stocks are not used here.
            new StocksCache(cacheManager).GetCache();

            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                // Items that already carry profit data keep it, so issuing again does not
                // recompute it.
                if (item.PROFIT_CHEQUE_ITEM != null)
                {
                    continue;
                }

                STOCK_DETAIL stockDetail = stockDetails.Where(x => x.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL).FirstOrDefault();

                if (stockDetail == null)
                {
                    continue;
                }

                item.MARGIN_UNIT = stockDetail.MARGIN_UNIT;
                // The flag is set on the stock detail before LoadMarginality receives it.
                stockDetail.IS_GARRONEX_MARKETING_EVENT_GOODS = MarketContractCache.IsProApteka(stockDetail.ID_GOODS_GLOBAL);
                PROFIT profit = marketContractManager.LoadMarginality
                    (stockDetail,
                     goods2GroupList.Where(g => g.ID_GOODS == stockDetail.ID_GOODS).Select(g => g.ID_GOODS_GROUP));

                if (profit == null)
                {
                    continue;
                }

                item.PROFIT_CHEQUE_ITEM = new PROFIT_CHEQUE_ITEM(item.ID_CHEQUE_ITEM_GLOBAL, profit);
                item.BONUS_PROVISOR_UNIT = profit.BonusProvisor;
                // The summary uses the item's discount percent as it is at this moment.
                item.MARGINALITY_SUMMARY = profit.GetMarginalitySummary(item.DISCOUNT_PERC);
            }
        }

        private void View_DeleteCheque(object sender, ChequeArgs e)
        {
            // The right is checked here as well, so the delete is refused even if the event is
            // raised without the F8 key; the plain Exception goes to the caller.
            if (!ArmSecurityManager.AllowDeleteDeferredCheque)
            {
                throw new Exception("У вас отсутствуют права на удаление отложенных чеков");
            }

            Model.DeleteDepositedCheque(e.Cheque);
        }

        /// <summary>
        /// Печать отложенного/оформленного чека View_PrintCashMemoReport
        /// </summary>
        private void View_PrintCashMemoReport(object sender, ChequeArgs e)
        {
            // A null cheque is ignored.
            if (e.Cheque != null)
                CashMemoReportManager.Print(e.Cheque);
        }

        private void View_FilterChanged(object sender, DepositChequeFilterArgs e)
        {
            // Reloads with the filter text, date range, e-shop flag, reserve-only flag and filter
            // type, fills empty values, then rebinds; ResetBindings(false) refreshes values
            // without a schema change.
            MasterList = Model.ListDepositCheque(e.Text, e.DateFrom, e.DateTo, ServerType.ExternalFarmNet, IsEshop, e.ShowInfiniteReserveOnly, e.FilterType);
            Model.FillEmptyValuesFromServerDb(MasterList);
            MasterBs.DataSource = MasterList;
            MasterBs.ResetBindings(false);
        }

        protected override void HotKeyHandler(KeyEventArgs keys)
        {
            CHEQUE currentCheque = null;
            // Position -1 means no current row, so currentCheque stays null.
            if (MasterBs != null && MasterBs.Position != -1)
            {
                currentCheque = (CHEQUE)MasterBs.Current;
            }

            // Alt+F3 opens the optics report for the cheque's id whatever the provisor setting is.
            // Plain F3 prints the cash memo only when the provisor interface is enabled.
            if (keys.Alt)
            {
                if ((keys.KeyCode == Keys.F3) && (currentCheque != null))
                {
                   OptikaReport optikaReport = new OptikaReport();
                   optikaReport.ShowReport((currentCheque).ID_CHEQUE_GLOBAL, false);
                }
            }
            else if ((keys.KeyCode == Keys.F3) && AppConfigurator.EnableProvisorInterface)
            {
                if (currentCheque != null)
                {
                    CashMemoReportManager.Print(currentCheque);
                }
            }
            else if (keys.KeyCode == Keys.Escape)
            {
                // Escape empties the list bound to the master grid.
                if (MasterBs != null) MasterBs.Clear();
            }
        }

        /// <summary>
        /// Собранная очередь на оформление чека
        /// </summary>
        public ChequeQueueInfo ChequeQueue
        {
            get
            {
                // Each read sets the queued cheque's state to NonProvisor, so the getter changes
                // data.
                if (chequeQueueInfo != null)
                {
                    chequeQueueInfo.Cheque.DOCUMENT_STATE_ENUM = DocumentState.NonProvisor;
                }

                return chequeQueueInfo;
            }
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public override void Dispose()
        {
            // Only detaches when a view exists; base.Dispose runs last.
            if (View != null)
            {
                View.FilterChanged -= View_FilterChanged;
                View.DeleteCheque -= View_DeleteCheque;
                View.IssueCheque -= View_IssueCheque;
                View.PrintCashMemoReport -= View_PrintCashMemoReport;
            }

            base.Dispose();
        }

       

        /// <summary>
        /// Изменение строки мастера
        /// </summary>
        protected override void MasterBs_CurrentChanged(object sender, EventArgs e) 
        {
            // Runs whenever the master row changes, including when the list becomes empty.
            var cheque = (CHEQUE)MasterBs.Current;

            if (cheque != null)
            {
                // Digital cheque info is refreshed each time a row becomes current.
                cheque.SetDigitalChequeInfo();
            }

            // Если мастер пустой (нет данных), то нужно очистить данные в детейлах
            if (cheque == null)
            {
                DetailBs.DataSource = null;
            }
            else
            {
                // Items and payments are fetched only while the item list is empty, so revisiting
                // a row reuses what was loaded.
                if ((cheque.CHEQUE_ITEMS == null) || cheque.CHEQUE_ITEMS.Count == 0)
                {
                    cheque.SetChequePayments(
                        PaymentModel.List(string.Format("ID_CHEQUE_GLOBAL = '{0}'", cheque.ID_CHEQUE_GLOBAL),
                                          ServerType.ExternalFarmNet));
                    cheque.CHEQUE_ITEMS.AddRange(Model.ListChequeItem(cheque.ID_CHEQUE_GLOBAL, ServerType.ExternalFarmNet));
					cheque.MarkItemsAsInternetOrder();
					// Fields are recalculated after the loaded items are marked as internet-order
					// items.
					cheque.CalculateFields();

					// В противном случае заполняются связанные с головной сущностью позиции
                    // Если головная сущность - отложенный чек, то сформируем данные детейлов фактическими данными из БД

                }
                DetailBs.DataSource = cheque.CHEQUE_ITEMS;
            }

            // Runs on both branches so the detail grid always reflects the new source.
            DetailBs.ResetBindings(false);
        }
    }
}
