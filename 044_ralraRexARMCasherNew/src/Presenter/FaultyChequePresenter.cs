/*
 * Shows the cheques stored locally in PREVIEW state and lets the cashier finish, copy, inspect or
 * delete them through hotkeys. The constructor loads the list and registers hotkey captions
 * according to configuration flags. HotKeyHandler sends each key to its own path: the date filter,
 * cash printing (F9), the F10 path, card payment (F11 with a modifier) and deletion (Ctrl+F8). The
 * completing paths follow a shared sequence: permission and robot checks, a begin-transaction
 * event that tells whether the step already happened, replacement of lots short in stock,
 * printing, a pick order update, and removal from the bound list. After a completed action the
 * cash total is recalculated, and the view closes once the list is empty.
 */
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.KKMWrapper;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew.Presenter
{
    internal class FaultyChequePresenter : BaseChequeListPresenter<IFaultyChequeView>
    {
        #region Data
        /// <summary>
        /// Used only as the owner passed to the lot selection dialog in the branch of SelectLot
        /// that runs when IsGardeliaLic is off.
        /// </summary>
        private readonly MainPresenter _mainPresenter;
        #endregion

        #region Constructor
        public FaultyChequePresenter(MainPresenter mainPresenter, IFaultyChequeView view) : base(view)
        {
            _mainPresenter = mainPresenter;
            // The unfiltered list is loaded before hotkeys are registered, so the grid and totals
            // are already filled when the view first shows.
            Refresh(string.Empty);

            var hotKeysList = new Dictionary<Keys, string>();
            hotKeysList.Add(Keys.F3, "Копия чека");
            hotKeysList.Add(Keys.F6, "Просмотр КИЗ-ов");
            hotKeysList.Add(Keys.F8 | Keys.Control, "Удалить");
            hotKeysList.Add(Keys.F9, "Пробитие за наличные");
            hotKeysList.Add(Keys.F10, "Обработка без ФР");

            // Plain F11 opens the date filter, so its caption appears only when either acquiring
            // flag is on; HotKeyHandler ignores plain F11 otherwise.
            if (AppConfigurator.EnableAcquiringSber || AppConfigurator.EnableAcquiringMKB)
            {
                hotKeysList.Add(Keys.F11, "Выбор даты");
            }

            // Card payment is bound to Shift+F11 when IsGardeliaLic is set and to Ctrl+F11
            // otherwise. When IsGardeliaLic is set, the caption appears under the same rule
            // IsPayNoCashEnabled applies.
            if (AppConfigurator.IsGardeliaLic)
            {
                if (AppConfigurator.EnableAcquiring == false || IsRoleValid() == true)
                    hotKeysList.Add(Keys.F11 | Keys.Shift, "Оплата по безналу");
            }
            else
            {
                hotKeysList.Add(Keys.F11 | Keys.Control, "Пробитие по безналу");
            }

            View.RegHotKeys(hotKeysList);
        }
        #endregion

        #region PrivateMethods
        /// <summary>
        /// Returns true whenever IsGardeliaLic is off. Otherwise card payment is allowed when
        /// acquiring is disabled or IsRoleValid passes. Example: IsGardeliaLic on, EnableAcquiring
        /// on, and a user with no matching role who is not an admin gives false, so Shift+F11 does
        /// nothing.
        /// </summary>
        protected bool IsPayNoCashEnabled()  
        {
            if (AppConfigurator.IsGardeliaLic==false)
                return true;

            return AppConfigurator.EnableAcquiring == false || IsRoleValid();
        }

        /// <summary>
        /// Loads each of the current user's roles by id and stops at the first whose lowercased
        /// name equals one of three fixed names. Failing that, it accepts a user whose lowercased
        /// name is "администратор" or whose Is_admin flag is set. Static, so the constructor and
        /// IsPayNoCashEnabled share one rule.
        /// </summary>
        public static bool IsRoleValid()
        {
            var iSecurityProvider = MetaData.Client.SecurityContextEx.Context.SecurityProvider;
            var user2RoleList = iSecurityProvider.User2RoleByUser(MetaData.Client.SecurityContextEx.Context.User.Id_user_global);

            var ok = false;

            foreach (var user2Role in user2RoleList)
            {
                var role = iSecurityProvider.RoleLoad(user2Role.Id_role);

                var roleName = role.Name.ToLower();

                if (roleName == "гспо" || roleName == "кассир" || roleName == "директор")
                {
                    ok = true;
                    break;
                }
            }

            if (ok)
            {
                return true;
            }

            if (MetaData.Client.SecurityContextEx.Context.User.Name.ToLower() == "администратор")
            {
                return true;
            }

            if (MetaData.Client.SecurityContextEx.Context.User.Is_admin)
            {
                return true;
            }

            return false;
        }

        protected override void HotKeyHandler(KeyEventArgs obj)
        {
            // Masking with KeyCode strips the modifier bits, so hotKey holds the bare key; Shift
            // and Control are tested separately on KeyData.
            var hotKey = obj.KeyData & Keys.KeyCode;

            // Plain F11 is handled before a selected cheque is required, because the date filter
            // reloads the whole list instead of acting on one row.
            if (hotKey == Keys.F11 && !obj.KeyData.HasFlag(Keys.Control) && !obj.KeyData.HasFlag(Keys.Shift))
            {
                if (!AppConfigurator.EnableAcquiringSber && !AppConfigurator.EnableAcquiringMKB)
                    return;

                using (var obj1 = new FrmDatePeriod())
                {
                    if (obj1.ShowDialog() == DialogResult.Cancel)
                        return;

                    // Both bounds are included because of BETWEEN; Refresh appends this text after
                    // the PREVIEW condition with AND.
                    string filter = string.Format(" DATE_CHEQUE BETWEEN '{0}' AND '{1}'", Utils.SqlDate(obj1.DateStart) ,
                        Utils.SqlDate(obj1.DateEnd));
                    Refresh(filter);
                }

                return;
            }

            // The remaining keys act on the current row; with an empty list Current is null and
            // the handler returns without doing anything.
            var cheque = (CHEQUE)MasterBs.Current;
            if (cheque == null)
            {
                return;
            }
            bool actionTaken = false;

            // Each card payment branch is gated by IsGardeliaLic, so only one modifier combination
            // can start PayNoCash in a given configuration.
            if (AppConfigurator.IsGardeliaLic && hotKey == Keys.F11 && (obj.KeyData & Keys.Shift) != 0)
            {
                if (IsPayNoCashEnabled()) 
                    actionTaken = PayNoCash(cheque);
            }
            else if (!AppConfigurator.IsGardeliaLic && hotKey == Keys.F11 && (obj.KeyData & Keys.Control) != 0)
            {
                actionTaken = PayNoCash(cheque);
            }
            else if (hotKey == Keys.F8 && (obj.KeyData & Keys.Control) != 0)
            {
                actionTaken = CtrlF8(cheque);
            }
            else if (hotKey == Keys.F3)
            {
                // A copy leaves actionTaken false, so the cash is not recalculated and the row
                // stays in the list.
                ChequeManager.PrintChequeCopy(cheque);
            }
            else if (hotKey == Keys.F9)
            {
                // F9 and F10 return true when they stop early, and the handler then returns at
                // once; when they return false, actionTaken says whether the cheque was completed.
                if (F9(cheque, out actionTaken))
                    return;
            }
            else if (hotKey == Keys.F10)
            {
                if (F10(cheque, out actionTaken))
                    return;
            }
            else if (hotKey == Keys.F6)
            {
                // With no selected item or a null Kiz, an empty list is passed so the form still
                // opens.
                var kiz = (DetailBs.Current as CHEQUE_ITEM)?.Kiz;
                if (kiz == null)
                {
                    kiz = new List<KizItem>();
                }

                using (var frm = new FrmFaultyChequeKiz(kiz))
                {
                    frm.ShowDialog();
                }
            }


            if (actionTaken)
            {
                CashSessionManager.RecalcCash();
            }
            // Closing only after a completed action keeps the view open when the list was already
            // empty for other reasons.
            if (actionTaken && MasterBs.Count == 0)
            {
                View.Close();
            }
        }


        /// <summary>
        /// Rebuilds the master list from the local server, always limited to PREVIEW state and
        /// ordered by DATE_CHEQUE; a non-blank filter is joined with AND. Payments and extensions
        /// are then filled, empty values are taken from the server database, the binding is reset,
        /// and the totals are recomputed.
        /// </summary>
        private void Refresh(string filter)
        {                      
            if (!string.IsNullOrWhiteSpace(filter))
            {
                MasterList = Model.List("DOCUMENT_STATE = 'PREVIEW' AND " + filter, "ORDER BY DATE_CHEQUE",
                    ServerType.Local);
            }
            else
            {
                MasterList = Model.List("DOCUMENT_STATE = 'PREVIEW'", "ORDER BY DATE_CHEQUE",
                    ServerType.Local);
            }           
            CHEQUE_EXTENSIONS.Fill(MasterList, ServerType.Local, Model, PaymentModel);
            Model.FillEmptyValuesFromServerDb(MasterList);
            // Details are cleared before rebinding so items from the previous selection don't
            // linger against the new list.
            DetailBs.Clear();
            MasterBs.DataSource = MasterList;
            MasterBs.ResetBindings(false);
            FillTotalInto();
        }

        /// <summary>
        /// Returns true only when the user confirms. Button2 (Cancel) is the default, so pressing
        /// Enter does not delete. After local deletion the row is removed and stock detail is
        /// synchronised.
        /// </summary>
        private bool CtrlF8(CHEQUE cheque)
        {
            if (!CheckAllowPrintDelChequePermission())
                return false;

            bool deleted = false;
            if (MessageBox.Show(string.Format("Выбранный чек на сумму {0:#0.00} будет удален.", cheque.SUMM),
                    "Предупреждение", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                // The full cheque XML is logged before deletion, so its content stays available
                // after the row is gone.
                ARMLogger.Info(string.Format("Удаление чека {0}", cheque.GetXmlString()));

                var chequeBl = new CHEQUE_BL();
                chequeBl.Delete(cheque, ServerType.Local, false);
                MasterBs.Remove(cheque);

                DataSyncBL.Instance.SyncStockDetail(null);
                deleted = true;
            }
            return deleted;
        }

        /// <summary>
        /// The return value tells the handler to stop; actionTaken becomes true only on the
        /// completed path at the end.
        /// </summary>
        private bool F10(CHEQUE cheque, out bool actionTaken)
        {
            actionTaken = false;

            if (!ArmRobotBL.CheckUnloadStateBeforePrint(cheque))
            {
                return true;
            }

            if (!BaseFocusedForm.ValidateChequeItemsIsItFromStoreForThisArm(cheque, true))
            {
                return true;
            }

            // Payments are loaded from local storage when the cheque has none attached yet.
            if (cheque.CHEQUE_PAYMENTS == null)
            {
                cheque.SetChequePayments(new CHEQUE_PAYMENT_BL().List($"ID_CHEQUE_GLOBAL = '{cheque.ID_CHEQUE_GLOBAL}'",
                    ServerType.Local));
            }

            // Stricter than IsRoleValid: only the first fixed role name passes here, besides the
            // administrator name or admin flag read through ArmSecurityManager.
            var iSecurityProvider = MetaData.Client.SecurityContextEx.Context.SecurityProvider;

            var user2RoleList = iSecurityProvider.User2RoleByUser(MetaData.Client.SecurityContextEx.Context.User.Id_user_global);

            var ok = false;

            foreach (var user2Role in user2RoleList)
            {
                var role = iSecurityProvider.RoleLoad(user2Role.Id_role);
                if (role != null && role.Name.ToLower() == "гспо")
                {
                    ok = true;
                    break;
                }
            }

            if (!ok && ArmSecurityManager.CurrentUserName.ToLower() != "администратор" && !ArmSecurityManager.CurrentUserIsAdmin)
            {
                UtilsArm.ShowMessageInformationOK("У Вас недостаточно прав для совершения данной операции.");
                return true;
            }

            var listCheques = new List<CHEQUE>();
            listCheques.Add(cheque);

            // When IsOperationExists reports that a print operation already exists for this
            // cheque, replacement and printing are skipped, but pick orders are still updated and
            // the row is removed, so the cheque is finished without being printed twice.
            var beginChequeTransactionEvent = new BeginChequeTransactionEvent(cheque.ID_CHEQUE_GLOBAL, GetType().Name, ChequeTransactionBl.OperTypePrintCheque);
            BusinessLogicEvents.Instance.OnBeginChequeTransaction(this, beginChequeTransactionEvent);

            if (!beginChequeTransactionEvent.IsOperationExists)
            {
                ReplaceSoldGoods(cheque);
                ChequeManager.PrintCheque(listCheques, false, AppConfigurator.AskBeforeChequePrint, true);
            }

            UpdatePickOrders(cheque);
            MasterBs.Remove(cheque);
            actionTaken = true;
            return false;
        }

        /// <summary>
        /// For each item whose lot has less accessible stock than the item quantity, another lot of
        /// the same goods at LOT_PRICE_VAT is searched for. If none is found, the user picks one,
        /// and its sale price must equal the item PRICE. Example: quantity 3 with 1 accessible
        /// triggers replacement. The exceptions propagate out of the print path before anything is
        /// printed. The cheque is saved only when some lot changed.
        /// </summary>
        private void ReplaceSoldGoods(CHEQUE cheque)
        {
            var needUpdateCheque = false;
            var stockDetailBL = new STOCK_DETAIL_BL();

            foreach (var chequeItem in cheque.CHEQUE_ITEMS)
            {
                var accessible = stockDetailBL.GetAccessible(chequeItem.ID_LOT_GLOBAL, cheque.ID_CHEQUE_GLOBAL);
                if (accessible < chequeItem.QUANTITY)
                {
                    // Quantity is cast to int for the search, so 2.5 is looked up as 2.
                    var newLot = stockDetailBL.GetStockDetailByIdGoods(chequeItem.ID_GOODS, chequeItem.LOT_PRICE_VAT, (int) chequeItem.QUANTITY);
                    if (newLot == null)
                    {
                        newLot = SelectLot(chequeItem.PRICE);
                        if (newLot == null)
                        {
                            throw new Exception("Товар для замены не выбран!");
                        }
                        // PRICE_SAL here comes from LOT_PRICE_VAT set in SelectLot.
                        if (newLot.PRICE_SAL != chequeItem.PRICE)
                        {
                            throw new Exception("Стоимость выбранного товара не совпадает со стоимостью товара в чеке!");
                        }
                    }
                    if (newLot != null)
                    {
                        chequeItem.ID_LOT_GLOBAL = newLot.ID_LOT_GLOBAL;
                        chequeItem.ID_GOODS = newLot.ID_GOODS;
                        chequeItem.GOODS_NAME = newLot.GOODS_NAME;
                        needUpdateCheque = true;
                    }
                }
            }

            if (needUpdateCheque)
            {
                CHEQUE_BL.Save(cheque, ServerType.Local);
            }
        }

        /// <summary>
        /// Opens a lot picker with the price as its mask, formatted in invariant "F" format, so
        /// 123.5 becomes "123.50". The dialog used depends on IsGardeliaLic. Returns a LOT built
        /// from the chosen stock detail, or null when the dialog is not confirmed.
        /// </summary>
        private LOT SelectLot(decimal price)
        {
            STOCK_DETAIL stockDetail = null;

            if (AppConfigurator.IsGardeliaLic)
            {
                using (var frm = new FrmLotsSelectAp())
                {
                    frm.Mask = price.ToString("F", CultureInfo.InvariantCulture);

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        stockDetail = frm.CurrentStockDetail;
                    }
                }
            }
            else
            {
                var selector = new LotSelector();
                selector.Mask = price.ToString("F", CultureInfo.InvariantCulture);

                if (FrmLotsSelect.ShowDialog(_mainPresenter, selector) == DialogResult.OK)
                {
                    stockDetail = selector.CurrentStockDetail;
                }
            }

            if (stockDetail != null)
            {
                return new LOT
                {
                    ID_LOT_GLOBAL = stockDetail.ID_LOT_GLOBAL,
                    ID_GOODS = stockDetail.ID_GOODS,
                    PRICE_SAL = stockDetail.LOT_PRICE_VAT,
                    GOODS_NAME = stockDetail.GOODS_NAME
                };
            }
            return null;
        }

        private bool F9(CHEQUE cheque, out bool actionTaken)
        {
            actionTaken = false;

            if (!CheckAllowPrintDelChequePermission())
                return false;

            // An existing card payment blocks cash. This returns false with actionTaken false, so
            // the handler falls through without recalculation.
            if (ChequeTransactionBl.IsOperationExists(cheque.ID_CHEQUE_GLOBAL, ChequeTransactionBl.OperTypeAcquiringPayment))
            {
                MessageBox.Show("По данному чеку уже была проведена оплата по карте. Оплата наличными невозможна",
                    "Пробитие чека", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (!ArmRobotBL.CheckUnloadStateBeforePrint(cheque))
            {
                return true;
            }

            if (!BaseFocusedForm.ValidateChequeItemsIsItFromStoreForThisArm(cheque, true))
            {
                return true;
            }

            // When IsLgotaRecipe is set, only PazPayment payments are kept; otherwise all payments
            // are dropped. The next line adds a cash payment for the remainder, e.g. SUMM 500 with
            // 200 kept gives 300.
            if (cheque.IsLgotaRecipe)
            {
                cheque.RemoveAllChequePayments(
                    payment => payment.SEPARATE_TYPE_ENUM != PaymentType.PazPayment);
            }
            else
            {
                cheque.ClearChequePayments();
            }

            cheque.AddChequePayment(new CHEQUE_PAYMENT(cheque.SUMM - cheque.CHEQUE_PAYMENTS_SUM));

            ARMLogger.Info($"Начало печати чека с наличной оплатой");

            // Preorder cheques skip robot unloading; other cheques must unload successfully before
            // printing continues.
            if (cheque.CHEQUE_TYPE_ENUM != ChequeType.Preorder && !(new ArmUnloadRobotFunctor()).UnloadAllFromRobot(cheque, PaymentType.Cash, false))
            {
                return true;
            }

            if (!ChequeManager.AskBeforeChequePrint(cheque, false))
            {
                return true;
            }

            // A session is opened when none is current. The argument is true only when KKM is
            // enabled and the driver does not allow printing without an open session. The session
            // id is then stamped on the cheque.
            if (CashSessionManager.CurrentCashSession == null)
            {
                CashSessionManager.OpenCashSession2(AppConfigurator.KKMSettings.kkmEnable
                    && !KkmWrapper.Driver.AllowPrintChequeWithoutOpenCashSession);
            }

            cheque.ID_CASH_SESSION_GLOBAL = CashSessionManager.CurrentCashSession.ID_CASH_SESSION_GLOBAL;

            var beginChequeTransactionEvent = new BeginChequeTransactionEvent(cheque.ID_CHEQUE_GLOBAL, GetType().Name,
                ChequeTransactionBl.OperTypePrintCheque);
            BusinessLogicEvents.Instance.OnBeginChequeTransaction(this, beginChequeTransactionEvent);

            if (!beginChequeTransactionEvent.IsOperationExists)
            {
                ReplaceSoldGoods(cheque);
                ChequeManager.PrintCheque(cheque, false);
            }

            UpdatePickOrders(cheque);
            MasterBs.Remove(cheque);
            actionTaken = true;
            return false;
        }

        /// <summary>
        /// Reports count, sum and average, with an average of 0 for an empty list to avoid dividing
        /// by zero. Example: cheques of 100, 200 and 300 give 3, 600 and 200.
        /// </summary>
        protected override void FillTotalInto()
        {
            decimal summ = 0;
            var cnt = 0;
            foreach (CHEQUE cheque in MasterList)
            {
                summ += cheque.SUMM;
                cnt++;
            }

            View.FillTotalInfo(cnt, summ, cnt != 0 ? summ / cnt : 0);
        }

        #region
        /// <summary>
        /// Uses two transaction events. The first concerns the card payment: when one already
        /// exists, the payment form is skipped; otherwise the form opens in Bank mode when
        /// IsGardeliaLic is set, else in Sber mode, and any result other than OK aborts. The rest
        /// mirrors F9's print sequence. Returns true only on completion.
        /// </summary>
        private bool PayNoCash(CHEQUE cheque)
        {
            if (!CheckAllowPrintDelChequePermission())
                return false;

            // With acquiring enabled, a card operation must already be recorded for this cheque;
            // otherwise a warning is shown and nothing is printed.
            if (AppConfigurator.EnableAcquiring && !ChequeTransactionBl.IsOperationExists(cheque.ID_CHEQUE_GLOBAL, ChequeTransactionBl.OperTypeAcquiringPayment))
            {
                MessageBox.Show("Денежные средства не были списаны с карты покупателя. Возврат будет осуществлен банком автоматически.",
                    "Пробитие чека", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!ArmRobotBL.CheckUnloadStateBeforePrint(cheque))
            {
                return false;
            }

            if (!BaseFocusedForm.ValidateChequeItemsIsItFromStoreForThisArm(cheque, true))
            {
                return false;
            }

            var beginChequeTransactionEvent = new BeginChequeTransactionEvent(cheque.ID_CHEQUE_GLOBAL, GetType().Name,
                ChequeTransactionBl.OperTypeAcquiringPayment);
            BusinessLogicEvents.Instance.OnBeginChequeTransaction(this, beginChequeTransactionEvent);

            if (!beginChequeTransactionEvent.IsOperationExists)
            {
                FrmAddChequePayment.Mode mode = AppConfigurator.IsGardeliaLic ? 
                    FrmAddChequePayment.Mode.Bank
                    :
                    FrmAddChequePayment.Mode.Sber;

                var dr = FrmAddChequePayment.ShowForm(mode, cheque);
                if (dr != DialogResult.OK)
                {
                    return false;
                }
            }

            ARMLogger.Info($"Начало печати чека с общей оплатой");

            // As in F9, preorder cheques bypass robot unloading.
            if (cheque.CHEQUE_TYPE_ENUM != ChequeType.Preorder && !(new ArmUnloadRobotFunctor()).UnloadAllFromRobot(cheque, PaymentType.Cash, false))
            {
                return false;
            }

            if (CashSessionManager.CurrentCashSession == null)
            {
                CashSessionManager.OpenCashSession2(AppConfigurator.KKMSettings.kkmEnable
                    && !KkmWrapper.Driver.AllowPrintChequeWithoutOpenCashSession);
            }

            cheque.ID_CASH_SESSION_GLOBAL = CashSessionManager.CurrentCashSession.ID_CASH_SESSION_GLOBAL;

            var beginChequeTransactionEvent2 = new BeginChequeTransactionEvent(cheque.ID_CHEQUE_GLOBAL, GetType().Name,
                ChequeTransactionBl.OperTypePrintCheque);
            BusinessLogicEvents.Instance.OnBeginChequeTransaction(this, beginChequeTransactionEvent2);

            if (!beginChequeTransactionEvent2.IsOperationExists)
            {
                ReplaceSoldGoods(cheque);
                ChequeManager.PrintCheque(cheque, false);
            }
            UpdatePickOrders(cheque);
            MasterBs.Remove(cheque);
            return true;
        }

        /// <summary>
        /// Preorder cheques get pick orders added for the items returned by
        /// GetItemsForUnloadByCheck; other cheques have the pick orders for their items deleted.
        /// </summary>
        private static void UpdatePickOrders(CHEQUE cheque)
        {
            if (cheque.CHEQUE_TYPE_ENUM == ChequeType.Preorder)
            {
                var chequeItems = ArmRobotBL.GetItemsForUnloadByCheck(cheque);
                ArmRobotBL.AddPickOrder(chequeItems, cheque);
            }
            else
            {
                ArmRobotBL.DelPickOrder(cheque.CHEQUE_ITEMS, cheque);
            }
        }

        /// <summary>
        /// Admins pass outright; others need the PrintAndDeleteCheque permission. This gates
        /// deletion, cash printing and card payment, but not F10 or the copy.
        /// </summary>
        private bool CheckAllowPrintDelChequePermission()
        {
            return ArmSecurityManager.CurrentUserIsAdmin || 
                ArmSecurityManager.OperationPermitionIsAllowed(ArmSecurityOperation.PrintAndDeleteCheque);
        }
        #endregion
        #endregion
    }
}
