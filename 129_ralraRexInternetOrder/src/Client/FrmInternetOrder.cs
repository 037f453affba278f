/*
 * Edits one internet order in a dialog. InitForm loads the order by id, where Guid.Empty marks it
 * as new, and keeps a clone as the baseline for change detection. It also tries to lock the order
 * when its state allows item editing. On Load, the order's fields are copied into the controls and
 * enabled according to state. Items enter through the search panel or through QUANTITY edits in
 * the grid; both paths move quantity away from a lot-less row of the same code and then
 * recalculate through the BL. OK and Save copy the controls back, validate and persist. Closing
 * deletes an unsaved new order and releases the lock unless the form is read-only.
 */
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.Store;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.InternetOrder.Client.Validation;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// The explicit IKizView members at the end of the class give KizController the barcode
    /// control, the item list and the grid.
    /// </summary>
    public class FrmInternetOrder : Form, IKizView<INTERNET_ORDER_ITEM>
    {
        /// <summary>
        /// Created in the constructor with this form as its view. searchPanel_ValuesChanged uses it
        /// to attach a scanned marking code to an item, then reads KizNotReady and KizNotUnique to
        /// decide whether the lot was really added.
        /// </summary>
        readonly KizController<INTERNET_ORDER_ITEM> mkizController;

        /// <summary>
        /// Rows whose quantity fell to zero or below during a QUANTITY cell change. They are only
        /// queued in CellValueChanged; CellEndEdit removes them from the order and then clears this
        /// list.
        /// </summary>
        private readonly List<INTERNET_ORDER_ITEM> ItemsToSafeRemove = new List<INTERNET_ORDER_ITEM>();

        /// <summary>
        /// Created in InitializegrdInternetOrderItems during construction, so it exists before
        /// InitForm calls Load on it.
        /// </summary>
        private INTERNET_ORDER_BL mInternetOrderBl;
        /// <summary>
        /// The working order bound to the controls and the grid. btnSave_Click and tpMain_Enter
        /// replace it with a freshly loaded object, after which ValidateItem has to be attached
        /// again.
        /// </summary>
        private INTERNET_ORDER mInternetOrder;
        /// <summary>
        /// Clone taken once in InitForm and compared with mInternetOrder by IsWasChanges. A later
        /// Save-button reload does not replace it, so OK keeps comparing with the state from
        /// InitForm.
        /// </summary>
        private INTERNET_ORDER mInternetOrderPrev;
        /// <summary>
        /// Built from the order id in InitForm. ValidateItem feeds it each item, and
        /// TryLinkCreatedInternetOrderItemToRequest reads its request rows.
        /// </summary>
        private InternetOrderValidateManager mInternetOrderValidateManager;

        /// <summary>
        /// Set by the grid double-click just before the lot search opens.
        /// searchPanel_BeforePluginShow reads it to filter by the requested best-before date and
        /// then clears it, so only that one search uses it.
        /// </summary>
        private INTERNET_ORDER_ITEM DoubleClickOnItem;
        /// <summary>
        /// Row whose QUANTITY cell is being edited. CellEndEdit reselects it after the grid data is
        /// refreshed.
        /// </summary>
        private INTERNET_ORDER_ITEM LastEditedItem;
        /// <summary>
        /// QUANTITY at the start of the edit. CellValueChanged treats null as 0, so a failed
        /// capture counts the whole new quantity as the change.
        /// </summary>
        private decimal? QUANTITY_CellBeginEdit = null;

        /// <summary>
        /// True when InitForm got Guid.Empty; a successful Save clears it. Together with mSaved it
        /// decides whether closing deletes the order.
        /// </summary>
        private bool mNewOrder;
        /// <summary>
        /// Set only by a successful Save and cleared by every item change, so any edit after a save
        /// counts as unsaved again.
        /// </summary>
        private bool mSaved;
        /// <summary>
        /// Read once in the constructor. While true, the metro selector stays disabled in
        /// rbDelivery1_CheckedChanged whatever the delivery mode.
        /// </summary>
        private bool mIsTableMetroEmpty;
        /// <summary>
        /// Cleared when the discount tab is entered and checked when the main tab is entered, where
        /// it triggers a save, a discount preview and a reload.
        /// </summary>
        private bool mIsDiscountChanched;
        /// <summary>
        /// Remembers that the user accepted a duplicate document number, so the question is asked
        /// at most once for the life of the form.
        /// </summary>
        private bool mIsUserSayEnabledDoubleNumberDoc;

        /// <summary>
        /// True only when the order's state allows item editing but the lock was refused. For other
        /// states no lock is attempted and this stays false.
        /// </summary>
        private bool isReadOnly;

        /// <summary>
        /// Current grid row's item; null when there is no current row or it is not an
        /// INTERNET_ORDER_ITEM.
        /// </summary>
        private INTERNET_ORDER_ITEM InternetOrderItem
        {
            get { return grdInternetOrderItems.BindingSource.Current as INTERNET_ORDER_ITEM; }
        }

        /// <summary>
        /// States in which items may be edited and a lock is taken. InitForm compares the raw
        /// DOCUMENT_STATE, case-sensitively; Object2Control compares the upper-cased value.
        /// </summary>
        private string[] docStateForEnabledEditItems = new string[] { "NEW", "NEW_AUTOLOCKED", "SAVE", "WAIT", "WAIT_HUB" };

        /// <summary>
        /// Raised by btnOk_Click after Close, with the button's sender and event args, on both the
        /// saved and the unchanged paths.
        /// </summary>
        public event System.EventHandler ButtonOkClickEvent;

        #region Initialization

        public FrmInternetOrder()
        {
            // Controls must exist before anything below subscribes to them.
            InitializeComponent();
            // The controller keeps this form as its view, so it is created after the controls it
            // reaches through IKizView.
            mkizController = new KizController<INTERNET_ORDER_ITEM>(this);
            InitializegrdInternetOrderItems();
            // Must run before rbDelivery1_CheckedChanged, which reads mIsTableMetroEmpty.
            IsTableMetroEmpty();
            // The discount page is taken out of the tab control, so the user cannot reach it and
            // its Enter handler cannot fire by selecting it.
            tabControl1.TabPages.Remove(tpDiscount);
            // Called with nulls only to apply the delivery-dependent enabled state for the
            // designer's default radio choice.
            rbDelivery1_CheckedChanged(null, null);
            ActiveControl = txtNumber;
            // Setting index 0 raises SelectedIndexChanged, which selects the LOT search plugin.
            comboBoxSelectPlugin.SelectedIndex = 0;
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
            // No double-click is pending when the form starts.
            DoubleClickOnItem = null;
        }

        private void FrmInternetOrder_Load(object sender, EventArgs e)
        {
            // Reapplies the plugin from the combo's index before the search panel is used.
            SetSearchPlugin();
            // Requires InitForm to have run; it dereferences mInternetOrder throughout.
            Object2Control();

			// Applies the row-dependent control state for the first row, if any, because the
			// CurrentChanged handler may not have fired yet.
			if (grdInternetOrderItems.DataGridView.Rows.Count > 0)
	        {
				var item = grdInternetOrderItems.DataGridView.Rows[0].DataBoundItem as INTERNET_ORDER_ITEM;
		        SetControlsState(item);
	        }

			// Created after Object2Control has bound the grid, so the presenter works with the
			// loaded items.
			searchPanel.KizPresenter = new KizPresenter(grdInternetOrderItems);

            // May show a modal message before the user starts editing; see ShowLockError.
            ShowLockError();
        }

        /// <summary>
        /// Creates the BL object and subscribes the grid's context-menu, edit, double-click and
        /// binding events. It also sets the default result to Cancel, so any close other than a
        /// successful OK reports Cancel.
        /// </summary>
        private void InitializegrdInternetOrderItems()
        {
            mInternetOrderBl = new INTERNET_ORDER_BL();
            grdInternetOrderItems.ContextMenuAddRow += grdInternetOrderItems_ContextMenuAddRow;
            grdInternetOrderItems.ContextMenuDelRow += grdInternetOrderItems_ContextMenuDelRow;
            grdInternetOrderItems.DataGridView.CellBeginEdit += dataGridView1_CellBeginEdit;
            grdInternetOrderItems.DataGridView.CellEndEdit += dataGridView1_CellEndEdit;
            grdInternetOrderItems.DataGridView.CellValueChanged += DataGridView_CellValueChanged;
            grdInternetOrderItems.DataGridView.DoubleClick += grdInternetOrderItems_DoubleClick;
            grdInternetOrderItems.DataGridView.EditingControlShowing += dataGridView1_EditingControlShowing;
            grdInternetOrderItems.DataGridView.CellValidating += dataGridView_CellValidating;
            grdInternetOrderItems.BindingSource.CurrentChanged += grdInternetOrderItems_BindingSource_CurrentChanged;
            DialogResult = DialogResult.Cancel;
        }

        private void grdInternetOrderItems_BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Refreshes row-dependent control state whenever the grid's current item moves.
            SetControlsState(InternetOrderItem);
        }

        private void SetControlsState(INTERNET_ORDER_ITEM item)
        {
        }

	    /// <summary>
	    /// Must be called before the form is shown. Guid.Empty marks a new order, but it is still
	    /// obtained through the BL, and a null result throws with the id in the message. The clone
	    /// is the baseline for change detection. A lock is attempted only in editable states, and
	    /// refusal makes the form read-only. ValidateItem is attached only when the order is
	    /// editable.
	    /// </summary>
	    public void InitForm(Guid idInternetOrderGlobal)
        {
            mNewOrder = (idInternetOrderGlobal == Guid.Empty);
            mInternetOrder = mInternetOrderBl.Load(idInternetOrderGlobal);

            if (mInternetOrder == null)
            {
                throw new Exception("Невозможно загрузить интернет заказ с Id = " + idInternetOrderGlobal);
            }
            mInternetOrderPrev = (INTERNET_ORDER)mInternetOrder.Clone();
            mInternetOrderValidateManager = new InternetOrderValidateManager(idInternetOrderGlobal);

            // Orders outside the editable states are never locked here, so isReadOnly stays false
            // for them.
            if (docStateForEnabledEditItems.Contains(mInternetOrder.DOCUMENT_STATE))
            {
                isReadOnly = !TryLockInternetOrder(mInternetOrder.ID_INTERNET_ORDER_GLOBAL);
            }

            if (!isReadOnly)
            {
                mInternetOrder.ValidateItem = ValidateItem;
            }
        }

        /// <summary>
        /// Item-level validation hook that InitForm, btnSave_Click and tpMain_Enter attach to the
        /// order. A single-field check adds nothing. A full check adds three results: the
        /// balance/off-balance rule for internet orders, the marking-code check for the item, and
        /// whatever InternetOrderValidateManager reports for the pair.
        /// </summary>
        public void ValidateItem(object sender, ValidationArgs e)
        {
            var internetOrder = (INTERNET_ORDER)sender;
            var internetOrderItem = (INTERNET_ORDER_ITEM)e.Item;

            switch(e.Level)
            {
                case ValidationLevel.SpecifiedField:
                    break;
                case ValidationLevel.AllFields:
                    {
                        e.AddError(new CommonEx.Validation.BalanceOffBalanceValidationError(CommonEx.EBalanceOffBalanceDocument.InternetOrder, internetOrder.Items, internetOrderItem));
                        e.AddError(new InvalidInternetOrderItemKizValidationError(internetOrder, internetOrderItem));
                        e.AddError(mInternetOrderValidateManager.Validate(internetOrder, internetOrderItem));
                        break;
                    }
            }
        }

        /// <summary>
        /// Save's gate: item summary warnings are collected into secondArgs. ValidationUtils then
        /// decides from both argument sets whether to continue past warnings or stop on errors, and
        /// a false result makes Save return without persisting.
        /// </summary>
        public bool Validate(CommonEx.Base.ObjectController.IBusinessObject editObject, bool proc)
        {
            var internetOrder = (INTERNET_ORDER)editObject;
            var firstArgs = new ValidationArgs(internetOrder);
            var secondArgs = new ValidationArgs(internetOrder);
            ValidationUtils.GetValidationItemSummaryWarnings(secondArgs, internetOrder.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(
                firstArgs,
                secondArgs);
        }

        /// <summary>
        /// Loops until the lock succeeds or the user gives up. On LockException the unlock dialog
        /// is shown. Choosing Unlock forcibly releases the existing lock and retries; any other
        /// choice returns false, and InitForm then opens the form read-only.
        /// </summary>
        private bool TryLockInternetOrder(Guid idInternetOrderGlobal)
        {
            MetaBindableLock mbl = new MetaBindableLock("INTERNET_ORDER", idInternetOrderGlobal);
            while(true)
            {
                try
                {
                    mbl.Lock();
                    return true;
                }
                catch(LockException exp)
                {
                    var result = UnlockForm.Show(exp);
                    if(result == UnlockOption.Unlock)
                        UnlockInternetOrder(idInternetOrderGlobal); // полюбому залочили!
                    else
                        return false;
                }
            }
        }

        /// <summary>
        /// Uses a new lock object for the same table name and id as TryLockInternetOrder.
        /// FormClosed calls it unless the form is read-only, and TryLockInternetOrder calls it to
        /// force a retry.
        /// </summary>
        private void UnlockInternetOrder(Guid idInternetOrderGlobal)
        {
            MetaBindableLock mbl = new MetaBindableLock("INTERNET_ORDER", idInternetOrderGlobal);
            mbl.Unlock();
        }

        /// <summary>
        /// Guid.Empty while the order is new and unsaved. After a successful Save mNewOrder is
        /// false, so the caller receives the real id.
        /// </summary>
        public Guid IdInternetOrderGlobal
        {
            get
            {
                if (!mNewOrder)
                {
                    return mInternetOrder.ID_INTERNET_ORDER_GLOBAL;
                }
                return Guid.Empty;
            }
        }

        #endregion

        #region Handlers

        private void grdInternetOrderItems_ContextMenuAddRow()
        {
            // Marks the order as changed before any item is chosen; the chosen item arrives later
            // through searchPanel_ValuesChanged.
            mSaved = false;
            // Opens the search with no search type and no text; the currently selected plugin
            // decides what can be picked.
            searchPanel.ShowPlugin(SearchType.None, string.Empty);
        }

        /// <summary>
        /// Removes the current row only after a Yes answer. The row is taken out of the order's
        /// Items and the grid refreshed, with no BL recalculation at this point.
        /// </summary>
        private void grdInternetOrderItems_ContextMenuDelRow()
        {
            if (grdInternetOrderItems.BindingSource.Current != null)
            {
                DialogResult dr = MessageBox.Show("Удалить позицию товара?", "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    mSaved = false;
                    var item = (INTERNET_ORDER_ITEM)grdInternetOrderItems.BindingSource.Current;

                    mInternetOrder.Items.Remove(item);
                    grdInternetOrderItems.RefreshData();
                }
            }
        }

        /// <summary>
        /// Builds the prescription context for lot selection. It returns null when either
        /// RECIPE_SOURCE or RECIPE_TYPE is null or empty. The benefit flag compares the type with
        /// "BENEFIT" ignoring case, so "benefit" and "Benefit" both give true.
        /// </summary>
        private static CommonEx.StockFilter.New.RetailRecipeSelectLotInfo GetRetailRecipeSelectLotInfo(INTERNET_ORDER_ITEM item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            string source = item.RECIPE_SOURCE;
            string type = item.RECIPE_TYPE;
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(type))
            {
                return null;
            }
            bool isBenefit = (string.Equals(type, "BENEFIT", StringComparison.InvariantCultureIgnoreCase));
            return new CommonEx.StockFilter.New.RetailRecipeSelectLotInfo(source, isBenefit);
        }

        /// <summary>
        /// Opens a lot search only for a row that has no lot yet and does not come from HUB. The
        /// search text is the goods name, and the prescription context is passed to the panel.
        /// DoubleClickOnItem is set before ShowPlugin so that BeforePluginShow can apply the
        /// requested best-before date.
        /// </summary>
        private void grdInternetOrderItems_DoubleClick(object sender, EventArgs e)
        {
            DoubleClickOnItem = null;
            var grid = grdInternetOrderItems.DataGridView;
            if (grid == null) return;
            if (grid.CurrentRow == null) return;
            var item = InternetOrderItem;
            if (item == null) return;

            // Rows whose INCOME_SOURCE is HUB are never re-picked from here.
            if (item.INCOME_SOURCE == EIncomeSource.HUB.ToString())
            {
                return;
            }

            if (item.ID_LOT_GLOBAL == Guid.Empty)
            {
                var oldSearchPlugin = searchPanel.SearchPlugin;
                try
                {
                    DoubleClickOnItem = item;
                    searchPanel.SearchPlugin = SearchPlugin.LOT;
                    searchPanel.RetailRecipeSelectLotInfo = GetRetailRecipeSelectLotInfo(item);
                    searchPanel.ShowPlugin(SearchType.Default, item.GOODS_NAME);
                }
                finally
                {
                    // Restores the user's plugin even if ShowPlugin throws, so the combo's choice
                    // remains in force afterwards.
                    searchPanel.SearchPlugin = oldSearchPlugin;
                }
            }
        }

        /// <summary>
        /// Copies every header field of mInternetOrder into its control, binds the items to the
        /// grid and hands the order to the grid for marking-code display. It then enables controls
        /// in two tiers. Header fields follow membership in ds_readOnly. Item editing needs both an
        /// editable state and a held lock.
        /// </summary>
        private void Object2Control()
        {
            dtpDate.Value = mInternetOrder.DATE_CREATE;
            txtNumber.Text = mInternetOrder.NUMBER_DOC;

            txtUserName.Text = mInternetOrder.CUSTOMER_NAME;
            txtEMAIL.Text = mInternetOrder.CUSTOMER_EMAIL;
            txtTelephone.Text = mInternetOrder.CUSTOMER_PHONE;
            // Checking a radio raises rbDelivery1_CheckedChanged. The assignments to the delivery
            // fields further down run afterwards and set them to the header tier's value.
            rbDelivery1.Checked = (mInternetOrder.DELIVERY == 1);
            rbDelivery0.Checked = (mInternetOrder.DELIVERY == 0);
            dtDeliveryDateC.Value = mInternetOrder.DELIVERY_DATE;
            txtAddress.Text = mInternetOrder.DELIVERY_ADDRESS;
            ucInternetOrderDeliveryTimeSelect.Guid = mInternetOrder.ID_INTERNET_ORDER_DELIVERY_TIME_GLOBAL;
            ucInternetOrderMetroSelect.Guid = mInternetOrder.ID_INTERNET_ORDER_METRO_GLOBAL;
            txtComment.Text = mInternetOrder.COMMENTS;

            ucInternetOrderSourceSelect.Guid = mInternetOrder.ID_INTERNET_ORDER_SOURCE_GLOBAL;

            ucCourierServiceSelect.Guid = mInternetOrder.ID_COURIER_SERVICE_GLOBAL;

            // The grid shows the order's own Items list, so additions and removals in the handlers
            // below change what the grid displays after RefreshData.
            grdInternetOrderItems.DataSource = mInternetOrder.Items;
            ((DataGridViewEx)grdInternetOrderItems.DataGridView).KizLabeling = mInternetOrder;
           

            // Upper-cased once so that both state lists below match regardless of the stored case.
            string locDocumentState = mInternetOrder.DOCUMENT_STATE.ToUpper();

            string[] ds_readOnly = new string[] { "NEW", "NEW_AUTOLOCKED", "SAVE", "WAIT", "PROC", "PRINTED", "DELETE", "CANCEL", "WAIT_HUB" };

            // States not in ds_readOnly leave every header field disabled.
            bool enabled = ds_readOnly.Contains(locDocumentState);

            bool docStateForEnabledEdiItems = docStateForEnabledEditItems.Contains(locDocumentState);

            label1.Enabled = enabled;
            txtNumber.Enabled = enabled;
            label15.Enabled = enabled;
            dtpDate.Enabled = enabled;
            lbUserName.Enabled = enabled;
            txtUserName.Enabled = enabled;
            lbEMAIL.Enabled = enabled;
            txtEMAIL.Enabled = enabled;
            lbTelephone.Enabled = enabled;
            txtTelephone.Enabled = enabled;
            lbComment.Enabled = enabled;
            txtComment.Enabled = enabled;
            rbDelivery0.Enabled = enabled;
            rbDelivery1.Enabled = enabled;
            lbDeliveryDate.Enabled = enabled;
            dtDeliveryDateC.Enabled = enabled;
            lbTime.Enabled = enabled;
            ucInternetOrderDeliveryTimeSelect.Enabled = enabled;
            lbAddress.Enabled = enabled;
            txtAddress.Enabled = enabled;
            lbMetro.Enabled = enabled;
            ucInternetOrderMetroSelect.Enabled = enabled;
            lbSource.Enabled = enabled;

            //редактировать нельзя
            ucInternetOrderSourceSelect.Enabled = false;
            label2.Enabled = enabled;
            ucCourierServiceSelect.Enabled = enabled;
            // The contractor selector is disabled in the designer; the order's contractor is only
            // displayed.
            ucContractorTo.IdContractor = mInternetOrder.ID_CONTRACTOR;

            // The search controls, the item grid and the discount buttons follow the same rule:
            // editable state and not read-only.
            comboBoxSelectPlugin.Enabled = docStateForEnabledEdiItems && !isReadOnly;
            searchPanel.Enabled = docStateForEnabledEdiItems && !isReadOnly;

            grdInternetOrderItems.Enabled = docStateForEnabledEdiItems && !isReadOnly;

            btnAddDP.Enabled = docStateForEnabledEdiItems && !isReadOnly;
            btnRemoveDP.Enabled = docStateForEnabledEdiItems && !isReadOnly;

            grdDP.Enabled = docStateForEnabledEdiItems && !isReadOnly;

			// Forces a repaint so that recalculated item values and enabled states appear at once.
			grdInternetOrderItems.DataGridView.Invalidate();
			Invalidate();

		}

		/// <summary>
		/// Writes the controls back into mInternetOrder. Every save, number check and change
		/// comparison calls it first so the object matches the screen. Text fields are trimmed and
		/// blank text becomes null, so "  " is stored as null and " 12 " as "12".
		/// </summary>
		private void Control2Object()
        {
            mInternetOrder.DATE_CREATE = dtpDate.Value;
            mInternetOrder.NUMBER_DOC = ((string.IsNullOrEmpty(txtNumber.Text.Trim()) ? null : txtNumber.Text.Trim()));
            mInternetOrder.CUSTOMER_NAME = ((string.IsNullOrEmpty(txtUserName.Text.Trim()) ? null : txtUserName.Text.Trim()));
            mInternetOrder.CUSTOMER_EMAIL = ((string.IsNullOrEmpty(txtEMAIL.Text.Trim()) ? null : txtEMAIL.Text.Trim()));
            mInternetOrder.CUSTOMER_PHONE = ((string.IsNullOrEmpty(txtTelephone.Text.Trim()) ? null : txtTelephone.Text.Trim()));
            // DELIVERY is 1 when delivery by address is checked and 0 otherwise, the reverse of
            // Object2Control's mapping.
            mInternetOrder.DELIVERY = ((rbDelivery1.Checked == true ? (byte)1 : (byte)0));
            mInternetOrder.DELIVERY_DATE = dtDeliveryDateC.Value;
            mInternetOrder.DELIVERY_ADDRESS = ((string.IsNullOrEmpty(txtAddress.Text.Trim()) ? null : txtAddress.Text.Trim()));
            mInternetOrder.ID_INTERNET_ORDER_DELIVERY_TIME_GLOBAL = ucInternetOrderDeliveryTimeSelect.Guid;
            mInternetOrder.ID_INTERNET_ORDER_METRO_GLOBAL = ucInternetOrderMetroSelect.Guid;
            


            mInternetOrder.ID_INTERNET_ORDER_SOURCE_GLOBAL = ucInternetOrderSourceSelect.Guid;
          
            mInternetOrder.ID_COURIER_SERVICE_GLOBAL = ucCourierServiceSelect.Guid;
            
            mInternetOrder.COMMENTS = ((string.IsNullOrEmpty(txtComment.Text.Trim()) ? null : txtComment.Text.Trim()));

            mInternetOrder.ID_CONTRACTOR = ucContractorTo.IdContractor;
        }

        /// <summary>
        /// Header values are copied first, then validated, then persisted through the BL. Only a
        /// successful BL save sets mSaved and clears mNewOrder; this stops FormClosed from deleting
        /// the order and makes IdInternetOrderGlobal return the real id.
        /// </summary>
        private bool Save()
        {
            Control2Object();
            if (!Validate(mInternetOrder, true))
                return false;

			bool result = mInternetOrderBl.Save(mInternetOrder);

            if (result)
            {
                mSaved = true;
                mNewOrder = false;
            }

            return result;
        }

        /// <summary>
        /// Проверка уникальности номера документа. Существующий номер или не уникальный.
        /// </summary>
        private bool Validate_IsNumberDocUnique()
        {
            // The BL checks the number now typed, not the one loaded.
            Control2Object();

            var validateEnum = mInternetOrderBl.IsInternetOrderNumberDoc_Unique(mInternetOrder);

            switch (validateEnum)
            {
                // A duplicate that is allowed: the user is asked once. No question is asked if
                // they already agreed or if the number field is disabled, and in that case saving
                // goes ahead.
                case EInternetOrderUnique.NotUniquedEnabled:

                    if (mIsUserSayEnabledDoubleNumberDoc || !txtNumber.Enabled)
                        break;

                    string messageEnabled = String.Format("В базе найден Интернет заказ с таким же номером ({0})\n\n" +
                                         "Продолжить сохранение заказа?", mInternetOrder.NUMBER_DOC);

                    DialogResult r = MessageBox.Show(messageEnabled, "Предупреждение.",
                                    System.Windows.Forms.MessageBoxButtons.YesNo,
                                    System.Windows.Forms.MessageBoxIcon.Question);

                    // Declining cancels the save and puts focus back on the number so it can be
                    // changed.
                    if (r != DialogResult.Yes)
                    {
                        grdInternetOrderItems.RefreshData();
                        txtNumber.Focus();
                        return false;
                    }

                    mIsUserSayEnabledDoubleNumberDoc = true;

                    break;

                // A duplicate that is not allowed always blocks saving, after an error message.
                case EInternetOrderUnique.NotUniquedDisabled:

                    string messageDisabled = String.Format("В базе найден Интернет заказ с таким же номером ({0})\n\nСохранение заказа с таким номером невозможно!",
                                                            mInternetOrder.NUMBER_DOC);

                    MessageBox.Show(messageDisabled, "Ошибка.",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Error);
                    grdInternetOrderItems.RefreshData();
                    txtNumber.Focus();
                    return false;

                // A unique number, and any outcome not listed above, lets saving continue.
                case EInternetOrderUnique.Uniqued:
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Skipped when the number field is disabled. Otherwise only empty text counts as missing;
        /// text made only of spaces passes here, although Control2Object later stores it as null.
        /// </summary>
        private bool Validate_IsNumberDocExists()
        {
            if (!txtNumber.Enabled)
                return true;


            if (string.IsNullOrEmpty(txtNumber.Text))
            {
                System.Text.StringBuilder Messages = new System.Text.StringBuilder();
                Messages.AppendFormat("Не задан номер документа\r\n");
                MessageBox.Show(Messages.ToString(), "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                grdInternetOrderItems.RefreshData();
                txtNumber.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the controls into the order and compares it with the InitForm clone; the result
        /// is whatever INTERNET_ORDER.Equals decides.
        /// </summary>
        private bool IsWasChanges()
        {
            Control2Object();
            return !(mInternetOrderPrev.Equals(mInternetOrder));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no changes nothing is checked or saved and the result is Cancel. Otherwise the
            // number-present check, the uniqueness check and Save run in that order, and any
            // failure returns with the form still open.
            if (IsWasChanges())
            {
                if (!Validate_IsNumberDocExists())
                {
                    return;
                }

                if (!Validate_IsNumberDocUnique())
                {
                    return;
                }

                // если данные есть то сохраняем
                if (!Save())
                {
                    return;
                }

                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
            // The form closes first; subscribers to ButtonOkClickEvent are notified after the form
            // has closed.
            Close();

            if (ButtonOkClickEvent != null)
            {
                ButtonOkClickEvent(sender, e);
            }
        }

        /// <summary>
        /// Same checks and save as OK but without change detection, and the form stays open. After
        /// saving, the order is loaded again and recalculated. ValidateItem is re-attached because
        /// the loaded object is new, and the controls are refilled from it.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!Validate_IsNumberDocExists())
            {
                return;
            }

            if (!Validate_IsNumberDocUnique())
            {
                return;
            }

            //сохраняем
            if (Save())
            {
                mInternetOrder = mInternetOrderBl.Load(mInternetOrder.ID_INTERNET_ORDER_GLOBAL); // загрузка документа для повторной блокировки актуализции данных
                mInternetOrderBl.RecalcItems(ref mInternetOrder);


                if (!isReadOnly)
                {
                    mInternetOrder.ValidateItem = ValidateItem;
                }

                Object2Control();
            }
        }

        /// <summary>
        /// Explicit Cancel; FormClosed still handles deletion of an unsaved new order and releases
        /// the lock.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FrmInternetOrder_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A new order that was never successfully saved, or was changed after saving while
            // still new, is marked deleted through the BL.
            if (!mSaved && mNewOrder)
            {
                // отменяем заказ
                mInternetOrderBl.SetDocState_DELETE(mInternetOrder.ID_INTERNET_ORDER_GLOBAL, null, true);
            }
            // The lock is released on close unless the form was opened read-only.
            if (!isReadOnly)
                UnlockInternetOrder(mInternetOrder.ID_INTERNET_ORDER_GLOBAL);
        }
        #endregion

        /// <summary>
        /// Keeps the search plugin in step with the user's choice in the combo.
        /// </summary>
        private void comboBoxSelectPlagin_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetSearchPlugin();
        }

        /// <summary>
        /// Index 0 selects lots, 1 services and 2 goods, matching the order of the combo's items in
        /// the designer. Any other index, such as -1 with nothing selected, leaves the plugin
        /// unchanged.
        /// </summary>
        private void SetSearchPlugin()
        {
            switch (comboBoxSelectPlugin.SelectedIndex)
            {
                case 0:
                    searchPanel.SearchPlugin = SearchPlugin.LOT;
                    break;

                case 1:
                    searchPanel.SearchPlugin = SearchPlugin.SERVICE;
                    break;
                case 2:
                    searchPanel.SearchPlugin = SearchPlugin.GOODS;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Shared by both delivery radios. The delivery date, time, address and metro controls are
        /// enabled only when delivery by address is checked and that radio is itself enabled. Metro
        /// also needs a non-empty metro table.
        /// </summary>
        private void rbDelivery1_CheckedChanged(object sender, EventArgs e)
        {
            lbDeliveryDate.Enabled = rbDelivery1.Checked && rbDelivery1.Enabled;
            dtDeliveryDateC.Enabled = rbDelivery1.Checked && rbDelivery1.Enabled;
            lbTime.Enabled = rbDelivery1.Checked && rbDelivery1.Enabled;
            ucInternetOrderDeliveryTimeSelect.Enabled = rbDelivery1.Checked && rbDelivery1.Enabled;
            lbAddress.Enabled = rbDelivery1.Checked && rbDelivery1.Enabled;
            txtAddress.Enabled = rbDelivery1.Checked && rbDelivery1.Enabled;
            lbMetro.Enabled = rbDelivery1.Checked && rbDelivery1.Enabled;
            ucInternetOrderMetroSelect.Enabled = rbDelivery1.Checked && rbDelivery1.Enabled && !mIsTableMetroEmpty;
            
        }

        /// <summary>
        /// Asks the metro BL once whether its table has any rows; the result is kept for the form's
        /// lifetime.
        /// </summary>
        private void IsTableMetroEmpty()
        {
            InternetOrder.InternetOrderMetro.Server.InternetOrderMetroBl metr = new InternetOrder.InternetOrderMetro.Server.InternetOrderMetroBl();
            mIsTableMetroEmpty = metr.IsTableEmpty();
        }


        /// <summary>
        /// Starts a fresh tracking period for discount changes each time the discount page is
        /// entered.
        /// </summary>
        private void tpDiscount_Enter(object sender, EventArgs e)
        {
            mIsDiscountChanched = false;
        }

        /// <summary>
        /// When discounts changed, the order is saved so the preview works on stored data; a failed
        /// save stops here. After the preview, the order is reloaded to pick up the new prices.
        /// ValidateItem is re-attached to the new object and the controls are refilled.
        /// </summary>
        private void tpMain_Enter(object sender, EventArgs e)
        {
            if (mIsDiscountChanched)
            {
                Control2Object();

                if (!mInternetOrderBl.Save(mInternetOrder)) 
                    return;

                //PreviewDiscount
                mInternetOrderBl.PreviewDiscount(mInternetOrder);

                //Перезагрузили заказ для получения обновленных цен
                mInternetOrder = mInternetOrderBl.Load(mInternetOrder.ID_INTERNET_ORDER_GLOBAL);


                if (!isReadOnly)
                {
                    mInternetOrder.ValidateItem = ValidateItem;
                }
                Object2Control();
            }
        }

        /// <summary>
        /// Runs on every cell validation. Any edit in progress is ended by calling CancelEdit and
        /// then EndEdit. The validation itself is never cancelled.
        /// </summary>
        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            grdInternetOrderItems.DataGridView.CancelEdit();
            grdInternetOrderItems.DataGridView.EndEdit();
        }

        /// <summary>
        /// Records the row and its QUANTITY when an edit of that column starts, as the base for the
        /// change computed in CellValueChanged.
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var grid = grdInternetOrderItems.DataGridView;
            if (grid == null) return;
            if (grid.CurrentRow == null) return;
            if (InternetOrderItem == null) return;

            try
            {
                if (grid.Columns[e.ColumnIndex].Name == "QUANTITY")
                {
                    LastEditedItem = InternetOrderItem; 
                    QUANTITY_CellBeginEdit = InternetOrderItem.QUANTITY;
                }
            }
            catch 
            {
                QUANTITY_CellBeginEdit = null;
            }
        }

        /// <summary>
        /// Prepares the stock filter just before a lot picker opens; other plugin wrappers are left
        /// untouched. The filter is tied to this document and turns on best-before filtering. If a
        /// double-click with a requested best-before date opened it, the filter is fixed to exactly
        /// that date and its settings are locked. Store types come from the system option, falling
        /// back to MAIN when none are configured.
        /// </summary>
        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            var grid = grdInternetOrderItems.DataGridView;

            var stockSelect = e.PluginWrapper as StockSelectWrapper;
            if (stockSelect == null)
            {
                return;
            }

            stockSelect.StockFilter.IdDocumentGlobal = mInternetOrder.ID_INTERNET_ORDER_GLOBAL;
            stockSelect.StockFilter.StockFilterDocumentType = CommonEx.StockFilter.New.StockFilterDocumentType.InternetOrder;

            stockSelect.StockFilter.StoreTypeFilterDisabled = true;
            stockSelect.StockFilter.BestBeforeEnabled = true;
            // Consumed only once: it is cleared below so that a later ordinary search is not
            // filtered by an old row.
            if (DoubleClickOnItem != null)
            {
                var bestbefore = DoubleClickOnItem.BEST_BEFORE_REQUEST;
                if (bestbefore.HasValue)
                {
                    stockSelect.StockFilter.BestBeforeEnabled = false;
                    stockSelect.StockFilter.SettingsDisabled = true;
                    stockSelect.StockFilter.SetBestBefore(ralraRex.MetaData.Controls.FilterDateOperator.EqualTo,
                        bestbefore.Value, bestbefore.Value);
                }

                DoubleClickOnItem = null;
            }

            // При вызове подбора в интернет заказе использовать по умолчанию типы склада точек из системного параметра.
            var storeTypeFilter = new CommonEx.StockFilter.New.StoreTypeFilter();
            storeTypeFilter.IncludeSelectedStoreTypes = true;
            var sysOptionStoreTypes = mInternetOrderBl.GetStoreTypesFilterBySysOption();
            // An empty or null option list falls back to the single MAIN store type.
            if (sysOptionStoreTypes != null && sysOptionStoreTypes.Any())
            {
                storeTypeFilter.SelectedStoreTypes = sysOptionStoreTypes.ToArray();
            }
            else
            {
                storeTypeFilter.SelectedStoreTypes = new[] { CommonEx.StockFilter.New.StoreTypeFilter.GetStoreType("MAIN") };
            }
            stockSelect.StockFilter.StoreTypeFilter = storeTypeFilter;

        }

        /// <summary>
        /// Links a newly picked item to a request row, trying three matches in order; the first
        /// match wins. The first match is the same non-blank internal barcode. The second is the
        /// same goods with a request best-before date equal to the item's goods best-before date,
        /// which also copies that date. The third is the same goods with no requested date. With no
        /// match, or no request rows at all, the item is left unchanged.
        /// </summary>
        private void TryLinkCreatedInternetOrderItemToRequest(INTERNET_ORDER_ITEM aItem)
        {
            //Связывает прикрепляет найденный товар к строке в документе заявки (для определения какой интернет заказ выполняет заявку на товар)

            if (mInternetOrderValidateManager == null)
            {
                return;
            }

            var requestItems = mInternetOrderValidateManager.ValidateOption.Request;
            if (requestItems == null || requestItems.Count == 0)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(aItem.INTERNAL_BARCODE))
            {
                var item =
                    requestItems.Where(x => x.INTERNAL_BARCODE == aItem.INTERNAL_BARCODE)
                        .Where(x => !string.IsNullOrWhiteSpace(x.INTERNAL_BARCODE))
                        .FirstOrDefault();
                if (item != null)
                {
                    aItem.ID_INTERNET_ORDER_REQUEST_ITEM = item.ID_INTERNET_ORDER_REQUEST_ITEM;
                    return;
                }
            }

            if (aItem.BEST_BEFORE_GOODS.HasValue)
            {
                var item = requestItems.Where(x =>
                {
                    if (x.ID_GOODS == aItem.ID_GOODS)
                    {
                        if (x.BEST_BEFORE == aItem.BEST_BEFORE_GOODS)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                    ).FirstOrDefault();
                if (item != null)
                {
                    aItem.ID_INTERNET_ORDER_REQUEST_ITEM = item.ID_INTERNET_ORDER_REQUEST_ITEM;
                    aItem.BEST_BEFORE_REQUEST = item.BEST_BEFORE;
                    return;
                }
            }

            var requestItem = requestItems.Where(x => x.ID_GOODS == aItem.ID_GOODS && !x.BEST_BEFORE.HasValue).FirstOrDefault();
            if (requestItem != null)
            {
                aItem.ID_INTERNET_ORDER_REQUEST_ITEM = requestItem.ID_INTERNET_ORDER_REQUEST_ITEM;
            }

        }


        /// <summary>
        /// Carries the request link and all prescription fields from the lot-less row over to the
        /// lot row that replaces part of its quantity, so the prescription data stays on the order.
        /// </summary>
        private static void CopyAdditionalDataToChildItem(INTERNET_ORDER_ITEM baseItem, INTERNET_ORDER_ITEM childItem)
        {
            childItem.ID_INTERNET_ORDER_REQUEST_ITEM = baseItem.ID_INTERNET_ORDER_REQUEST_ITEM;

            childItem.RECIPE_SOURCE = baseItem.RECIPE_SOURCE;
            childItem.RECIPE_NUMBER = baseItem.RECIPE_NUMBER;
            childItem.RECIPE_TYPE = baseItem.RECIPE_TYPE;
            childItem.RECIPE_NAME = baseItem.RECIPE_NAME;
            childItem.RECIPE_MNN = baseItem.RECIPE_MNN;
            childItem.RECIPE_DOSAGE = baseItem.RECIPE_DOSAGE;
            childItem.RECIPE_PACKING = baseItem.RECIPE_PACKING;
            childItem.RECIPE_BENEFIT_PRICE = baseItem.RECIPE_BENEFIT_PRICE;
            childItem.RECIPE_BENEFIT_AMOUNT = baseItem.RECIPE_BENEFIT_AMOUNT;
            childItem.RECIPE_BENEFIT_ID = baseItem.RECIPE_BENEFIT_ID;
            childItem.RECIPE_DATE = baseItem.RECIPE_DATE;
        }

        /// <summary>
        /// Applies the removals queued by CellValueChanged. A failure during removal is ignored. In
        /// every case the queue is cleared, the edited row is reselected after the grid refresh,
        /// the order is recalculated and the grid repainted.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                ItemsToSafeRemove.ForEach(x => mInternetOrder.Items.Remove(x));
            }
            catch { }
            finally
            {
                ItemsToSafeRemove.Clear();
                if (LastEditedItem != null) grdInternetOrderItems_MakeSelected(ref LastEditedItem);
                mInternetOrderBl.RecalcItems(ref mInternetOrder);
                grdInternetOrderItems.DataGridView.Invalidate();
            }
        }
        /// <summary>
        /// Reacts only to QUANTITY changes on the current row. Marking-code rows are redistributed
        /// first, then the change is taken from a matching lot-less row. The match must have no
        /// income source, the same CODE and no lot, and must not be the edited row itself. A row
        /// whose requested best-before date equals this item's goods best-before date is preferred
        /// over one with no requested date.
        /// </summary>
        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var grid = grdInternetOrderItems.DataGridView;
            if (grid == null) return;
            if (grid.CurrentRow == null) return;
            if (InternetOrderItem == null) return;

            if (grid.Columns[e.ColumnIndex].Name == "QUANTITY")
            {
                mSaved = false;

                Control2Object();

                INTERNET_ORDER_ITEM locItem = InternetOrderItem;

                if (locItem.IS_KIZ)
                {
                    SetKizQuantity(locItem);
                }

                INTERNET_ORDER_ITEM childItem = null;

                var childItems = mInternetOrder.Items.Where(item => string.IsNullOrWhiteSpace(item.INCOME_SOURCE)).Where(item => item.CODE == locItem.CODE && item.ID_LOT_GLOBAL == Guid.Empty && !ReferenceEquals(item, locItem)).ToList();
                if (childItems.Count > 0)
                {
                    var dateChildItem = childItems.Where(x => x.BEST_BEFORE_REQUEST == locItem.BEST_BEFORE_GOODS).FirstOrDefault();
                    var otherChildItem = childItems.Where(x => !x.BEST_BEFORE_REQUEST.HasValue).FirstOrDefault();
                    childItem = dateChildItem ?? otherChildItem;

                    if (childItem != null)
                    {
                        // Example: base quantity 2 and new quantity 5 give a change of 3. With
                        // NUMERATOR 1 and DENOMINATOR 10 the ratio is 0.1, so the lot-less row
                        // drops by 0.3. A denominator of 0 uses ratio 1.
                        var oldQuantityLocItem = (QUANTITY_CellBeginEdit == null) ? 0 : QUANTITY_CellBeginEdit.Value;
                        var deltaQuantity = locItem.QUANTITY - oldQuantityLocItem;
                        var relationQuantity = (locItem.DENOMINATOR == 0) ? 1m : (decimal)locItem.NUMERATOR / (decimal)locItem.DENOMINATOR;
                        childItem.QUANTITY -= deltaQuantity*relationQuantity;
                        // A row at zero or below is only queued here; CellEndEdit removes it.
                        if (childItem.QUANTITY <= 0)
                        {
                            ItemsToSafeRemove.Add(childItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the grid data, then walks the binding source for the first item equal to the
        /// argument and makes it current and selected. This assumes that binding-source index and
        /// grid-row index coincide. If no item matches, the selection is left as the refresh put
        /// it.
        /// </summary>
        private void grdInternetOrderItems_MakeSelected(ref INTERNET_ORDER_ITEM aInternetOrderItem)
        {
            grdInternetOrderItems.RefreshData();

            for (int i = 0; i < grdInternetOrderItems.BindingSource.Count; i++) 
            { 
                var item = (INTERNET_ORDER_ITEM)grdInternetOrderItems.BindingSource[i];
                if (Object.Equals(item, aInternetOrderItem))
                {
                    grdInternetOrderItems.BindingSource.Position = i;
                    grdInternetOrderItems.DataGridView.Rows[i].Selected = true;
                    break; 
                }
            }
        }

        /// <summary>
        /// Handles a pick from the search panel; only the first selected lot, goods or service is
        /// used, in that order of precedence. The picked item is created through the BL and linked
        /// to a request row. For lots, quantity is taken from a matching lot-less row. For short
        /// barcodes a quantity is asked for. The item is then merged into an existing row or added,
        /// and the order recalculated.
        /// </summary>
        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            INTERNET_ORDER_ITEM itemParent = null;

            // Without a quantity dialog, each pick adds 1 with a conversion ratio of 1.
            decimal deltaQUANTITY = 1m;
            decimal relationQuantity = 1m;

            // A scanned marking code always counts as one unit.
            if (e.Kiz != null)
            {
                e.Kiz.QUANTITY = 1;
            }
            // Header values are copied into the order before the BL builds an item from it.
            Control2Object();

            INTERNET_ORDER_ITEM itemChild = null;
            decimal quantMaximum = 0;
            if (e.Lots.Count > 0)
            {
                itemChild = mInternetOrderBl.GetItemByLot(mInternetOrder, e.Lots[0].Guid);
                // For a lot the ceiling is its remainder plus reserve. For goods and services -1
                // marks that the quantity dialog may exceed any maximum.
                quantMaximum = itemChild.QUANTITY_REM + itemChild.RESERVE;
            }
            else if (e.Goods.Count > 0)
            {
                itemChild = mInternetOrderBl.CreateItemByGoods(mInternetOrder, e.Goods[0].Id);
                quantMaximum = -1;
            }
            else if (e.Services.Count > 0)
            {
                itemChild = mInternetOrderBl.CreateItemByService(mInternetOrder, e.Services[0].Guid);
                quantMaximum = -1;
            }
            else
            {
                return;
            }
            // Runs before the lot-less row search, so a request link found here can be overwritten
            // by the lot-less row's link in CopyAdditionalDataToChildItem.
            TryLinkCreatedInternetOrderItemToRequest(itemChild);

            var numerator = itemChild.NUMERATOR;
            var denominator = itemChild.DENOMINATOR;
            // The ratio converts the picked item's quantity into the lot-less row's units, and
            // stays 1 when the denominator is 0.
            if (denominator != 0)
            {
                relationQuantity = (decimal)numerator / (decimal)denominator;
            }

            // Поиск родительского документа
            if (e.Lots.Count > 0)
            {
                var childItems = mInternetOrder.Items.Where(item => string.IsNullOrWhiteSpace(item.INCOME_SOURCE)).Where(item => item.CODE == itemChild.CODE && item.ID_LOT_GLOBAL == Guid.Empty).ToList();
                if (childItems.Count > 0)
                {
                    var dateChildItem = childItems.Where(x => x.BEST_BEFORE_REQUEST == itemChild.BEST_BEFORE_GOODS).FirstOrDefault();
                    var otherChildItem = childItems.Where(x => !x.BEST_BEFORE_REQUEST.HasValue).FirstOrDefault();
                    itemParent = dateChildItem ?? otherChildItem;

                    if (itemParent != null)
                    {
                        CopyAdditionalDataToChildItem(itemParent, itemChild);
                    }
                }
                else
                {
                    itemParent = null;
                }
            }

            // A short barcode asks for the quantity. The maximum is the lot's remainder plus
            // reserve minus what all rows of this lot already hold, floored at 0: remainder 10,
            // reserve 2 and 9 already on rows give 3. Cancelling the dialog changes nothing.
            if (e.BarcodeSource == GoodsFoundSource.ShortBarcode)
            {
                // спросить количество
                decimal itemQUANTITY = (itemParent == null) ? 0 : itemParent.QUANTITY;
                var otherItems = mInternetOrder.Items.Where(x => x.ID_LOT_GLOBAL == itemChild.ID_LOT_GLOBAL).Sum(x => x.QUANTITY);

                FrmInternetOrderAddQuantity dialogQuantity = new FrmInternetOrderAddQuantity()
                {
                    Quantity = deltaQUANTITY,
                    QuantityMax = Math.Max((itemChild.QUANTITY_REM + itemChild.RESERVE - otherItems), 0),
                    EnabledOverQuantMaximum = (quantMaximum < 0),
                    QuantityNeedElse = itemQUANTITY,
                };

                if (dialogQuantity.ShowDialog() != DialogResult.OK) return;
                deltaQUANTITY = dialogQuantity.Quantity;
            }

            

            // flagCorrectLot records whether quantity was really added to a lot row; only then is
            // the lot-less row reduced.
            if (e.Lots.Count > 0)
            {
                mSaved = false;

                var flagCorrectLot = false;

                // An existing row of the same non-empty lot and no income source absorbs the new
                // quantity instead of a duplicate row being added.
                var sourceItem = mInternetOrder.Items.Where(item => string.IsNullOrWhiteSpace(item.INCOME_SOURCE)).FirstOrDefault(item => item.ID_LOT_GLOBAL == itemChild.ID_LOT_GLOBAL && item.ID_LOT_GLOBAL != Guid.Empty);
                if (sourceItem == null)
                {
                    itemChild.ID_INTERNET_ORDER_GLOBAL = mInternetOrder.ID_INTERNET_ORDER_GLOBAL;
                    itemChild.QUANTITY += deltaQUANTITY;

                    mInternetOrder.Items.Add(itemChild);

                    // киз
                    if (e.BarcodeSource == GoodsFoundSource.BigBarcode && e.Kiz != null)
                    {
                        mkizController.IncreaseInQuantity(e.Kiz);

                        if (!mkizController.KizNotReady && !mkizController.KizNotUnique)
                            flagCorrectLot = true;
                        else
                            mInternetOrder.Items.Remove(itemChild);
                    }
                    else
                        flagCorrectLot = true;
                }
                else
                {
                    // Without a marking code the row's total may not exceed remainder plus
                    // reserve. Remainder 5, reserve 1, quantity 6 and 1 more give 6 < 7, so an
                    // error is shown and nothing changes.
                    if (e.BarcodeSource != GoodsFoundSource.BigBarcode || e.Kiz == null)
                    {
                        if (sourceItem.QUANTITY_REM + sourceItem.RESERVE < sourceItem.QUANTITY + deltaQUANTITY)
                        {
                            var exceedsText = string.Format("Количество выбранной партии превышает доступное количество.\n\n" +
                                                            "Выбранной партии доступно: {0}\n" +
                                                            "Выбранной партии в заказе: {1}\n" +
                                                            "Попытка добавить еще: {2}",
                                sourceItem.QUANTITY_REM + sourceItem.RESERVE,
                                sourceItem.QUANTITY,
                                deltaQUANTITY
                                );

                            MessageBox.Show(exceedsText, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // With a marking code the limit is checked against the sum of the row's
                    // marking quantities instead of the row's QUANTITY.
                    if (e.BarcodeSource == GoodsFoundSource.BigBarcode && e.Kiz != null)
                    {
                        var quantKiz = sourceItem.Kiz.Sum(x => x.QUANTITY);

                        if (sourceItem.QUANTITY_REM + sourceItem.RESERVE < quantKiz + deltaQUANTITY)
                        {
                            var exceedsText = string.Format("Количество выбранной партии превышает доступное количество.\n\n" +
                                                            "Выбранной партии доступно: {0}\n" +
                                                            "Выбранной партии в заказе: {1}\n" +
                                                            "Выбранной партии в заказе (киз): {2}\n" +
                                                            "Попытка добавить еще: {3}",
                                sourceItem.QUANTITY_REM + sourceItem.RESERVE,
                                sourceItem.QUANTITY,
                                quantKiz, 
                                deltaQUANTITY
                                );

                            MessageBox.Show(exceedsText, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    if (e.BarcodeSource == GoodsFoundSource.BigBarcode && e.Kiz != null)
                    {
                        var oldQuantityLocItem = sourceItem.QUANTITY;
                        mkizController.IncreaseInQuantity(e.Kiz);
                        // Counts as added only if the controller actually changed the row's
                        // quantity.
                        if (!mkizController.KizNotReady && !mkizController.KizNotUnique)
                            flagCorrectLot = (oldQuantityLocItem != sourceItem.QUANTITY);

                        SetKizQuantity(sourceItem);
                    }
                    else
                    {
                        sourceItem.QUANTITY += deltaQUANTITY;
                        flagCorrectLot = true;
                    }
                }

                // The lot-less row shrinks by the added quantity times the ratio, so adding 2 with
                // ratio 0.5 takes 1 off it. It is removed at zero or below.
                if (itemParent != null)
                {
                    if (flagCorrectLot)
                    {
                        itemParent.QUANTITY -= deltaQUANTITY * relationQuantity;
                        if (itemParent.QUANTITY <= 0)
                        {
                            mInternetOrder.Items.Remove(itemParent);
                        }
                    }
                }
                mInternetOrderBl.RecalcItems(ref mInternetOrder);
                // Selects the row equal to the picked item. When the quantity was merged into an
                // existing row, the picked object itself was not added.
                grdInternetOrderItems_MakeSelected(ref itemChild);
            }
            else if (e.Goods.Count > 0)
            {
                mSaved = false;
                var merged = false;
                // Goods merge into the first lot-less row of the same goods, so repeated picks
                // raise one row's quantity.
                foreach (var item in mInternetOrder.Items)
                {
                    if (item.ID_GOODS == itemChild.ID_GOODS && item.ID_LOT_GLOBAL == Guid.Empty)
                    {
                        item.QUANTITY += deltaQUANTITY;
                        merged = true;
                        break;
                    }
                }
                if (!merged)
                {
                    itemChild.QUANTITY = deltaQUANTITY;
                    mInternetOrder.Items.Add(itemChild);
                }
                mInternetOrderBl.RecalcItems(ref mInternetOrder);
                grdInternetOrderItems_MakeSelected(ref itemChild);
            }
            else if (e.Services.Count > 0)
            {
                mSaved = false;
                var merged = false;
                // Services merge only with a row of the same non-empty lot id; otherwise a new row
                // gets the picked quantity.
                foreach (var item in mInternetOrder.Items)
                {
                    if (item.ID_LOT_GLOBAL == itemChild.ID_LOT_GLOBAL && item.ID_LOT_GLOBAL != Guid.Empty)
                    {
                        item.QUANTITY += deltaQUANTITY;
                        merged = true;
                        break;
                    }
                }
                if (!merged)
                {
                    itemChild.QUANTITY = deltaQUANTITY;
                    mInternetOrder.Items.Add(itemChild);
                }
                mInternetOrderBl.RecalcItems(ref mInternetOrder);
                grdInternetOrderItems_MakeSelected(ref itemChild);
            }
        }

        #region dataGridView1_EditingControlShowing
        /// <summary>
        /// Prepares the numeric editor each time a cell editor is shown. It attaches the key and
        /// text handlers, clears the background, trims the text and selects it from the start.
        /// Input is capped at six characters. Calling TextChanged at the end paints the initial
        /// valid or invalid colour.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridViewNumericEditingControl grdNumericEditingControl = (DataGridViewNumericEditingControl)e.Control;

            grdNumericEditingControl.KeyDown += new KeyEventHandler(textBox1_KeyDown);
            grdNumericEditingControl.KeyPress += new KeyPressEventHandler(textBox1_KeyPress);
            grdNumericEditingControl.TextChanged += new EventHandler(textBox1_TextChanged);
            grdNumericEditingControl.BackColor = System.Drawing.Color.White;
            grdNumericEditingControl.Text = grdNumericEditingControl.Text.Trim();
            grdNumericEditingControl.Select(0, 0xc8);
            grdNumericEditingControl.MaxLength = 6;
            textBox1_TextChanged(grdNumericEditingControl, null);
        }

        /// <summary>
        /// Enter finishes the edit only when the typed value is valid; otherwise the editor stays
        /// open with its text reselected. Escape discards the edit. Other keys go to the form's
        /// normal key handling.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            var grid = grdInternetOrderItems.DataGridView;
            if (grid == null) return;
            if (grid.CurrentRow == null) return;

            if (e.KeyData == Keys.Return)
            {
                // Если количество корректно то закончить редактирование 
                DataGridViewNumericEditingControl d1TextBox = (DataGridViewNumericEditingControl)sender;
                decimal d1QntTemp = 0;
                decimal gridQntTemp = (decimal)grid.CurrentRow.Cells["QUANTITY_REM"].Value;
                decimal gridQntLotTemp = (decimal)grid.CurrentRow.Cells["RESERVE"].Value;
                decimal gridQntTotalTemp = gridQntTemp + gridQntLotTemp;

                string gridLotTemp = (string)grid.CurrentRow.Cells["LOT_NAME"].Value;

                try
                {
                    if (!string.IsNullOrEmpty(d1TextBox.Text))
                        d1QntTemp = Convert.ToDecimal(d1TextBox.Text);
                }
                catch 
                {
                    d1QntTemp = 0;
                }

                // Valid means between 1 and remainder plus reserve inclusive, or a row without a
                // lot name, where any value passes. Remainder 3 and reserve 1 accept 1 to 4. Text
                // that fails to parse counts as 0.
                if ((d1QntTemp >= 1 && d1QntTemp <= gridQntTotalTemp) || string.IsNullOrEmpty(gridLotTemp))
                {
                    grid.EndEdit();
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                }
                else
                {
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                    d1TextBox.Select(0, 0xc8);
                }
            }
            else if (e.KeyData == Keys.Escape)
            {
                // Закончить редактирование без сохранения
                grid.CancelEdit();
                grid.EndEdit();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Only digits and backspace (code 8) reach the editor, so decimal separators and signs
        /// cannot be typed.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Colours the editor by the same rule that Enter applies: light green when the value would
        /// be accepted, light red otherwise. The colour is changed and the control updated only
        /// when it differs, so typing does not cause repaint after repaint.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            var grid = grdInternetOrderItems.DataGridView;
            if (grid == null) return;
            if (grid.CurrentRow == null) return;

            DataGridViewNumericEditingControl d1TextBox = (DataGridViewNumericEditingControl)sender;

            decimal d1QntTemp = 0;
            decimal gridQntTemp = (decimal)grid.CurrentRow.Cells["QUANTITY_REM"].Value;
            decimal gridQntLotTemp = (decimal)grid.CurrentRow.Cells["RESERVE"].Value;
            decimal gridQntTotalTemp = gridQntTemp + gridQntLotTemp;                        
            string gridLotTemp = (string)grid.CurrentRow.Cells["LOT_NAME"].Value;

            try
            {
                if (!string.IsNullOrEmpty(d1TextBox.Text))
                    d1QntTemp = Convert.ToDecimal(d1TextBox.Text);
            }
            catch 
            {
                d1QntTemp = 0;
            }

            if ((d1QntTemp >= 1 && d1QntTemp <= gridQntTotalTemp) || string.IsNullOrEmpty(gridLotTemp))
            {
                if (d1TextBox.BackColor != System.Drawing.Color.FromArgb(210, 255, 210))
                {
                    d1TextBox.BackColor = System.Drawing.Color.FromArgb(210, 255, 210);
                    d1TextBox.Update(); 
                }
            }
            else
            {
                if (d1TextBox.BackColor != System.Drawing.Color.FromArgb(255, 210, 210))
                {
                    d1TextBox.BackColor = System.Drawing.Color.FromArgb(255, 210, 210);
                    d1TextBox.Update(); 
                }
            }
        }
        #endregion

        /// <summary>
        /// The search panel's barcode control serves as the KIZ input view.
        /// </summary>
        Control IKizView<INTERNET_ORDER_ITEM>.BarcodeView
        {
            get { return searchPanel.BarcodeControl; }
        }

        /// <summary>
        /// Returns the live Items list of the current order, which changes when the order is
        /// reloaded.
        /// </summary>
        IList<INTERNET_ORDER_ITEM> IKizView<INTERNET_ORDER_ITEM>.Items
        {
            get { return mInternetOrder.Items; }
        }

        TableEditorControl IKizView<INTERNET_ORDER_ITEM>.ItemsView
        {
            get { return this.grdInternetOrderItems; }
        }

        /// <summary>
        /// While the search panel is scanning, keys are not processed here and pass on to their
        /// normal handling. Otherwise F6 opens marking-code entry and consumes the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (searchPanel.IsScanned)
            {
                return false;
            }

            if ((keyData & Keys.F6) == Keys.F6)
            {
                searchPanel.ShowKiz();
                return true;
            }
             
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Asks the BL-based builder for a message about prior locks from internet requests. A
        /// modal message form is shown only when the text is not blank, and it is disposed
        /// afterwards.
        /// </summary>
        private void ShowLockError()
        {
            var crMessageOfLockError = new CreateMessageTextOfLockError(mInternetOrderBl);
            string msg = crMessageOfLockError.CreateMessage(mInternetOrder);
            if (!string.IsNullOrWhiteSpace(msg))
            {
                using (var f = new MessageForm(msg, "Предварительная блокировка по интернет заявке"))
                {
                    f.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs only when the item has fewer marking codes than its quantity. It walks the codes
        /// whose NUMERATOR is below DENOMINATOR and gives each either a full DENOMINATOR or the
        /// rest of the quantity, stopping once the running count reaches the item quantity.
        /// Example: 2 codes, quantity 12, denominator 10: 12 ≥ 2+9, so the first code gets 10 and
        /// the running count becomes 11.
        /// </summary>
        private void SetKizQuantity(INTERNET_ORDER_ITEM item)
        {
            var smarkQuantity = (decimal)item.Kiz.Count;

            if (smarkQuantity < item.QUANTITY)
            {
                foreach (var row in item.Kiz)
                {
                    if (row.NUMERATOR < row.DENOMINATOR)
                    {
                        row.QUANTITY = (item.QUANTITY >= (smarkQuantity + (row.DENOMINATOR - 1))) ? row.DENOMINATOR : item.QUANTITY - smarkQuantity;
                        smarkQuantity += row.QUANTITY - 1;
                        if (smarkQuantity >= item.QUANTITY)
                            break;
                    }
                }
            }
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Besides placing controls, it wires the button clicks, both delivery
        /// radios to one handler, the plugin combo, the Enter events of both tab pages, and the
        /// form's Load and FormClosed. btnCancel returns Cancel and is the form's CancelButton. The
        /// combo's item order sets the index mapping in SetSearchPlugin.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.dtpDate = new ralraRex.MetaData.Controls.DateControl();
            this.label15 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtNumber = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpMain = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grdInternetOrderItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.searchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.comboBoxSelectPlugin = new System.Windows.Forms.ComboBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.ucContractorTo = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.ucCourierServiceSelect = new ralraRex.InternetOrder.CourierService.Client.UCCourierServiceSelect();
            this.ucInternetOrderSourceSelect = new ralraRex.InternetOrder.InternetOrderSource.Client.UCInternetOrderSourceSelect();
            this.label2 = new System.Windows.Forms.Label();
            this.lbSource = new System.Windows.Forms.Label();
            this.dtDeliveryDateC = new ralraRex.MetaData.Controls.DateControl();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.txtTelephone = new System.Windows.Forms.TextBox();
            this.txtEMAIL = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.ucInternetOrderMetroSelect = new ralraRex.InternetOrder.InternetOrderMetro.Client.UCInternetOrderMetroSelect();
            this.ucInternetOrderDeliveryTimeSelect = new ralraRex.InternetOrder.InternetOrderDeliveryTime.Client.UCInternetOrderDeliveryTimeSelect();
            this.lbComment = new System.Windows.Forms.Label();
            this.lbMetro = new System.Windows.Forms.Label();
            this.lbAddress = new System.Windows.Forms.Label();
            this.lbTime = new System.Windows.Forms.Label();
            this.lbDeliveryDate = new System.Windows.Forms.Label();
            this.lbTelephone = new System.Windows.Forms.Label();
            this.lbEMAIL = new System.Windows.Forms.Label();
            this.lbUserName = new System.Windows.Forms.Label();
            this.rbDelivery0 = new System.Windows.Forms.RadioButton();
            this.rbDelivery1 = new System.Windows.Forms.RadioButton();
            this.tpDiscount = new System.Windows.Forms.TabPage();
            this.panel8 = new System.Windows.Forms.Panel();
            this.grdDP = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btnAddDP = new System.Windows.Forms.Button();
            this.btnRemoveDP = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tpDiscount.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(833, 532);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(671, 532);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "ОК";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(752, 532);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Сохранить";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // dtpDate
            // 
            this.dtpDate.Checked = false;
            this.dtpDate.DefaultDay = 1;
            this.dtpDate.DefaultMonth = 1;
            this.dtpDate.DefaultYear = 2000;
            this.dtpDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDate.Location = new System.Drawing.Point(203, 3);
            this.dtpDate.Mask = "00/00/0000";
            this.dtpDate.MaxDate = new System.DateTime(((long)(0)));
            this.dtpDate.MinDate = new System.DateTime(((long)(0)));
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Size = new System.Drawing.Size(112, 20);
            this.dtpDate.TabIndex = 1;
            this.dtpDate.Value = new System.DateTime(((long)(0)));
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(161, 6);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(36, 13);
            this.label15.TabIndex = 13;
            this.label15.Text = "Дата:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Номер:";
            // 
            // txtNumber
            // 
            this.txtNumber.Location = new System.Drawing.Point(55, 3);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Size = new System.Drawing.Size(100, 20);
            this.txtNumber.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.dtpDate);
            this.panel1.Controls.Add(this.txtNumber);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(902, 29);
            this.panel1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpMain);
            this.tabControl1.Controls.Add(this.tpDiscount);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(916, 524);
            this.tabControl1.TabIndex = 2;
            // 
            // tpMain
            // 
            this.tpMain.Controls.Add(this.panel6);
            this.tpMain.Controls.Add(this.panel5);
            this.tpMain.Controls.Add(this.panel1);
            this.tpMain.Location = new System.Drawing.Point(4, 22);
            this.tpMain.Name = "tpMain";
            this.tpMain.Padding = new System.Windows.Forms.Padding(3);
            this.tpMain.Size = new System.Drawing.Size(908, 498);
            this.tpMain.TabIndex = 0;
            this.tpMain.Text = "Документ";
            this.tpMain.UseVisualStyleBackColor = true;
            this.tpMain.Enter += new System.EventHandler(this.tpMain_Enter);
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Gainsboro;
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Controls.Add(this.panel2);
            this.panel6.Controls.Add(this.panel3);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(3, 209);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(902, 286);
            this.panel6.TabIndex = 8;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grdInternetOrderItems);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 27);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(900, 257);
            this.panel2.TabIndex = 7;
            // 
            // grdInternetOrderItems
            // 
            this.grdInternetOrderItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdInternetOrderItems.DataSource = null;
            this.grdInternetOrderItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdInternetOrderItems.DoNotUseCustomRowHeader = false;
            this.grdInternetOrderItems.Location = new System.Drawing.Point(0, 0);
            this.grdInternetOrderItems.Margin = new System.Windows.Forms.Padding(4);
            this.grdInternetOrderItems.Mnemocode = "INTERNET_ORDER_ITEM";
            this.grdInternetOrderItems.Name = "grdInternetOrderItems";
            this.grdInternetOrderItems.ObjectList = null;
            this.grdInternetOrderItems.SearchingEnabled = true;
            this.grdInternetOrderItems.Size = new System.Drawing.Size(900, 257);
            this.grdInternetOrderItems.SupportsSorting = true;
            this.grdInternetOrderItems.TabIndex = 8;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel9);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(900, 27);
            this.panel3.TabIndex = 5;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.searchPanel);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(100, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(800, 27);
            this.panel9.TabIndex = 7;
            // 
            // searchPanel
            // 
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchPanel.DocumentId = null;
            this.searchPanel.ExcludeGoodsNotForSale = true;
            this.searchPanel.IdTable = null;
            this.searchPanel.IsScanned = false;
            this.searchPanel.KizEnabled = true;
            this.searchPanel.KizPresenter = null;
            this.searchPanel.KizSpecialValidation = false;
            this.searchPanel.Location = new System.Drawing.Point(0, 0);
            this.searchPanel.Margin = new System.Windows.Forms.Padding(4);
            this.searchPanel.MaximumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.MinimumSize = new System.Drawing.Size(400, 26);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.NoCheckLotRemains = false;
            this.searchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.LOT;
            this.searchPanel.ShowNotFound = false;
            this.searchPanel.Size = new System.Drawing.Size(800, 26);
            this.searchPanel.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.comboBoxSelectPlugin);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(100, 27);
            this.panel4.TabIndex = 6;
            // 
            // comboBoxSelectPlugin
            // 
            this.comboBoxSelectPlugin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectPlugin.FormattingEnabled = true;
            this.comboBoxSelectPlugin.Items.AddRange(new object[] {
            "Остатки",
            "Услуги",
            "Товар"});
            this.comboBoxSelectPlugin.Location = new System.Drawing.Point(2, 3);
            this.comboBoxSelectPlugin.Name = "comboBoxSelectPlugin";
            this.comboBoxSelectPlugin.Size = new System.Drawing.Size(94, 21);
            this.comboBoxSelectPlugin.TabIndex = 5;
            this.comboBoxSelectPlugin.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectPlagin_SelectedIndexChanged);
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.label3);
            this.panel5.Controls.Add(this.ucContractorTo);
            this.panel5.Controls.Add(this.ucCourierServiceSelect);
            this.panel5.Controls.Add(this.ucInternetOrderSourceSelect);
            this.panel5.Controls.Add(this.label2);
            this.panel5.Controls.Add(this.lbSource);
            this.panel5.Controls.Add(this.dtDeliveryDateC);
            this.panel5.Controls.Add(this.txtAddress);
            this.panel5.Controls.Add(this.txtComment);
            this.panel5.Controls.Add(this.txtTelephone);
            this.panel5.Controls.Add(this.txtEMAIL);
            this.panel5.Controls.Add(this.txtUserName);
            this.panel5.Controls.Add(this.ucInternetOrderMetroSelect);
            this.panel5.Controls.Add(this.ucInternetOrderDeliveryTimeSelect);
            this.panel5.Controls.Add(this.lbComment);
            this.panel5.Controls.Add(this.lbMetro);
            this.panel5.Controls.Add(this.lbAddress);
            this.panel5.Controls.Add(this.lbTime);
            this.panel5.Controls.Add(this.lbDeliveryDate);
            this.panel5.Controls.Add(this.lbTelephone);
            this.panel5.Controls.Add(this.lbEMAIL);
            this.panel5.Controls.Add(this.lbUserName);
            this.panel5.Controls.Add(this.rbDelivery0);
            this.panel5.Controls.Add(this.rbDelivery1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(3, 32);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(902, 177);
            this.panel5.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 142);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 31);
            this.label3.TabIndex = 40;
            this.label3.Text = "Аптека получатель";
            // 
            // ucContractorTo
            // 
            this.ucContractorTo.BackColor = System.Drawing.SystemColors.Control;
            this.ucContractorTo.ContractDate = new System.DateTime(((long)(0)));
            this.ucContractorTo.ContractorName = "";
            this.ucContractorTo.ContractType = null;
            this.ucContractorTo.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Both;
            this.ucContractorTo.Enabled = false;
            this.ucContractorTo.FocusAfterSelectEntity = true;
            this.ucContractorTo.IdContractor = ((long)(0));
            this.ucContractorTo.IdContractorGroup = ((long)(0));
            this.ucContractorTo.Location = new System.Drawing.Point(85, 149);
            this.ucContractorTo.Name = "ucContractorTo";
            this.ucContractorTo.Size = new System.Drawing.Size(364, 20);
            this.ucContractorTo.TabIndex = 39;
            this.ucContractorTo.UseEnterToOpenPlugin = true;
            this.ucContractorTo.UseSpaceToOpenPlugin = true;
            // 
            // ucCourierServiceSelect
            // 
            this.ucCourierServiceSelect.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucCourierServiceSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.ucCourierServiceSelect.FocusAfterSelectEntity = true;
            this.ucCourierServiceSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucCourierServiceSelect.Location = new System.Drawing.Point(580, 149);
            this.ucCourierServiceSelect.Name = "ucCourierServiceSelect";
            this.ucCourierServiceSelect.PluginMnemocode = "COURIER_SERVICE";
            this.ucCourierServiceSelect.ReadOnly = true;
            this.ucCourierServiceSelect.SelectNextControlAfterSelectEntity = false;
            this.ucCourierServiceSelect.Size = new System.Drawing.Size(308, 20);
            this.ucCourierServiceSelect.TabIndex = 36;
            this.ucCourierServiceSelect.UseEnterToOpenPlugin = true;
            this.ucCourierServiceSelect.UseSpaceToOpenPlugin = true;
            // 
            // ucInternetOrderSourceSelect
            // 
            this.ucInternetOrderSourceSelect.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucInternetOrderSourceSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.ucInternetOrderSourceSelect.FocusAfterSelectEntity = true;
            this.ucInternetOrderSourceSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucInternetOrderSourceSelect.Location = new System.Drawing.Point(580, 122);
            this.ucInternetOrderSourceSelect.Name = "ucInternetOrderSourceSelect";
            this.ucInternetOrderSourceSelect.PluginMnemocode = "INTERNET_ORDER_SOURCE";
            this.ucInternetOrderSourceSelect.ReadOnly = true;
            this.ucInternetOrderSourceSelect.SelectNextControlAfterSelectEntity = false;
            this.ucInternetOrderSourceSelect.Size = new System.Drawing.Size(308, 20);
            this.ucInternetOrderSourceSelect.TabIndex = 35;
            this.ucInternetOrderSourceSelect.UseEnterToOpenPlugin = true;
            this.ucInternetOrderSourceSelect.UseSpaceToOpenPlugin = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(467, 152);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 13);
            this.label2.TabIndex = 32;
            this.label2.Text = "Курьерская служба";
            // 
            // lbSource
            // 
            this.lbSource.AutoSize = true;
            this.lbSource.Location = new System.Drawing.Point(467, 125);
            this.lbSource.Name = "lbSource";
            this.lbSource.Size = new System.Drawing.Size(94, 13);
            this.lbSource.TabIndex = 30;
            this.lbSource.Text = "Источник заказа";
            // 
            // dtDeliveryDateC
            // 
            this.dtDeliveryDateC.Checked = false;
            this.dtDeliveryDateC.DefaultDay = 1;
            this.dtDeliveryDateC.DefaultMonth = 1;
            this.dtDeliveryDateC.DefaultYear = 2000;
            this.dtDeliveryDateC.ErrorColor = System.Drawing.Color.Red;
            this.dtDeliveryDateC.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtDeliveryDateC.Location = new System.Drawing.Point(765, 16);
            this.dtDeliveryDateC.Mask = "00/00/0000";
            this.dtDeliveryDateC.MaxDate = new System.DateTime(((long)(0)));
            this.dtDeliveryDateC.MinDate = new System.DateTime(((long)(0)));
            this.dtDeliveryDateC.Name = "dtDeliveryDateC";
            this.dtDeliveryDateC.NormalColor = System.Drawing.SystemColors.Window;
            this.dtDeliveryDateC.Size = new System.Drawing.Size(123, 20);
            this.dtDeliveryDateC.TabIndex = 29;
            this.dtDeliveryDateC.Value = new System.DateTime(((long)(0)));
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(519, 68);
            this.txtAddress.MaxLength = 255;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(369, 20);
            this.txtAddress.TabIndex = 28;
            // 
            // txtComment
            // 
            this.txtComment.AcceptsReturn = true;
            this.txtComment.Location = new System.Drawing.Point(85, 95);
            this.txtComment.MaxLength = 255;
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(364, 47);
            this.txtComment.TabIndex = 27;
            // 
            // txtTelephone
            // 
            this.txtTelephone.Location = new System.Drawing.Point(85, 68);
            this.txtTelephone.MaxLength = 255;
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new System.Drawing.Size(364, 20);
            this.txtTelephone.TabIndex = 26;
            // 
            // txtEMAIL
            // 
            this.txtEMAIL.Location = new System.Drawing.Point(85, 41);
            this.txtEMAIL.MaxLength = 255;
            this.txtEMAIL.Name = "txtEMAIL";
            this.txtEMAIL.Size = new System.Drawing.Size(364, 20);
            this.txtEMAIL.TabIndex = 25;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(85, 15);
            this.txtUserName.MaxLength = 255;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(364, 20);
            this.txtUserName.TabIndex = 24;
            // 
            // ucInternetOrderMetroSelect
            // 
            this.ucInternetOrderMetroSelect.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucInternetOrderMetroSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.ucInternetOrderMetroSelect.FocusAfterSelectEntity = true;
            this.ucInternetOrderMetroSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucInternetOrderMetroSelect.Location = new System.Drawing.Point(519, 94);
            this.ucInternetOrderMetroSelect.Name = "ucInternetOrderMetroSelect";
            this.ucInternetOrderMetroSelect.PluginMnemocode = "INTERNET_ORDER_METRO";
            this.ucInternetOrderMetroSelect.SelectNextControlAfterSelectEntity = false;
            this.ucInternetOrderMetroSelect.Size = new System.Drawing.Size(369, 20);
            this.ucInternetOrderMetroSelect.TabIndex = 22;
            this.ucInternetOrderMetroSelect.UseEnterToOpenPlugin = true;
            this.ucInternetOrderMetroSelect.UseSpaceToOpenPlugin = true;
            // 
            // ucInternetOrderDeliveryTimeSelect
            // 
            this.ucInternetOrderDeliveryTimeSelect.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucInternetOrderDeliveryTimeSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.ucInternetOrderDeliveryTimeSelect.FocusAfterSelectEntity = true;
            this.ucInternetOrderDeliveryTimeSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucInternetOrderDeliveryTimeSelect.Location = new System.Drawing.Point(519, 42);
            this.ucInternetOrderDeliveryTimeSelect.Name = "ucInternetOrderDeliveryTimeSelect";
            this.ucInternetOrderDeliveryTimeSelect.PluginMnemocode = "INTERNET_ORDER_DELIVERY_TIME";
            this.ucInternetOrderDeliveryTimeSelect.SelectNextControlAfterSelectEntity = false;
            this.ucInternetOrderDeliveryTimeSelect.Size = new System.Drawing.Size(369, 20);
            this.ucInternetOrderDeliveryTimeSelect.TabIndex = 21;
            this.ucInternetOrderDeliveryTimeSelect.UseEnterToOpenPlugin = true;
            this.ucInternetOrderDeliveryTimeSelect.UseSpaceToOpenPlugin = true;
            // 
            // lbComment
            // 
            this.lbComment.AutoSize = true;
            this.lbComment.Location = new System.Drawing.Point(12, 98);
            this.lbComment.Name = "lbComment";
            this.lbComment.Size = new System.Drawing.Size(77, 13);
            this.lbComment.TabIndex = 19;
            this.lbComment.Text = "Комментарий";
            // 
            // lbMetro
            // 
            this.lbMetro.AutoSize = true;
            this.lbMetro.Location = new System.Drawing.Point(467, 97);
            this.lbMetro.Name = "lbMetro";
            this.lbMetro.Size = new System.Drawing.Size(39, 13);
            this.lbMetro.TabIndex = 18;
            this.lbMetro.Text = "Метро";
            // 
            // lbAddress
            // 
            this.lbAddress.AutoSize = true;
            this.lbAddress.Location = new System.Drawing.Point(467, 71);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Size = new System.Drawing.Size(38, 13);
            this.lbAddress.TabIndex = 17;
            this.lbAddress.Text = "Адрес";
            // 
            // lbTime
            // 
            this.lbTime.AutoSize = true;
            this.lbTime.Location = new System.Drawing.Point(467, 45);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(40, 13);
            this.lbTime.TabIndex = 16;
            this.lbTime.Text = "Время";
            // 
            // lbDeliveryDate
            // 
            this.lbDeliveryDate.AutoSize = true;
            this.lbDeliveryDate.Location = new System.Drawing.Point(731, 18);
            this.lbDeliveryDate.Name = "lbDeliveryDate";
            this.lbDeliveryDate.Size = new System.Drawing.Size(33, 13);
            this.lbDeliveryDate.TabIndex = 15;
            this.lbDeliveryDate.Text = "Дата";
            // 
            // lbTelephone
            // 
            this.lbTelephone.AutoSize = true;
            this.lbTelephone.Location = new System.Drawing.Point(12, 71);
            this.lbTelephone.Name = "lbTelephone";
            this.lbTelephone.Size = new System.Drawing.Size(52, 13);
            this.lbTelephone.TabIndex = 14;
            this.lbTelephone.Text = "Телефон";
            // 
            // lbEMAIL
            // 
            this.lbEMAIL.AutoSize = true;
            this.lbEMAIL.Location = new System.Drawing.Point(12, 45);
            this.lbEMAIL.Name = "lbEMAIL";
            this.lbEMAIL.Size = new System.Drawing.Size(32, 13);
            this.lbEMAIL.TabIndex = 13;
            this.lbEMAIL.Text = "Email";
            // 
            // lbUserName
            // 
            this.lbUserName.AutoSize = true;
            this.lbUserName.Location = new System.Drawing.Point(12, 19);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new System.Drawing.Size(29, 13);
            this.lbUserName.TabIndex = 12;
            this.lbUserName.Text = "Имя";
            // 
            // rbDelivery0
            // 
            this.rbDelivery0.AutoSize = true;
            this.rbDelivery0.Location = new System.Drawing.Point(519, 15);
            this.rbDelivery0.Name = "rbDelivery0";
            this.rbDelivery0.Size = new System.Drawing.Size(84, 17);
            this.rbDelivery0.TabIndex = 6;
            this.rbDelivery0.TabStop = true;
            this.rbDelivery0.Text = "Самовывоз";
            this.rbDelivery0.UseVisualStyleBackColor = true;
            this.rbDelivery0.CheckedChanged += new System.EventHandler(this.rbDelivery1_CheckedChanged);
            // 
            // rbDelivery1
            // 
            this.rbDelivery1.AutoSize = true;
            this.rbDelivery1.Checked = true;
            this.rbDelivery1.Location = new System.Drawing.Point(603, 15);
            this.rbDelivery1.Name = "rbDelivery1";
            this.rbDelivery1.Size = new System.Drawing.Size(128, 17);
            this.rbDelivery1.TabIndex = 5;
            this.rbDelivery1.TabStop = true;
            this.rbDelivery1.Text = "Доставка по адресу";
            this.rbDelivery1.UseVisualStyleBackColor = true;
            this.rbDelivery1.CheckedChanged += new System.EventHandler(this.rbDelivery1_CheckedChanged);
            // 
            // tpDiscount
            // 
            this.tpDiscount.Controls.Add(this.panel8);
            this.tpDiscount.Controls.Add(this.panel7);
            this.tpDiscount.Location = new System.Drawing.Point(4, 22);
            this.tpDiscount.Name = "tpDiscount";
            this.tpDiscount.Padding = new System.Windows.Forms.Padding(3);
            this.tpDiscount.Size = new System.Drawing.Size(908, 498);
            this.tpDiscount.TabIndex = 1;
            this.tpDiscount.Text = "Применяемые скидки";
            this.tpDiscount.UseVisualStyleBackColor = true;
            this.tpDiscount.Enter += new System.EventHandler(this.tpDiscount_Enter);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.grdDP);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(3, 33);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(902, 462);
            this.panel8.TabIndex = 17;
            // 
            // grdDP
            // 
            this.grdDP.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdDP.DataSource = null;
            this.grdDP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDP.DoNotUseCustomRowHeader = false;
            this.grdDP.Location = new System.Drawing.Point(0, 0);
            this.grdDP.Margin = new System.Windows.Forms.Padding(4);
            this.grdDP.Mnemocode = "INTERNET_ORDER_DP_ITEM";
            this.grdDP.Name = "grdDP";
            this.grdDP.ObjectList = null;
            this.grdDP.Padding = new System.Windows.Forms.Padding(2);
            this.grdDP.SearchingEnabled = true;
            this.grdDP.Size = new System.Drawing.Size(902, 462);
            this.grdDP.SupportsSorting = true;
            this.grdDP.TabIndex = 16;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.Gainsboro;
            this.panel7.Controls.Add(this.btnAddDP);
            this.panel7.Controls.Add(this.btnRemoveDP);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(3, 3);
            this.panel7.Margin = new System.Windows.Forms.Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Padding = new System.Windows.Forms.Padding(3);
            this.panel7.Size = new System.Drawing.Size(902, 30);
            this.panel7.TabIndex = 16;
            // 
            // btnAddDP
            // 
            this.btnAddDP.Image = global::ralraRex.InternetOrder.Properties.Resources.Добавить_16x16;
            this.btnAddDP.Location = new System.Drawing.Point(2, 2);
            this.btnAddDP.Margin = new System.Windows.Forms.Padding(2);
            this.btnAddDP.Name = "btnAddDP";
            this.btnAddDP.Padding = new System.Windows.Forms.Padding(2);
            this.btnAddDP.Size = new System.Drawing.Size(28, 25);
            this.btnAddDP.TabIndex = 13;
            this.btnAddDP.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddDP.UseVisualStyleBackColor = true;
            // 
            // btnRemoveDP
            // 
            this.btnRemoveDP.Image = global::ralraRex.InternetOrder.Properties.Resources.Убрать_16x16;
            this.btnRemoveDP.Location = new System.Drawing.Point(31, 2);
            this.btnRemoveDP.Margin = new System.Windows.Forms.Padding(2);
            this.btnRemoveDP.Name = "btnRemoveDP";
            this.btnRemoveDP.Padding = new System.Windows.Forms.Padding(2);
            this.btnRemoveDP.Size = new System.Drawing.Size(28, 25);
            this.btnRemoveDP.TabIndex = 14;
            this.btnRemoveDP.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveDP.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(7, 533);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(99, 22);
            this.dataGridView1.TabIndex = 4;
            this.dataGridView1.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox1.Location = new System.Drawing.Point(112, 533);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(58, 20);
            this.textBox1.TabIndex = 5;
            this.textBox1.Visible = false;
            // 
            // FrmInternetOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(915, 562);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "FrmInternetOrder";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Интернет заказ";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmInternetOrder_FormClosed);
            this.Load += new System.EventHandler(this.FrmInternetOrder_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.tpDiscount.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnSave;
        private ralraRex.MetaData.Controls.DateControl dtpDate;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Its Enabled state also switches the number checks in Validate_IsNumberDocExists and
        /// Validate_IsNumberDocUnique.
        /// </summary>
        private System.Windows.Forms.TextBox txtNumber;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpMain;
        /// <summary>
        /// Removed from tabControl1 by the constructor.
        /// </summary>
        private System.Windows.Forms.TabPage tpDiscount;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rbDelivery0;
        /// <summary>
        /// Checked in the designer, so delivery by address is the default before Object2Control
        /// runs.
        /// </summary>
        private System.Windows.Forms.RadioButton rbDelivery1;
        private System.Windows.Forms.Label lbTelephone;
        private System.Windows.Forms.Label lbEMAIL;
        private System.Windows.Forms.Label lbUserName;
        private System.Windows.Forms.Label lbDeliveryDate;
        private System.Windows.Forms.Label lbComment;
        private System.Windows.Forms.Label lbMetro;
        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.Label lbTime;
        private ralraRex.InternetOrder.InternetOrderDeliveryTime.Client.UCInternetOrderDeliveryTimeSelect ucInternetOrderDeliveryTimeSelect;
        private ralraRex.InternetOrder.InternetOrderMetro.Client.UCInternetOrderMetroSelect ucInternetOrderMetroSelect;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Shows mInternetOrder.Items; its DataGridView events drive the quantity edit and
        /// reallocation logic.
        /// </summary>
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl grdInternetOrderItems;
        private System.Windows.Forms.Panel panel8;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl grdDP;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button btnAddDP;
        private System.Windows.Forms.Button btnRemoveDP;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtEMAIL;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.TextBox txtTelephone;
        private System.Windows.Forms.TextBox txtAddress;
        private ralraRex.MetaData.Controls.DateControl dtDeliveryDateC;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbSource;
        /// <summary>
        /// Read-only in the designer and always disabled by Object2Control; its value is still
        /// written back by Control2Object.
        /// </summary>
        private ralraRex.InternetOrder.InternetOrderSource.Client.UCInternetOrderSourceSelect ucInternetOrderSourceSelect;
        private ralraRex.InternetOrder.CourierService.Client.UCCourierServiceSelect ucCourierServiceSelect;
        private System.Windows.Forms.Panel panel4;
        /// <summary>
        /// Its selected index chooses the search plugin through SetSearchPlugin.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxSelectPlugin;
        /// <summary>
        /// Source of picked lots, goods and services through ValuesChanged, and of the barcode
        /// control used for marking codes.
        /// </summary>
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel searchPanel;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Disabled in the designer; it displays ID_CONTRACTOR and Control2Object writes its value
        /// back.
        /// </summary>
        private ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect ucContractorTo;

        #endregion
    }
}
