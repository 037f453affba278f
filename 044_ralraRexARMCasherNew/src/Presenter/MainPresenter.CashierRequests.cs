namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    using ralraRex.ARMBusinessLogic;
    using ralraRex.ARMCasher;
    using ralraRex.ARMCasher.BusinessLogic;
    using ralraRex.ARMCasher.BusinessObjects;
    using ralraRex.ARMCasherNew.Forms;
    using ralraRex.ARMCasherNew.Reports.BonusesReport;
    using ralraRex.ARMCasherNew.View;
    using ralraRex.ARMCommon.Config;
    using ralraRex.ARMUtils;
    using ralraRex.CommonEx;
    using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
    using ralraRex.MetaData;
    using ralraRex.MetaData.Client;
    #endregion

    /// <summary>
    /// Sales screen presenter: cash-in, the data synchronisation with the server, the change of
    /// cashier, the pharmacist's bonuses, a new lgota recipe, the splitting of a line's box, the
    /// marking flag of a line, the goods-of-the-day banner, the replacement list, the related
    /// goods panel, the buyer's address for the electronic cheque and the suppliers' sale plan.
    /// </summary>
    public partial class MainPresenter
    {
        private void SubscribeCashierRequests()
        {
            View.CashInRequest += OnCashInRequest;
            View.ShowSyncFormRequest += OnShowSyncFormRequest;
            View.AuthenticateRequest += OnAuthenticateRequest;
            View.PharmacistBonusRequest += OnPharmacistBonusRequest;
            View.CreateLgotaRecipeRequest += OnCreateLgotaRecipeRequest;
            View.BoxSplittingRequest += OnBoxSplittingRequest;
            View.UncheckIsKizFlagRequest += OnUncheckIsKizFlagRequest;
            View.ChequeAddRequestEvent += OnChequeAddRequestEvent;
            View.ReplaceCurrentItem += OnReplaceCurrentItem;
            View.AddCategoricalGroupRequest += OnAddCategoricalGroupRequest;
            View.DigitalChequeRequest += OnDigitalChequeRequest;
            View.ShowSalePlanRequest += OnShowSalePlanRequest;
        }

        /// <summary>Cash is brought into the till (its own cheque, printed by the window).</summary>
        private void OnCashInRequest(object sender, EventArgs e)
        {
            using (var form = new FrmCashIn())
            {
                form.ShowDialog(View);
            }
        }

        /// <summary>
        /// Full synchronisation with the server (cheques and logs out, options, messages and
        /// remains in); not offline.
        /// </summary>
        private void OnShowSyncFormRequest(object sender, EventArgs e)
        {
            if (DBUtils.IsOffline)
            {
                View.LockInOfflineMsg("\"Синхронизация\"");
                return;
            }

            Cursor cursor = View.Cursor;
            View.Cursor = Cursors.WaitCursor;
            try
            {
                DataSyncBL.Instance.SyncInit();
            }
            finally
            {
                View.Cursor = cursor;
            }
            UtilsArm.ShowMessageInformationOK("Синхронизация завершена.");
        }

        /// <summary>Another cashier logs in (F12); a cancelled login keeps the current one.</summary>
        private void OnAuthenticateRequest(object sender, EventArgs e)
        {
            try
            {
                ArmSecurityManager.AuthenticateBefore(null);
            }
            catch (SecurityExceptionCancelLogin)
            {
                return;
            }
            RefreshView(false);
        }

        /// <summary>
        /// The logged-in pharmacist's bonuses for sales under the suppliers' market contracts in
        /// this shift (Alt+B): the report "Просмотр бонусов провизору"; the server is needed.
        /// </summary>
        private void OnPharmacistBonusRequest(object sender, EventArgs e)
        {
            if (AppConfigurator.IsGardeliaLic)
                return;
            if (MultiServerBL.OnlineState != OnlineState.Good)
            {
                UtilsArm.ShowMessageInformationOK("Данный функционал доступен только в режиме онлайн");
                return;
            }

            DataTable bonuses = MarketContractManager.GetProvisorBonus(SecurityContextEx.Context.User,
                CashSessionManager.CurrentCashSession, AppConfigManager.IdCashRegister);
            new ReportProvisorBonus(ArmSecurityManager.CurrentUserName, bonuses).ShowReport();
        }

        /// <summary>A new lgota recipe for the cheque (Ctrl+R).</summary>
        private void OnCreateLgotaRecipeRequest(object sender, EventArgs e)
        {
            ShowGoodsLgotaRecipeForm();
        }

        /// <summary>
        /// The box of the line is split (F3): the split-off units form a new lot, which goes on
        /// the cheque in the line's place (the cashier gives the quantity); the window takes the
        /// split boxes off the line, and a line left empty is removed.
        /// </summary>
        private void OnBoxSplittingRequest(object sender, ChequeItemEventArgs e)
        {
            CHEQUE_ITEM item = e.ChequeItem;
            if (item == null || IsGoodsAddingBlocked)
                return;
            ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.Disassembling);

            STOCK_DETAIL lot = Disasembling.Process(item, DateTime.Now);
            if (lot == null)
                return;

            int position = CurrentChequeInfo.Cheque.CHEQUE_ITEMS.IndexOf(item);
            if (item.QUANTITY <= 0)
                DeleteItem(new DeleteChequeItemRequestEventArgs(item, View.GetChequeSourceList(), false));
            CHEQUE_ITEM chequeItem = CreateChequeItemByStockDetail(1m, lot);
            if (chequeItem == null || !AddChequeItem(chequeItem, true, false, position))
            {
                ApplyDiscount();
                RefreshView(true);
            }
        }

        /// <summary>The line is sold without marking codes (Shift+F8): its marking flag is cleared.</summary>
        private void OnUncheckIsKizFlagRequest(object sender, UncheckIsKizFlagEvent e)
        {
            if (e.ChequeItem == null || !e.ChequeItem.IS_KIZ)
                return;
            e.ChequeItem.IS_KIZ = false;
            RefreshView(false);
        }
    
        /// <summary>A goods-of-the-day banner with one lot: the lot goes on the cheque.</summary>
        private void OnChequeAddRequestEvent(object sender, BannerClickedEventArgs e)
        {
            if (e.StockDetail == null || IsGoodsAddingBlocked)
                return;
            CHEQUE_ITEM chequeItem = CreateChequeItemByStockDetail(1m, e.StockDetail);
            if (chequeItem != null)
                AddChequeItem(chequeItem, true);
        }

        /// <summary>
        /// The lot chosen in the replacement list takes the current line's place and quantity;
        /// the line is taken off. Returns the new line (null — nothing replaced).
        /// </summary>
        private CHEQUE_ITEM OnReplaceCurrentItem(object sender, ChequeItemReplacementEventArgs e)
        {
            CHEQUE_ITEM original = e.CurrentChequeItem;
            if (original == null || e.ItemToReplace == null || e.ItemToReplace.ID_LOT_GLOBAL == original.ID_LOT_GLOBAL)
                return null;

            CHEQUE_ITEM chequeItem = CreateChequeItemByStockDetail(original.QUANTITY, e.ItemToReplace);
            if (chequeItem == null || !AddChequeItem(chequeItem, false, false, CurrentChequeInfo.Cheque.CHEQUE_ITEMS.IndexOf(original)))
                return null;
            DeleteItem(new DeleteChequeItemRequestEventArgs(original, View.GetChequeSourceList(), false));
            ApplyDiscount();
            RefreshView(true);
            return chequeItem;
        }
    
        /// <summary>
        /// The related goods panel shows the line's categorical groups with their lots in stock
        /// (read anew for each line; a line already shown is left as it is). The classic view has
        /// no such panel: there the groups open in their window.
        /// </summary>
        private void OnAddCategoricalGroupRequest(object sender, ShowLotoRequestEventArgs e)
        {
            CHEQUE_ITEM item = e.ChequeItem;
            if (item != null && e.IsClassicView)
            {
                ShowChequeItemCategoricalGroups(item);
                return;
            }
            if (item == null || View.IsRelatedGoodsStockLoaded(item))
                return;

            List<CATEGORICAL_GROUP_LINK> groups;
            Dictionary<Guid, List<STOCK_DETAIL>> lots = stockDetailBl.GetStockDetailByCategoricalGroups(out groups, item.ID_GOODS);
            var related = new Dictionary<long, IEnumerable<Tuple<string, IEnumerable<STOCK_DETAIL>>>>
            {
                { item.ID_GOODS, groups.Select(g => Tuple.Create(g.NAME, (IEnumerable<STOCK_DETAIL>)lots[g.ID_CATEGORICAL_GROUPS_GLOBAL])).ToList() }
            };
            View.FillRelatedGoodsPanel(related, item);
        }

        /// <summary>
        /// The line's categorical groups in their window: the lots chosen there go on the cheque
        /// when it closes; a replacement chosen there takes the line's place.
        /// </summary>
        private void ShowChequeItemCategoricalGroups(CHEQUE_ITEM item)
        {
            var chosen = new List<STOCK_DETAIL>();
            using (var view = new FrmCategoricalGroups("Категорийные группы"))
            using (var presenter = new CategoricalGroupContextPresenter(view, item))
            {
                presenter.SelectedStockDetail += (s, a) => chosen.Add(a.StockDetail);
                presenter.ReplacementSelected += lot => item = OnReplaceCurrentItem(this, new ChequeItemReplacementEventArgs(item, lot)) ?? item;
                presenter.ShowView();
            }

            foreach (STOCK_DETAIL lot in chosen)
            {
                CHEQUE_ITEM chequeItem = CreateChequeItemByStockDetail(1m, lot);
                if (chequeItem != null)
                    AddChequeItem(chequeItem, true, false, -1, false, true);
            }
        }
    
        /// <summary>
        /// The buyer's phone or e-mail for the electronic cheque (F4): set, the cheque is sent
        /// there and not printed on paper; the cashier may also clear it.
        /// </summary>
        private void OnDigitalChequeRequest(object sender, DigitalChequeEventArgs e)
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            using (var frm = new FrmDigitalCheque())
            {
                DigitalChequeInfo ci = cheque.DigitalChequeInfo;
                if (ci != null)
                {
                    frm.ClientID = ci.ClientID;
                    frm.ClientEmail = ci.ClientEmail;
                }
                if (frm.ShowDialog(View) != DialogResult.OK)
                    return;

                if (frm.RemoveData)
                    cheque.ClearDigitalChequeInfo();
                else
                {
                    cheque.SetDigitalChequeInfo(frm.ClientID, frm.ClientEmail);
                    string msg = string.Format("Электронный чек будет отправлен на адрес покупателя {0}. Бумажный чек не будет распечатан", cheque.DigitalChequeInfo.ClientID);
                    if (!string.IsNullOrWhiteSpace(cheque.DigitalChequeInfo.ClientEmail))
                        msg += string.Format(" E-mail: {0}", cheque.DigitalChequeInfo.ClientEmail);
                    MessageBox.Show(View, msg, "Электронный чек", MessageBoxButtons.OK);
                }
            }
            RefreshView(false);
        }
    
        /// <summary>
        /// The suppliers' sale plan of this cash register (Alt+M); a goods chosen in it is sought
        /// in the lots window and the lot chosen there goes on the cheque.
        /// </summary>
        private void OnShowSalePlanRequest(object sender, EventArgs e)
        {
            List<MarketContractSalePlan> plan = MarketContractManager.GetSalePlan(AppConfigManager.IdCashRegister);
            MarketContractManager.ShowSalePlan(plan, (s, a) =>
            {
                MarketContractSalePlan goodsPlan = ((FrmMarketContractSalePlan)s).SelectedGoodsPlan;
                if (goodsPlan == null || IsGoodsAddingBlocked)
                    return;

                var lotSelector = new LotSelector();
                lotSelector.SetFilter(null, CurrentChequeInfo.Cheque, goodsPlan.ID_GOODS);
                AddLotFromLotsWindow(lotSelector);
            });
        }
    }
}
