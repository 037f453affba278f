/*
 * Runs the cashier sale form's view logic and its background jobs. Grid selection and menu clicks
 * raise the form's request events. The current cheque's lines, totals, robot unload state,
 * discount and loyalty details are pushed into the form's controls. Repeating System.Timers timers
 * sync stock, card accumulations, discounts, fiscal data and a price cache, clear reserved cheques
 * and refresh the OFD status. Work that starts off the UI thread reaches controls through Invoke.
 * Closing and restarting go through one Yes/No/Cancel prompt, and _safeRestarting lets a restart
 * skip a second prompt.
 */
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.Nortavel;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasher.LSPoint.Worker;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Kiz.Extensions;
using ralraRex.Loyalty;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Core.Enums;
using ralraRex.SyvoVex.Interfaces;
using ralraRex.StockRobot;
using Gma.System.MouseKeyHook;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
    {
        void OnShowDefectGoodsRequest()
        {
            // The current row is cast with `as`, so the event fires only when it has a subscriber
            // and a CHEQUE_ITEM row is selected; otherwise nothing happens and no message is
            // shown.
            ralraRex.ARMCasher.BusinessObjects.CHEQUE_ITEM chequeItem = grdChequeItems.BindingSource.Current as ralraRex.ARMCasher.BusinessObjects.CHEQUE_ITEM;
            if (ShowDefectGoodsRequest != null && chequeItem != null)
            {
                ShowDefectGoodsRequest.Invoke(this, new ChequeItemEventArgs(chequeItem));
            }
        }
        protected void OnUnloadFromRobotRequest()
        {
            if (UnloadFromRobotRequest != null)
            {
                // The "no position selected" message appears only when someone has subscribed;
                // with no subscriber the request is dropped silently.
                if (this.grdChequeItems.BindingSource.Current == null)
                {
                    UtilsArm.ShowMessageInformationOK("Не выбрано ни одной позиции");
                    return;
                }
                // A direct cast is used here, unlike the `as` cast in OnShowDefectGoodsRequest, so
                // the current row must be a CHEQUE_ITEM.
                this.UnloadFromRobotRequest(this, new ChequeItemEventArgs((ralraRex.ARMCasher.BusinessObjects.CHEQUE_ITEM)this.grdChequeItems.BindingSource.Current));
            }
        }
        protected void OnUnloadAllFromRobotRequest()
        {
            if (UnloadAllFromRobotRequest != null)
            {
                UnloadAllFromRobotRequest(this, EventArgs.Empty);
            }
        }
        void OnDiscount2MarketActBonusesRequest()
        {
            if (Discount2MarketActBonusesRequest != null)
            {
                Discount2MarketActBonusesRequest(this, EventArgs.Empty);
            }
        }
        void OnDiscount2MarketActBonusesRequestClick(object sender, EventArgs e)
        {
            OnDiscount2MarketActBonusesRequest();
        }
        /// <summary>
        /// Shortcut entry point that only forwards to OnActivateBonusCardRequest.
        /// </summary>
        void CtrlI(string filter = "")
        {
            OnActivateBonusCardRequest();
        }
        protected void OnActivateBonusCardRequest()
        {
            if (ActivateBonusCardRequest != null)
            {
                ActivateBonusCardRequest(this, EventArgs.Empty);
            }
        }
        private void tecMarketContract_Load(object sender, EventArgs e)
        {
            // Clearing first removes whatever menu items the control already had, so the grid's
            // context menu ends up with exactly one item, which opens the full sale plan.
            tecMarketContract.ContextMenuGrid.Items.Clear();
            tecMarketContract.ContextMenuGrid.Items.AddRange(
                new ToolStripItem[]
                {
                    new ToolStripMenuItem(
                        "Посмотреть полностью",
                        null,
                        (object tsmi, EventArgs tsmiea) =>
                        {
                            OnShowSalePlanRequest();
                        })
                });

            // Full-row, single-row selection means the "view in full" request always refers to one
            // whole plan line.
            tecMarketContract.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecMarketContract.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode =
                DataGridViewTriState.False;
            tecMarketContract.DataGridView.MultiSelect = false;

            // GetColumn may return null when the bound data has no such column, hence the check
            // before hiding it.
            var ctlPct = tecMarketContract.GetColumn("PlanCompletionPct");
            if (ctlPct != null)
            {
                ctlPct.Visible =
                    false;
            }
        }

        public void FillMarketContractSalePlan(List<MarketContractSalePlan> plan)
        {
            // May be called from a non-UI thread; the call is re-entered on the UI thread with the
            // same list, and the rest runs only there.
            if (InvokeRequired)
            {
                Invoke(new Action<List<MarketContractSalePlan>>(FillMarketContractSalePlan), plan);
                return;
            }

            // With an empty list the plan panel hides and panel4 fills the space. With, for
            // example, two plans, panel5 shows and panel4 is docked left at a fixed width of 615.
            panel5.Visible = plan.Count > 0;
            panel4.Dock = panel5.Visible ? DockStyle.Left : DockStyle.Fill;
            if (panel4.Dock == DockStyle.Left)
                panel4.Width = 615;
            // Only the first three plans are bound. The full list is reached through the context
            // menu's ShowSalePlanRequest.
            tecMarketContract.DataSource = plan.Take(3);
        }

        void OnShowSalePlanRequest()
        {
            if (ShowSalePlanRequest != null)
                ShowSalePlanRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// Запуск таймера синхронизации остатков
        /// </summary>
        private void StartStockSyncTimer()
        {
            ARMLogger.Info("Инициализация таймера синхронизации остатков");

            try
            {
                // периодичность обновления остатков
                var stockUpdateInterval = AppConfigManager.StockUpdateInterval;
                // The config value is in seconds, so 300 becomes 300000 ms, a run every five
                // minutes. A zero or negative value makes the Interval setter throw, the outer
                // catch logs it, and stock sync never starts.
                var timer = new System.Timers.Timer
                {
                    Interval = stockUpdateInterval * 1000, //сек
                    AutoReset = true
                };

                // With no SynchronizingObject set, Elapsed runs on a thread-pool thread, so this
                // handler must not touch controls. Its own try/catch keeps one failed sync from
                // affecting later runs. A sync that outlasts the interval can overlap the next
                // tick.
                timer.Elapsed += (o, args) =>
                {
                    try
                    {
                        ARMLogger.Debug("Запуск синхронизации остатков");

                        var sw = System.Diagnostics.Stopwatch.StartNew();

                        // Синхронизация остатков
                        DataSyncBL.Instance.SyncStockDetail(null);

                        ARMLogger.Debug($"Остатки успешно синхронизированы [Затраченное время = {sw.ElapsedMilliseconds} мс]");
                    }
                    catch (Exception e)
                    {
                        ARMLogger.ErrorException("Ошибка при синхронизации остатков", e);
                    }
                };
                // The timer lives only in this local and its Elapsed closure. Nothing here stops
                // or disposes it, so it keeps firing for the life of the process.
                timer.Start();
            }
            catch (Exception e)
            {
                ARMLogger.ErrorException("Ошибка инициализации таймера синхронизации остатков", e);
            }
        }

        /// <summary>
        /// Запуск таймера очистки резерва
        /// </summary>
        private void StartClearReserveTimer()
        {
            ARMLogger.Info("Инициализация таймера очистки резерва");

            try
            {
                // периодичность очистки резерва
                var clearReserveInterval = AppConfigManager.ClearReserveInterval;
                // Same seconds-to-milliseconds conversion and the same rule for zero or negative
                // values as the stock timer.
                var timer = new System.Timers.Timer
                {
                    Interval = clearReserveInterval * 1000,
                    AutoReset = true
                };

                timer.Elapsed += (o, args) =>
                {
                    try
                    {
                        ARMLogger.Debug("Запуск очистки резерва");

                        var sw = System.Diagnostics.Stopwatch.StartNew();
                        // A new CHEQUE_BL is made on every tick. The same
                        // DeleteDepositedCheques(null) call also runs when the user confirms
                        // leaving the app in SafeCloseFormWithQuestion.
                        var bl = new CHEQUE_BL();
                        bl.DeleteDepositedCheques(null);

                        ARMLogger.Debug($"Резерв успешно очищен [Затраченное время = {sw.ElapsedMilliseconds} мс]");
                    }
                    catch (Exception e)
                    {
                        ARMLogger.ErrorException("Ошибка при очистке резерва", e);
                    }
                };
                timer.Start();
            }
            catch (Exception e)
            {
                ARMLogger.ErrorException("Ошибка инициализации таймера очистки резерва", e);
            }
        }
        /// <summary>
        /// Запуск таймера синхронизации накоплений
        /// </summary>
        private void StartAccumulationSyncTimer()
        {
            ARMLogger.Info("Инициализация таймера синхронизации накоплений ДК");

            try
            {
                // периодичность обновления накоплений
                var accumulaaccumulationdateUpdateInterval = AppConfigManager.AccumulationUpdateInterval;
                // Accumulation interval is also configured in seconds; for example, 60 gives a
                // tick every minute.
                var timer = new System.Timers.Timer
                {
                    Interval = accumulaaccumulationdateUpdateInterval * 1000, // сек
                    AutoReset = true
                };

                // Runs on a pool thread and calls only DataSyncBL. Errors are logged per tick, and
                // the timer keeps running.
                timer.Elapsed += (o, args) =>
                {
                    try
                    {
                        ARMLogger.Debug("Запуск синхронизации накоплений ДК");

                        var sw = System.Diagnostics.Stopwatch.StartNew();

                        // Синхронизация накоплений
                        DataSyncBL.Instance.SyncAccumulation(null);

                        ARMLogger.Debug($"Накопления ДК успешно синхронизированы [Затраченное время = {sw.ElapsedMilliseconds} мс]");
                    }
                    catch (Exception e)
                    {
                        ARMLogger.ErrorException("Ошибка при синхронизации накоплений ДК", e);
                    }
                };
                timer.Start();
            }
            catch (Exception e)
            {
                ARMLogger.ErrorException("Ошибка инициализации таймера синхронизации накоплений ДК", e);
            }
        }

        /// <summary>
        /// Запуск таймера синхронизации данных ФД
        /// </summary>
        private void StartGarronexSyncTimer()
        {
            // The GarroNex timer is created only when GarroNex is installed. Otherwise nothing
            // is logged or started.
            if (GarroNexBL.IsGarroNexInstalled)
            {

                ARMLogger.Info("Инициализация таймера синхронизации данных ФД");

                try
                {
                    // периодичность обновления данных ФД
                    var garroNexUpdateInterval = AppConfigManager.GarroNexUpdateInterval;
                    var timer = new System.Timers.Timer
                    {
                        Interval = garroNexUpdateInterval * 1000,
                        AutoReset = true
                    };

                    // The handler body follows the stock and discount timers: log, time the call
                    // with a Stopwatch, sync, then log the elapsed milliseconds or the exception.
                    timer.Elapsed += (o, args) =>
                    {
                        try
                        {
                            ARMLogger.Debug("Запуск синхронизации данных ФД");

                            var sw = System.Diagnostics.Stopwatch.StartNew();

                            // Синхронизация данных ФД
                            DataSyncBL.Instance.SyncGarroNex(null);

                            ARMLogger.Debug($"Данные ФД успешно синхронизированы [Затраченное время = {sw.ElapsedMilliseconds} мс]");
                        }
                        catch (Exception e)
                        {
                            ARMLogger.ErrorException("Ошибка при синхронизации данных ФД", e);
                        }
                    };
                    timer.Start();
                }
                catch (Exception e)
                {
                    ARMLogger.ErrorException("Ошибка инициализации таймера синхронизации данных ФД", e);
                }
            }
        }

        /// <summary>
        /// Запуск таймера синхронизации дисконтирования
        /// </summary>
        private void StartDicountSyncTimer()
        {
            ARMLogger.Info("Инициализация таймера синхронизации дисконтирования");

            try
            {
                // периодичность обновления дисконтирования
                var discountUpdateInterval = AppConfigManager.DiscountUpdateInterval;
                // Discount interval is configured in seconds like the other sync timers and has
                // the same positive-value requirement.
                var timer = new System.Timers.Timer
                {
                    Interval = discountUpdateInterval * 1000, //сек
                    AutoReset = true
                };
                // Discount sync runs on a thread-pool thread, independently of the form; failures
                // are only logged.
                timer.Elapsed += (o, args) =>
                {
                    try
                    {
                        ARMLogger.Debug("Запуск синхронизации дисконтирования");

                        var sw = System.Diagnostics.Stopwatch.StartNew();
                        // Синхронизация дисконтирования
                        DataSyncBL.Instance.SyncDiscount2(null);

                        ARMLogger.Debug($"Дисконтирование успешно синхронизировано [Затраченное время = {sw.ElapsedMilliseconds} мс]");
                    }
                    catch (Exception e)
                    {
                        ARMLogger.ErrorException("Ошибка при синхронизации дисконтирования", e);
                    }
                };
                timer.Start();
            }
            catch (Exception e)
            {
                ARMLogger.ErrorException("Ошибка инициализации таймера синхронизации дисконтирования", e);
            }
        }

        /// <summary>
        /// Запуск таймера обновление статуса ОФД
        /// </summary>
        private void StartOFDStatusTimer()
        {
            ARMLogger.Info("Инициализация таймера обновления статуса ОФД");

            try
            {
                // периодичность обновления статуса ОФД
                var timer = new System.Timers.Timer
                {
                    Interval = 60 * 1000,
                    AutoReset = true
                };
                // The OFD interval is fixed at 60 seconds and does not come from configuration.
                timer.Elapsed += (o, args) =>
                {
                    try
                    {
                        ARMLogger.Debug("Запуск обновления статуса ОФД");

                        var sw = System.Diagnostics.Stopwatch.StartNew();

                        // UpdateOFDStatus touches the form, so it is marshalled to the UI thread.
                        // Invoke blocks the pool thread until it finishes. If the form can no
                        // longer invoke, the exception is caught and logged here.
                        this.Invoke(new Action(UpdateOFDStatus));

                        ARMLogger.Debug($"Статус ОФД обновлен [Затраченное время = {sw.ElapsedMilliseconds} мс]");
                    }
                    catch (Exception e)
                    {
                        ARMLogger.Error("Ошибка при обновлении статуса ОФД");
                        ARMLogger.Error(e.ToString());
                    }
                };
                timer.Start();
            }
            catch (Exception e)
            {
                ARMLogger.Error("Ошибка инициализации таймера обновления статуса ОФД");
                ARMLogger.Error(e.ToString());
            }

            // Runs once right away on the calling thread, so the status shows before the first
            // tick. It runs even if creating the timer failed.
            UpdateOFDStatus();
        }

        /// <summary>
        /// Запуск таймера синхронизации цен Здравсити
        /// </summary>
        private void StartNortavelPricesSyncTimer()
        {
            ARMLogger.Info("Инициализация таймера синхронизации кеша цен Здравсити");

            try
            {
                // The price cache is checked every 60 seconds. That same 60000 ms is passed to
                // CheckUpdateCache as the detection window.
                var timer = new System.Timers.Timer
                {
                    Interval = 60 * 1000, //мин - сек
                    AutoReset = true
                };
                timer.Elapsed += (o, args) =>
                {
                    try
                    {
                        // This can clear NortavelGetPricesCache.Updated when the configured daily
                        // update time falls within the next tick, which makes the condition below
                        // true.
                        CheckUpdateCache(timer.Interval);

                        // A rebuild happens when the cache reports NeedUpdate or has not been
                        // marked Updated. While neither holds, the tick does nothing and is not
                        // logged.
                        if (NortavelGetPricesCache.NeedUpdate || !NortavelGetPricesCache.Updated)
                        {
                            ARMLogger.Debug("Запуск синхронизации кеша цен Здравсити");
                            var sw = System.Diagnostics.Stopwatch.StartNew();
                            // A fresh cache object is built over the form's cacheManager on each
                            // rebuild; SetCache does the actual loading.
                            var cachePrice = new NortavelGetPricesCache(cacheManager);
                            cachePrice.SetCache();
                            ARMLogger.Debug($"Цены Здравсити успешно синхронизированы [Затраченное время = {sw.ElapsedMilliseconds} мс]");
                        }
                    }
                    catch (Exception e)
                    {
                        ARMLogger.ErrorException("Ошибка при синхронизации цен Здравсити", e);
                    }
                };
                timer.Start();
            }
            catch (Exception e)
            {
                ARMLogger.ErrorException("Ошибка инициализации таймера синхронизации цен Здравсити", e);
            }

        }

        /// <summary>
        /// Compares only the time of day, ignoring dates. If the configured update time lies
        /// between now and now + timerInterval, Updated is cleared so the Elapsed handler reloads
        /// prices on this tick.
        /// </summary>
        private void CheckUpdateCache(double timerInterval)
        {
            DateTime dtCurrentTime = DateTime.Now;
            TimeSpan tsCurrentTime = dtCurrentTime.TimeOfDay;
            TimeSpan tsUpdatePricesTime = AppConfigurator.SysOptionNortavel.TimeUpdatePrices.TimeOfDay;

            // For example, update time 03:00:00 and now 02:59:30 give +30000 ms, inside a 60000 ms
            // window, so Updated becomes false. At 03:00:30 the difference is negative and nothing
            // changes.
            double mlsecBeforePrice = (tsUpdatePricesTime - tsCurrentTime).TotalMilliseconds;

            if (mlsecBeforePrice >= 0 && mlsecBeforePrice <= timerInterval)
            {
                 NortavelGetPricesCache.Updated = false;
            }
        }

        protected void ChequeManager_ChequePrinted(object sender, ChequePrintedEventArgs args)
        {
            // Only raises a flag on the LSPoint worker; with LSPoint disabled the printed event is
            // ignored here.
            if (AppConfigurator.EnableLSPoint)
            {
                LSPointWorker.Instance.ChequePrinted = true;
            }
        }

        public void ClearErrorText()
        {
            // The error panel is shared. SetErrorText is also used for the digital-cheque notice
            // and the sum-mismatch warning, so clearing it hides whichever of them is shown.
            panelError.Visible = false;
        }

        public void SetErrorText(string msg)
        {
            this.lblErrorText.Text = msg;
            panelError.Visible = true;
        }

        /// <summary>
        /// Binds the cheque lines to the grid. The RowsRemoved handler is detached first so it is
        /// not attached twice and does not run on the rebinding itself. It is attached again only
        /// online and when LicensedToGardelia is off.
        /// </summary>
        public void InitializeForm(ChequeQueueInfo chequeQueueInfo)
        {
            if (DBUtils.IsOnline)
                this.grdChequeItems.DataGridView.RowsRemoved -= this.DataGridView_RowsRemoved;

            this.grdChequeItems.DataSource = chequeQueueInfo.Cheque.CHEQUE_ITEMS;
            this.grdChequeItems.DataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

            if (DBUtils.IsOnline && !AppConfigurator.LicensedToGardelia)
                this.grdChequeItems.DataGridView.RowsRemoved += this.DataGridView_RowsRemoved;

            // AskPeopleQueueCount is one-shot: after its first call it replaces itself with an
            // empty action. The queue-count dialog therefore appears at most once per
            // InitializeForm, and is skipped entirely when EnableControlQueue is off.
            this.AskPeopleQueueCount = () =>
            {
                if (AppConfigurator.EnableControlQueue)
                {
                    var frm = new Forms.FrmQueueCount(new ralraRex.ARMBusinessLogic.CONTROL_QUEUE_BL());
                    frm.ShowDialog();
                }

                // Reset outside the if, so later calls are no-ops even when control of the queue
                // is disabled.
                this.AskPeopleQueueCount = () => { };
            };
        }

        public void OnRefreshView(RefreshMainViewEventArgs e)
        {
            Object2Control(e);
        }

        /// <summary>
        /// Each missing link in the chain (args, queue info, cheque) silently ends the refresh, so
        /// currentCheque keeps its previous value in those cases.
        /// </summary>
        protected virtual void Object2Control(RefreshMainViewEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            ChequeQueueInfo fullViewInfo = e.ChequeQueueInfo;
            if (fullViewInfo == null)
            {
                return;
            }

            ralraRex.ARMCasher.BusinessObjects.CHEQUE cheque = fullViewInfo.Cheque;
            if (cheque == null)
            {
                return;
            }

            this.currentCheque = cheque;

            ARMLogger.Trace("Обновление информации о чеке в главном окне АРМ-а");

            // Headers are hidden while rebinding and refreshing the currency manager, then shown
            // again once the rows are in place.
            this.grdChequeItems.DataGridView.ColumnHeadersVisible = false;
            this.grdChequeItems.DataSource = cheque.CHEQUE_ITEMS;
            this.grdChequeItems.BindingSource.CurrencyManager.Refresh();
            this.grdChequeItems.DataGridView.ColumnHeadersVisible = true;

            // Derived fields must be recalculated before the totals below are read.
            cheque.CalculateFields();
            // The amount to pay excludes credit and prepayment and is floored at zero. For
            // example, SUMM 100, SUM_CREDIT 30 and SUM_PREPAYMENT 80 give -10, which shows as
            // 0.00. The "#0.00" format always shows two decimals and at least one integer digit,
            // so 0.5 shows as 0.50.
            var total = cheque.SUMM - (cheque.SUM_CREDIT + cheque.SUM_PREPAYMENT);
            if (total < 0)
            {
                total = 0;
            }

            this.txtSum.Text = total.ToString("#0.00");
            this.txtRecive.Text = cheque.Recive.ToString("#0.00");
            this.txtChange.Text = cheque.ChangeSum.ToString("#0.00");
            if (this.txtBonus != null)
                this.txtBonus.Text = cheque.BONUS_SUM.ToString("#0.00");
            this.lblGoodsNameCountValue.Text = cheque.PositionCount.ToString("#0");
            this.lblUnitCountValue.Text = cheque.UnitCount.ToString("#0");
            this.lblSumDiscountValue.Text = cheque.SUM_DISCOUNT.ToString("#0.00");
            this.tslPayment.Text = cheque.CHEQUE_PAYMENT_TYPE_NAME;

            // Robot unload indicators are updated only online. Offline, the picture, label and
            // throbber keep their previous state.
            if (DBUtils.IsOnline)
            {
                bool hasStockRobot = cheque.CHEQUE_ITEMS.Any(item => RobotManager.Instance.IsStockRobot(item.ID_STORE));
                animatedThrobber.Visible = false;

                // The unload state is refreshed before SetCurrectUnloadState reads
                // cheque.UnloadState and UnloadStateText. The throbber is hidden first because
                // SetCurrectUnloadState shows it again only for the Start state.
                ArmRobotBL.RefreshUnloadState(cheque, false);
                if (hasStockRobot)
                {
                    pbUnloadRobot.Visible = true;
                    lblRobotUnloadState.Visible = true;
                    SetCurrectUnloadState(cheque);
                }
                else
                {
                    pbUnloadRobot.Visible = false;
                    lblRobotUnloadState.Visible = false;
                }
            }

            OnRefreshDiscountInfo(e);

            // An empty grid after rebinding means the cheque has no lines, so promotion display is
            // cleared as well.
            if (this.grdChequeItems.DataGridView.Rows.Count == 0)
            {
                ClearPromotionControl();
            }
        }

        public void SetCurrectUnloadState(ralraRex.ARMCasher.BusinessObjects.CHEQUE cheque)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<ralraRex.ARMCasher.BusinessObjects.CHEQUE>(SetCurrectUnloadState), cheque);
                return;
            }

            // Can be called from other threads. It re-enters on the UI thread with the same cheque
            // before touching the label and picture.
            lblRobotUnloadState.Text = cheque.UnloadStateText;
            //set unload state
            switch (cheque.UnloadState)
            {
                // Ready and NotRequired share image index 3, Required uses 0 and Error uses 1.
                // Start swaps the picture for the throbber. Any other state leaves the current
                // image unchanged.
                case UnloadState.Ready:
                    pbUnloadRobot.Image = this.imageList.Images[3];
                    break;
                case UnloadState.NotRequired:
                    pbUnloadRobot.Image = this.imageList.Images[3];
                    break;
                case UnloadState.Required:
                    pbUnloadRobot.Image = this.imageList.Images[0];
                    break;
                case UnloadState.Start:
                    pbUnloadRobot.Visible = false;
                    animatedThrobber.Visible = true;
                    break;
                case UnloadState.Error:
                    pbUnloadRobot.Image = this.imageList.Images[1];
                    break;
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or the current row is not a CHEQUE_ITEM.
        /// </summary>
        public ralraRex.ARMCasher.BusinessObjects.CHEQUE_ITEM GetSelectedChequeItem()
        {
            return this.grdChequeItems.BindingSource.Current as ralraRex.ARMCasher.BusinessObjects.CHEQUE_ITEM;
        }
        public int GetSelectedChequeItemIndex()
        {
            return this.grdChequeItems.CurrentRowIndex;
        }
        /// <summary>
        /// Проверяем, в чеке товары с разными типами СНО
        /// </summary>
        public bool IsChequeSNODifferent(ralraRex.ARMCasher.BusinessObjects.CHEQUE cheque)
        {
            // An empty cheque has no first item, so the result is false.
            var firstItem = cheque.CHEQUE_ITEMS.FirstOrDefault();

            // Every line is compared to the first line's SNO. For example, SNO values A, A, B give
            // true, while A, A, A give false.
            if (firstItem != null && cheque.CHEQUE_ITEMS.Any(ci => ci.SNO != firstItem.SNO))
                return true;

            return false;
        }

        protected void OnRefreshDiscountInfo(RefreshMainViewEventArgs e)
        {
            // The list is rebuilt on each refresh, in this order: SNO warning, customer or
            // new-deferred-cheque line, then either the categorical group link or the loyalty,
            // card and program entries.
            this.lstDiscount.Items.Clear();
            
            // The split warning appears only when SNO is configured per cheque and the lines carry
            // different SNO values.
            if (AppConfigurator.SNOEnabled == SysOptionSNOEnabled.EValues.Cheque && IsChequeSNODifferent(e.ChequeQueueInfo.Cheque))
                this.lstDiscount.Items.Add("РАЗНЫЕ СНО, ЧЕК БУДЕТ РАЗДЕЛЕН");

            if (!String.IsNullOrEmpty(e.ChequeQueueInfo.Cheque.CUSTOMER_NAME))
            {
                this.lstDiscount.Items.Add(string.Format("Заказчик: {0}", e.ChequeQueueInfo.Cheque.CUSTOMER_NAME));
            }
            if (string.IsNullOrEmpty(e.ChequeQueueInfo.Cheque.CUSTOMER_NAME) && AppConfigurator.EnableProvisorInterface == true)
            {
                this.lstDiscount.Items.Add("Новый отложенный чек");
            }
            // A categorical group link replaces all loyalty, card and program entries; they are
            // not shown alongside it.
            if (e.CategoricalGroupLink != null)
            {
                this.lstDiscount.Items.Add(e.CategoricalGroupLink);
            }
            else
            {
                #region Информация по программам лояльности
                foreach (var kvp in e.LoyaltyProgInfos)
                {
                    try
                    {
                        // Each program is queried separately. A failure is logged and replaced by
                        // a "could not get information" line, so one failing program does not hide
                        // the rest.
                        var lcInfo = kvp.Key.GetLoyaltyCardInfo(false);

                        var sb = new StringBuilder();
                        sb.AppendFormat("\"{0}\"", kvp.Key.Name);
                        sb.AppendFormat(", Баланс: {0:N2}", lcInfo.Balance);
                        // kvp.Value, the points to be written off, is printed as given, without
                        // number formatting.
                        sb.AppendFormat(", Баллов к списанию: {0}", kvp.Value);
                        sb.AppendFormat(", {0}: {1}",
                            LoyaltyProgManager.GetPublicIdTypeTitle(lcInfo.ClientIdType),
                            LoyaltyProgManager.FormatPublicId(lcInfo.GetPublicId(), lcInfo.ClientIdType));
                        if (!String.IsNullOrEmpty(lcInfo.CardStatus))
                        {
                            sb.AppendFormat(", Статус карты: {0}", lcInfo.CardStatus);
                        }
                        this.lstDiscount.Items.Add(sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        ARMLogger.Error(ex.Message);
                        ARMLogger.Error(ex.ToString());

                        this.lstDiscount.Items.Add(
                            String.Format("Не удалось получить информацию по программе лояльности \"{0}\"", kvp.Key.Name));
                    }
                }
                #endregion

                // Cards of type LoyaltyCard are skipped here; only the remaining discount cards
                // are added as list items.
                foreach (var card in e.ChequeQueueInfo.DiscountCardList)
                {
                    if (card is LoyaltyCard)
                        continue;

                    this.lstDiscount.Items.Add(card);
                }
                foreach (var prog in e.ChequeQueueInfo.DiscountProgramList)
                {
                    this.lstDiscount.Items.Add(prog);
                }
            }
        }

        public void UpdateDigitalChequeInfo(RefreshMainViewEventArgs e)
        {
            // A digital cheque's notice takes over the error panel. Only when there is no
            // digital-cheque info is the DB and fiscal-register sum check run.
            if (e.ChequeQueueInfo != null
                && e.ChequeQueueInfo.Cheque != null
                && e.ChequeQueueInfo.Cheque.DigitalChequeInfo != null)
            {
                var info = e.ChequeQueueInfo.Cheque.DigitalChequeInfo;

                var message =
                    $"Электронный чек будет отправлен на адрес покупателя {info.ClientID}. Бумажный чек не будет распечатан";

                if (!string.IsNullOrWhiteSpace(info.ClientEmail))
                    message += $" E-mail: {info.ClientEmail}";

                // The notice includes the client ID, plus the e-mail when it is not blank.
                SetErrorText(message);
            }
            else
                CheckDbKkmSumsEquality();
        }

        private void CheckDbKkmSumsEquality()
        {
            try
            {
                decimal dbSum, kkmSum;
                // Without a current cash session no comparison is made and the panel is cleared.
                // Otherwise a mismatch shows both sums formatted "#0.00".
                if (CashSessionManager.CurrentCashSession != null && !CashSessionManager.ValidateCashSessionSum(out dbSum, out kkmSum))
                {
                    SetErrorText($"Сумма в фискальном регистраторе: {kkmSum.ToString("#0.00")}" +
                        $". Сумма в базе АРМ: {dbSum.ToString("#0.00")}");
                }
                else
                {
                    ClearErrorText();
                }
            }
            catch (Exception e)
            {
                ARMLogger.Error("Ошибка при сравнении сумм в БД и фискальном регистраторе");
                ARMLogger.Error(e.ToString());

                // Any failure in the comparison is logged and leaves the panel hidden rather than
                // showing a stale message.
                ClearErrorText();
            }
        }

        public void DisplayMessage(string message, bool restartOnClick)
        {
            // A timeout of 0 means the message stays until it is closed or replaced.
            DisplayMessage(message, 0, restartOnClick);
        }

        /// <summary>
        /// Отображение оперативного сообщения
        /// </summary>
        public void DisplayMessage(string message)
        {
            DisplayMessage(message, 0, false);
        }

        /// <summary>
        /// Отображение оперативного сообщения
        /// </summary>
        public void DisplayMessage(string message, int timeoutSeconds, bool restartOnClick)
        {
            // The restart flag is set before the thread check, so it takes the new value even on
            // the non-UI call that then re-invokes.
            _restartApplicationOnMessageClick = restartOnClick;
            var panel = this.panelDisplayMessage;
            var label = this.lblDisplayMessage;
            if (panel.InvokeRequired)
            {
                var d = new DisplayMessageCallback(DisplayMessage);
                this.Invoke(d, new object[] { message, timeoutSeconds, restartOnClick });
                return;
            }

            // Showing the same text again while it is visible (compared case-insensitively) is a
            // no-op, which also avoids starting a second hide timer.
            if (panel.Visible && message.Equals(label.Text, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            panel.Visible = true;
            label.Text = message;
            if (timeoutSeconds > 0)
            {
                // The delay runs on a thread-pool thread through the delegate's BeginInvoke, so
                // the UI is not blocked while it sleeps.
                Action a = () =>
                {
                    Thread.Sleep(timeoutSeconds * 1000);
                    // Hides only if this exact text is still shown. For example, with a 5 s
                    // timeout on A, if B replaces A at 3 s, the hide at 5 s finds B and leaves it
                    // visible.
                    this.HideMessage(message);
                };
                a.BeginInvoke(null, null);
            }
        }
        /// <summary>
        /// Скрытие оперативного сообщения
        /// </summary>
        public void HideMessage()
        {
            // Hides whatever message is currently shown, by passing the current label text to the
            // text-checked overload.
            HideMessage(this.lblDisplayMessage.Text);
        }
        /// <summary>
        /// Скрытие оперативного сообщения
        /// </summary>
        public void HideMessage(string message)
        {
            var panel = this.panelDisplayMessage;
            var label = this.lblDisplayMessage;
            if (panel.InvokeRequired)
            {
                var d = new HideMessageCallback(HideMessage);
                this.Invoke(d, new object[] { message });
                return;
            }

            // Does nothing when the panel is already hidden or when a different message has
            // replaced the one being hidden.
            if (!panel.Visible || !message.Equals(label.Text, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            panel.Visible = false;
        }
        private void btnCloseMessage_Click(object sender, System.EventArgs e)
        {
            this.HideMessage();
        }

        private void lblDisplayMessage_Click(object sender, EventArgs e)
        {
            // Restart happens only for messages shown with restartOnClick, and only when the user
            // answers Yes in SafeCloseFormWithQuestion, which returns false on Yes.
            if (_restartApplicationOnMessageClick && !SafeCloseFormWithQuestion())
            {
                // Set before Application.Restart so that FrmSaleCheque_FormClosing, which runs as
                // the form closes, skips the question and the cleanup a second time.
                _safeRestarting = true;
                Application.Restart();
            }
        }

        private bool SafeCloseFormWithQuestion()
        {
            // Returns whether closing should be cancelled. Yes returns false after cleanup; No or
            // Cancel returns true.
            if (UtilsArm.ShowMessageQuestionYesNoCancel("Вы хотите выйти из АРМ Кассира?") == DialogResult.Yes)
            {
                try
                {
                    CHEQUE_BL BL = new CHEQUE_BL();
                    BL.DeleteDepositedCheques(null);
                    if (AppConfigurator.EnablePrisma)
                    {
                        //  Очищаем Оформляемый чек
                        CHEQUE_BL.DeleteFormingCheque();
                    }

                }
                catch (Exception ex)
                {
                    ARMLogger.ErrorException("Ошибка при закрытии формы " + this.Text, ex);
                    ARMLogger.Error(ex.Message);
                    ARMLogger.Error(ex.ToString());
                    UtilsArm.ShowMessageErrorOK(ex.Message);
                }
                // Cleanup errors are logged and shown, but closing still goes ahead.
                return false;
            }
            return true;
        }
        protected void FrmSaleCheque_FormClosing(object sender, FormClosingEventArgs e)
        {
            // During a confirmed restart the question has already been asked, so closing proceeds
            // without asking again.
            if (_safeRestarting) return;

            var cancel = SafeCloseFormWithQuestion();
            if (cancel)
            {
                this._safeRestarting = false;
            }
            // A No or Cancel answer cancels the close; Yes lets it proceed after cleanup.
            e.Cancel = cancel;
        }
    }
}
