/*
 * Lets the user give unprocessed cheques new lots or services, then post them. RefreshChequeList
 * loads cheques for the chosen state, date range and cash sessions, and keeps one UCChangeLot row
 * per item of the current cheque in pnlControls. Each row's choices are held in _newLots, which
 * survives switching between cheques but is cleared on every reload. Matching happens per item,
 * from a row's button or for all cheques at once, and each match recomputes an error text.
 * btnProc_Click writes only cheques whose items all have empty errors, each in its own
 * transaction, then reloads the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Cheque.Server;
using ralraRex.Client.Core.Store;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Server.Core;
using ralraRex.MetaData.Core.MetaGe;
using System.Text;
using System.Data.SqlClient;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.Cheque.Client.Controls;

namespace ralraRex.Cheque.Client
{
    public partial class FrmAutoChangeLot : Form
    {
        /// <summary>
        /// Set true after any cheque is committed, so the form's owner can tell after closing
        /// whether the database changed.
        /// </summary>
        public bool IsHasChangesInDB;
        private readonly CHEQUE2_BL chequeBl = new CHEQUE2_BL();
        private readonly LOT_MV_BL lotBl = new LOT_MV_BL();
        private readonly SERVICE_4_SALE_MV_BL serviceBl = new SERVICE_4_SALE_MV_BL();
        private readonly SqlLoader<CHEQUE2_ITEM> loader = new SqlLoader<CHEQUE2_ITEM>();

        /// <summary>
        /// Pending choices, keyed by the cheque item objects. Entries are created lazily by Refresh
        /// or SetCorrespondanceLot and dropped only by RefreshChequeList.
        /// </summary>
        private readonly Dictionary<CHEQUE2_ITEM, ChequeItemNewLot> _newLots = new Dictionary<CHEQUE2_ITEM, ChequeItemNewLot>();

        /// <summary>
        /// Maps the combo index to the state string passed to GetUnprocChequeList. Index 0, or any
        /// index out of range such as -1, gives "BOTH".
        /// </summary>
        public string State
        {
            get
            {
                switch (cmbStateFilter.SelectedIndex)
                {
                    case 0: return "BOTH";
                    case 1: return "PRINTED";
                    case 2: return "SAVE";
                    default: return "BOTH";
                }
            }
            // An unknown value leaves the current selection unchanged.
            set
            {
                switch (value)
                {
                    case "BOTH": cmbStateFilter.SelectedIndex = 0; break;
                    case "PRINTED": cmbStateFilter.SelectedIndex = 1; break;
                    case "SAVE": cmbStateFilter.SelectedIndex = 2; break;
                } 
            }
        }

        /// <summary>
        /// Null when the session filter is off. When it is on, it holds the Guid of every selected
        /// session, which may be an empty list.
        /// </summary>
        private List<Guid> SessionIdList
        {
            get
            {
                if (!chkUseCashSessionFilter.Checked)
                    return null;
                
                var list = new List<Guid>();
                foreach (DataRowItem item in ucCashSession.Items)
                {
                    list.Add(item.Guid);
                }
                return list;
            }
        }

        public FrmAutoChangeLot()
        {
            InitializeComponent();
            // Picks "BOTH" before Load first reads State.
            cmbStateFilter.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the item rows for one cheque; null only clears them.
        /// </summary>
        private void Refresh(List<CHEQUE2_ITEM> list)
        {
            // Handlers are detached and Tag is cleared before removal, so discarded rows no longer
            // call into this form or keep their items.
            foreach (UCChangeLot ctrl in pnlControls.Controls)
            {
                ctrl.SetCorrespondanceLot -= OnSetCorrespondanceLot;
                ctrl.SelectLot -= OnSelectLot;
                ctrl.NewLotRefreshed -= OnNewLotRefreshed;
                ctrl.ChangeLotEnabledChanged -= OnChangeLotEnabledChanged;
                ctrl.ByGoodsChanged -= OnByGoodsChanged;
                ctrl.ByPriceChanged -= OnByPriceChanged;
                ctrl.Tag = null;
            }
            pnlControls.Controls.Clear();

            if (list == null)
                return;
            int top = 0;
            foreach (var ci in list)
            {
                // The entry is made once per item, so choices made earlier for this cheque are
                // shown again when the user returns to it.
                if (!_newLots.ContainsKey(ci))
                    _newLots.Add(ci, CreateChequeItemNewLot(ci));

                var uc = new UCChangeLot();
                // Stacks rows vertically: the first at 0, the second at one row height, the third
                // at twice that.
                uc.Top = top++ * uc.Height;
                uc.Left = 0;
                uc.Tag = ci;
                uc.ByGoods = _newLots[ci].ByGoods;
                uc.ByPrice = _newLots[ci].ByPrice;
                uc.ControlEnabled = _newLots[ci].Enabled;
                pnlControls.Controls.Add(uc);

                uc.SetCorrespondanceLot += OnSetCorrespondanceLot;
                uc.SelectLot += OnSelectLot;
                uc.NewLotRefreshed += OnNewLotRefreshed;
                uc.ChangeLotEnabledChanged += OnChangeLotEnabledChanged;
                uc.ByGoodsChanged += OnByGoodsChanged;
                uc.ByPriceChanged += OnByPriceChanged;
            }

            // Fills old and new lot text for every row after all rows exist.
            RefreshCurrentChequeItems();
        }

        /// <summary>
        /// Copies the row's price flag into the pending entry; SetCorrespondanceLot and OnSelectLot
        /// read it from there.
        /// </summary>
        private void OnByPriceChanged(object sender, EventArgs e)
        {
            var uc = (UCChangeLot)sender;
            CHEQUE2_ITEM ci = (CHEQUE2_ITEM)uc.Tag;

            ChequeItemNewLot newLot = _newLots[ci];
            newLot.ByPrice = uc.ByPrice;
        }

        private void OnByGoodsChanged(object sender, EventArgs e)
        {
            var uc = (UCChangeLot)sender;
            CHEQUE2_ITEM ci = (CHEQUE2_ITEM)uc.Tag;

            ChequeItemNewLot newLot = _newLots[ci];
            newLot.ByGoods = uc.ByGoods;
        }

        /// <summary>
        /// A disabled entry is skipped by automatic matching, but its current choice is kept.
        /// </summary>
        private void OnChangeLotEnabledChanged(object sender, EventArgs e)
        {
            var uc = (UCChangeLot)sender;
            CHEQUE2_ITEM ci = (CHEQUE2_ITEM)uc.Tag;

            ChequeItemNewLot newLot = _newLots[ci];
            newLot.Enabled = uc.ControlEnabled;
        }

        /// <summary>
        /// Opens a single-select stock dialog filtered for this item and, on OK, stores the chosen
        /// lot as the new lot.
        /// </summary>
        private void OnSelectLot(object sender, EventArgs e)
        {
            var currentCheque = (CHEQUE2)grdChequeList.BindingSource.Current;
            var uc = (UCChangeLot)sender;
            CHEQUE2_ITEM ci = (CHEQUE2_ITEM)uc.Tag;
            ChequeItemNewLot newLot = _newLots[ci];

            using (StockSelectWrapper ssw = new StockSelectWrapper())
            {
                // Thrown before the dialog opens, because the stock filter needs a store.
                if (ci.ID_STORE == 0)
                    throw new Exception("Для строки чека не задан склад");

                try
                {
                    ssw.StockFilter.BeginUpdate();
                    ssw.StockFilter.StoreId = ci.ID_STORE;
                    // Only administrators may change the contractor and store fields of the
                    // filter.
                    ssw.StockFilter.ContractorEnabled =
                        ssw.StockFilter.StoreEnabled = SecurityContextEx.Context.User.Is_admin;
                    ssw.StockFilter.DocDate = currentCheque.DATE_CHEQUE;
                    if (newLot.ByGoods)
                        ssw.StockFilter.IdGoods = ci.ID_GOODS;
                    if (newLot.ByPrice)
                        ssw.StockFilter.SetFilterText(QuickStockFilterType.BarCode, ci.PRICE.ToString("#0.00"));
                }
                finally
                {
                    ssw.StockFilter.EndUpdate();
                }


                DialogResult dr = ssw.Show(ESelectMode.Single);
                if (dr == DialogResult.OK)
                {
                    StockRecord sr = StockSelectWrapper.GetStockRecord(ssw.GridController.SelectedRow());
                    LOT_MV lotMV = lotBl.Load(sr.IdLot);
                    // A manual pick is always a lot, so any service chosen before is cleared.
                    _newLots[ci].Lot = lotMV;
                    _newLots[ci].Service = null;
                }
            }
            // Runs whether or not the dialog was confirmed; the redraw raises NewLotRefreshed,
            // which rechecks errors.
            uc.RefreshNewLot(ci, _newLots[ci].Lot, _newLots[ci].Service);
        }

        private void OnSetCorrespondanceLot(object sender, EventArgs e)
        {
            var currentCheque = grdChequeList.BindingSource.Current as CHEQUE2;
            var uc = (UCChangeLot)sender;
            CHEQUE2_ITEM ci = (CHEQUE2_ITEM)uc.Tag;
            SetCorrespondanceLot(currentCheque, ci);
            uc.RefreshNewLot(ci, _newLots[ci].Lot, _newLots[ci].Service);
        }

        /// <summary>
        /// Redraws old and new lots for the visible rows only; other cheques' entries are not
        /// shown.
        /// </summary>
        private void RefreshCurrentChequeItems()
        {
            foreach (UCChangeLot ctrl in pnlControls.Controls)
            {
                CHEQUE2_ITEM ci = (CHEQUE2_ITEM)ctrl.Tag;
                ChequeItemNewLot newLot = _newLots[ci];
                ctrl.RefreshLot(ci, newLot.OldLot, newLot.OldService);
                ctrl.RefreshNewLot(ci, newLot != null ? newLot.Lot : null, newLot != null ? newLot.Service : null);
            }
        }

        private void FrmAutoChangeLot_Load(object sender, EventArgs e)
        {
            // The session checkbox starts unchecked, so the panel is hidden and its height is
            // given to the split container. chkUseCashSessionFilter_CheckedChanged then keeps this
            // in step.
            pnlSessionFilter.Visible = false;
            splitContainer.Top -= pnlSessionFilter.Height;
            splitContainer.Height += pnlSessionFilter.Height;

            // The default range is the last 30 days up to now.
            dctFrom.Value = DateTime.Now - TimeSpan.FromDays(30);
            dctTo.Value = DateTime.Now;

            RefreshChequeList();
        }

        /// <summary>
        /// Shows the items of the newly selected cheque, or no rows when there is none.
        /// </summary>
        private void BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            var cheque = grdChequeList.BindingSource.Current as CHEQUE2;
            if (cheque == null)
            {
                Refresh(null);
                return;
            }

            // Items are loaded once per cheque and cached on the cheque object, so later visits
            // and btnProc_Click use the same item objects that key _newLots.
            if(cheque.CHEQUE_ITEMS == null)
                cheque.CHEQUE_ITEMS = loader.GetList(chequeBl.GetUnprocChequeItemDs(cheque.ID_CHEQUE_GLOBAL).Tables[0]);

            Refresh((List<CHEQUE2_ITEM>)cheque.CHEQUE_ITEMS);
        }

        private void chkUseCashSessionFilter_CheckedChanged(object sender, EventArgs e)
        {
            // The two branches are exact inverses, so each toggle moves the split container by the
            // panel height and restores the layout.
            if (chkUseCashSessionFilter.Checked == false)
            {
                pnlSessionFilter.Visible = false;
                splitContainer.Top -= pnlSessionFilter.Height;
                splitContainer.Height += pnlSessionFilter.Height;
            }
            else
            {
                pnlSessionFilter.Visible = true;
                splitContainer.Top += pnlSessionFilter.Height;
                splitContainer.Height -= pnlSessionFilter.Height;

            }
        }

        /// <summary>
        /// Runs automatic matching on every item of every listed cheque, loading items that were
        /// never shown, and reports matched against total items.
        /// </summary>
        private void btnAutoChangeLot_Click(object sender, EventArgs e)
        {
            int cntAll = 0, cntProc = 0;
            foreach (CHEQUE2 cheque in grdChequeList.BindingSource.List)
            {
                if(cheque.CHEQUE_ITEMS == null)
                    cheque.CHEQUE_ITEMS = loader.GetList(chequeBl.GetUnprocChequeItemDs(cheque.ID_CHEQUE_GLOBAL).Tables[0]);
                foreach (CHEQUE2_ITEM ci in cheque.CHEQUE_ITEMS)
                {
                    cntAll++;
                    if (SetCorrespondanceLot(cheque, ci))
                        cntProc++;
                }
            }

            // Only the current cheque's rows are redrawn; entries of other cheques are updated in
            // memory.
            RefreshCurrentChequeItems();

            {
                StringBuilder message = new StringBuilder(string.Format("Сопоставлено {0} из {1} позиций", cntProc, cntAll));
                MessageBox.Show(message.ToString(), "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The item's original reference is looked up as a lot first; if no lot has that id, the
        /// same id is loaded as a service.
        /// </summary>
        private ChequeItemNewLot CreateChequeItemNewLot(CHEQUE2_ITEM item)
        {
            LOT_MV lot = lotBl.Load(item.ID_LOT_GLOBAL);
            SERVICE_4_SALE_MV service = null;
            if (lot == null)
                service = serviceBl.Load(item.ID_LOT_GLOBAL);
            return ChequeItemNewLot.Create(lot, service);
        }

        /// <summary>
        /// Asks the server for a matching lot for one item and stores it in the pending entry. It
        /// returns true when the item ends with either a lot or a service.
        /// </summary>
        private bool SetCorrespondanceLot(CHEQUE2 cheque, CHEQUE2_ITEM ci)
        {
            if (!_newLots.ContainsKey(ci))
                _newLots.Add(ci, CreateChequeItemNewLot(ci));

            ChequeItemNewLot newLot = _newLots[ci];

            // Disabled entries keep whatever was chosen before, but their errors are still
            // recomputed below.
            if (newLot.Enabled)
            {
                Guid lotID = chequeBl.GetChequeItemCorrespondanceLot(cheque.DATE_CHEQUE, ci.ID_CHEQUE_ITEM_GLOBAL, newLot.ByGoods, newLot.ByPrice);
                // An empty id means no match, so any earlier choice is removed.
                if (lotID == Guid.Empty)
                {
                    newLot.Lot = null;
                    newLot.Service = null;
                }
                else if (!CheckLotAlreadyExists(cheque, ci, lotID))
                {
                    newLot.Lot = lotBl.Load(lotID);
                    // The returned id may name either a lot or a service, so the service is tried
                    // only when no lot loads.
                    if (newLot.Lot == null)
                        newLot.Service = serviceBl.Load(lotID);
                }
            }

            _newLots[ci].Errors = Check(cheque, ci);

            return (newLot.Lot != null || newLot.Service != null);
        }

        /// <summary>
        /// Builds the error text for one item; an empty string means the item may be posted. Each
        /// message starts with a newline, so any non-empty result begins with one.
        /// </summary>
        private string Check(CHEQUE2 cheque, CHEQUE2_ITEM ci)
        {
            ChequeItemNewLot newLot = _newLots[ci];
            StringBuilder sb = new StringBuilder();

            // Example: a lot with 2 remaining against a cheque quantity of 3 adds the quantity
            // message.
            if (newLot.Lot != null && newLot.Lot.QUANTITY_REM < ci.QUANTITY)
                sb.AppendFormat("{3}По позиции {0} не совпадает кол-во по чеку[{1}] и доступное[{2}]", newLot.LotName(), ci.QUANTITY, newLot.Lot.QUANTITY_REM, Environment.NewLine);

            // Reduces the choice to one id, the lot's if present, otherwise the service's, for the
            // duplicate test.
            Guid id_lot_global = newLot.Lot != null ? newLot.Lot.ID_LOT_GLOBAL : (newLot.Service != null ? newLot.Service.ID_SERVICE_4_SALE : Guid.Empty);

            if (id_lot_global != Guid.Empty)
                if (CheckLotAlreadyExists(cheque, ci, id_lot_global))
                    sb.AppendFormat("{0}Такая партия/услуга уже подобрана", Environment.NewLine);

            if( newLot.Lot == null && newLot.Service == null)
            {
                // Names the item by its old lot, or else by its old service; this is empty when
                // neither exists.
                string name = newLot.OldLot != null ? newLot.OldLotName() : newLot.OldServiceName();
            
                sb.AppendFormat("{1}По позиции {0} не подобрана партия/услуга", name, Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// True when another item of this cheque already has this id as its new lot or service.
        /// Items without a pending entry are ignored.
        /// </summary>
        private bool CheckLotAlreadyExists(CHEQUE2 cheque, CHEQUE2_ITEM ci, Guid idLotGlobal)
        {
            foreach (CHEQUE2_ITEM item in cheque.CHEQUE_ITEMS)
            {
                if ((item != ci) && _newLots.ContainsKey(item))
                {
                    if ((_newLots[item].Lot != null && _newLots[item].Lot.ID_LOT_GLOBAL == idLotGlobal) || (_newLots[item].Service != null && _newLots[item].Service.ID_SERVICE_4_SALE == idLotGlobal))
                    {
                        return true;
                    }
                    else
                        continue;
                }
                else
                    continue;
            }
            return false;
        }

        /// <summary>
        /// Raised when a row redraws its new lot; the errors are recomputed against the current
        /// cheque and shown on that row.
        /// </summary>
        private void OnNewLotRefreshed(object sender, EventArgs e)
        {
            var currentCheque = grdChequeList.BindingSource.Current as CHEQUE2;
            var uc = (UCChangeLot)sender;
            CHEQUE2_ITEM ci = (CHEQUE2_ITEM)uc.Tag;
            ChequeItemNewLot newLot = _newLots[ci];
            newLot.Errors = Check(currentCheque, ci);
            uc.SetError(newLot.Errors);
        }

        /// <summary>
        /// Posts every listed cheque whose items were loaded and are all free of errors, then
        /// reports the result and reloads.
        /// </summary>
        private void btnProc_Click(object sender, EventArgs e)
        {
            DataService_BL service_bl = new DataService_BL();
            ArrayList listSession = new ArrayList();
            int cntSuccess = 0, cntSession = 0;


            foreach (CHEQUE2 cheque in grdChequeList.BindingSource.List)
            {
                if (cheque.CHEQUE_ITEMS != null)
                {
                    int cntProc = 0;
                    foreach (CHEQUE2_ITEM ci in cheque.CHEQUE_ITEMS)
                    {
                        // An entry whose Errors was never computed holds null and also counts as
                        // clean. If it has neither lot nor service, the exception below rolls that
                        // cheque back.
                        if (string.IsNullOrEmpty(_newLots[ci].Errors))
                            cntProc++;
                    }

                    // A cheque with any item in error is skipped without a message, and it still
                    // counts toward the total in the final report.
                    if (cntProc != cheque.CHEQUE_ITEMS.Count)
                        continue;

                    // Each cheque gets its own connection and transaction, so a failure undoes
                    // only that cheque's item updates, posting and session update.
                    using (SqlConnection con = new SqlConnection(service_bl.ConnectionString))
                    {
                        con.Open();
                        SqlTransaction tran = con.BeginTransaction();
                        try
                        {
                            foreach (CHEQUE2_ITEM ci in cheque.CHEQUE_ITEMS)
                            {
                                Guid lotID;
                                if (_newLots[ci].Lot != null)
                                    lotID = _newLots[ci].Lot.ID_LOT_GLOBAL;
                                else if (_newLots[ci].Service != null)
                                    lotID = _newLots[ci].Service.ID_SERVICE_4_SALE;
                                else
                                    throw new Exception("Ошибка при определении нового лота/услуги");

                                chequeBl.UpdateChequeItemLot(ci.ID_CHEQUE_ITEM_GLOBAL, lotID, con, tran);
                            }
                            // Runs after all item lots are updated, inside the same transaction.
                            chequeBl.ChequeProc(cheque.ID_CHEQUE_GLOBAL, con, tran);
                            chequeBl.UpdateCashSession(cheque.ID_CASH_SESSION_GLOBAL, con, tran);

                            tran.Commit();
                            cntSuccess++;

                            // Counts distinct cash sessions among committed cheques for the
                            // report.
                            if (!listSession.Contains(cheque.ID_CASH_SESSION_GLOBAL))
                            {
                                listSession.Add(cheque.ID_CASH_SESSION_GLOBAL);
                                cntSession++;
                            }

                            IsHasChangesInDB = true;
                        }
                        catch (Exception ex)
                        {
                            // After a rollback the user may continue with the next cheque or stop
                            // the whole run.
                            tran.Rollback();
                            DialogResult dr = MessageBox.Show(ex.Message + "\r\nПродолжить?", "Ошибка", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                            if (dr == DialogResult.No)
                                break;
                        }
                    }
                }
            }

            MessageBox.Show(string.Format("Успешно отработано {0} чеков из {2}.\r\nОбновлены данные по {1} кассовым сменам.", cntSuccess, cntSession, grdChequeList.BindingSource.List.Count), "Операция завершена", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Reloading clears every pending choice, including those of cheques that were skipped.
            RefreshChequeList();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Asks only when rows exist, because reloading throws away the unsaved choices in
            // _newLots.
            if (grdChequeList.BindingSource.List != null && grdChequeList.BindingSource.List.Count > 0)
            {
                DialogResult dr = MessageBox.Show("Желаете обновить информацию по чекам?\r\nПри обновлении измененные позиции по чекам будут сброшены", "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dr != DialogResult.Yes)
                    return;
            }
            RefreshChequeList();
        }

        /// <summary>
        /// Reloads cheques for the current filters and resets all pending choices.
        /// </summary>
        private void RefreshChequeList()
        {
            // The handler is detached while the data source is replaced and then called once by
            // hand. This way the first cheque's rows are built once, after _newLots is cleared.
            grdChequeList.BindingSource.CurrentChanged -= BindingSource_CurrentChanged;
            _newLots.Clear();

            // Adds 23:59:59 to the To value, so a To date at midnight covers that whole day.
            grdChequeList.DataSource = chequeBl.GetUnprocChequeList(SessionIdList, State, dctFrom.Value, dctTo.Value + TimeSpan.FromHours(23) + TimeSpan.FromMinutes(59) + TimeSpan.FromSeconds(59));
            BindingSource_CurrentChanged(grdChequeList.BindingSource, EventArgs.Empty);
            grdChequeList.BindingSource.CurrentChanged += BindingSource_CurrentChanged;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Nested type: ChequeItemNewLot

        /// <summary>
        /// One item's pending change: its original lot or service, the chosen replacement, the
        /// matching flags, and the last error text.
        /// </summary>
        private class ChequeItemNewLot
        {
            public bool Enabled { get; set; }
            public bool ByGoods { get; set; }
            public bool ByPrice { get; set; }
            public LOT_MV Lot { get; set; }
            public SERVICE_4_SALE_MV Service { get; set; }
            public LOT_MV OldLot { get; set; }
            public SERVICE_4_SALE_MV OldService { get; set; }
            public string Errors { get; set; }

            #region Ctor

            /// <summary>
            /// New entries take part in automatic matching and filter by both goods and price until
            /// the row changes them.
            /// </summary>
            private ChequeItemNewLot()
            {
                Enabled = true;
                ByGoods = true;
                ByPrice = true;
            }

            #endregion

            public void Check()
            {
            }

            /// <summary>
            /// Only the original lot or service is set; the replacement stays empty until matched
            /// or picked.
            /// </summary>
            public static ChequeItemNewLot Create(LOT_MV oldLot, SERVICE_4_SALE_MV oldService)
            {
                var newLot = new ChequeItemNewLot() { OldLot = oldLot, OldService = oldService };
                
                return newLot;
            }

            public string LotName()
            {
                if (Lot == null) return string.Empty;

                // Formatted as "barcode: goods name, unit name".
                return string.Format("{0}: {1}, {2}", Lot.INTERNAL_BARCODE, Lot.GOODS_NAME, Lot.SCALE_NAME);
            }

            public string ServiceName()
            {
                if (Service == null) return string.Empty;

                return string.Format("{0}: {1}", Service.INTERNAL_BARCODE, Service.NAME);
            }

            /// <summary>
            /// Gives an empty string when there is no original lot, which lets Check fall back to
            /// the service name.
            /// </summary>
            public string OldLotName()
            {
                if (OldLot == null)
                    return string.Empty;

                return string.Format("{0}: {1}, {2}", OldLot.INTERNAL_BARCODE, OldLot.GOODS_NAME, OldLot.SCALE_NAME);
            }

            public string OldServiceName()
            {
                if (OldService == null) return string.Empty;

                return string.Format("{0}: {1}", OldService.INTERNAL_BARCODE, OldService.NAME);
            }
        }

        #endregion
    }

}
