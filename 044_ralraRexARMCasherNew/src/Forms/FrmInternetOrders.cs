/*
 * Implements the internet-order window as a view. It shows orders in an upper grid and the
 * selected order's request, document, cheque and invoice lines in tabs below, and turns user input
 * into events for a listener that supplies data back through the Bind overloads. Filter inputs
 * (period, show-all, delivery, search field and text) are gathered by OnFilterChanged into one
 * FilterChanged event, while selection or tab changes raise the event for the visible tab only.
 * Hotkeys in ProcessCmdKey either raise request events carrying the current order, or change its
 * state directly through action objects and the business-logic class and then write the re-read
 * state back into the bound row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.View;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.InternetOrder.Client;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasherNew.Forms
{
    public partial class FrmInternetOrders : BaseFocusedForm, 
	ralraRex.ARMCasherNew.View.IInternetOrderView
    {
	/// <summary>
	/// Maps DOCUMENT_STATE codes to the labels drawn in the state column; filled once by the static
	/// constructor and read by GetDocStatus.
	/// </summary>
	private static Dictionary<string, string> DocumentStates = 
	    new Dictionary<string, string>();
	/// <summary>
	/// Action objects for F8, F10, F11 and F12: each one's IsEnabledInner decides from the current
	/// state whether the transition is allowed, and ExecuteInner performs it for the order's global
	/// id.
	/// </summary>
	private InternetOrderWaitAction waitAction = 
	    new InternetOrderWaitAction();
	private InternetOrderWaitHubAction waitHubAction = 
	    new InternetOrderWaitHubAction();
	private InternetOrderSentAction sentAction = 
	    new InternetOrderSentAction();
	private InternetOrderSentBackAction sentBackAction = 
	    new InternetOrderSentBackAction();
	/// <summary>
	/// Used after each transition to re-read the order state, which is then copied into the
	/// selected row object.
	/// </summary>
	private INTERNET_ORDER_BL internetOrderBl = 
	    new ralraRex.InternetOrder.BusinessLogic.INTERNET_ORDER_BL();

	/// <summary>
	/// Set by SetFilter; OnFilterChanged compares it against the search combo and text.
	/// </summary>
	public InternetOrderSearchInfo SearchInfo { get; private set; }

	/// <summary>
	/// Set to true by SetFilter. Each later filter change keeps it true only while the search field
	/// is the recipe order id and the text still equals SearchInfo.RecipeOrderId.
	/// </summary>
	public bool InSearchInfoMode { get; private set; }

	/// <summary>
	/// RefreshCurrentDetails raises whichever of these matches the visible details tab; the
	/// listener then binds that tab's lines for CurrentInternetOrder.
	/// </summary>
	public event EventHandler RequestItemsActivated;
	public event EventHandler InternetOrderItemsActivated;
	public event EventHandler ChequeItemsActivated;
	public event EventHandler InvoiceItemsActivated;
	/// <summary>
	/// Carries the whole filter state; raised on load, on filter control changes, on Enter in the
	/// search box, on the refresh button and on F5.
	/// </summary>
	public event EventHandler<InternetOrdersFilterChangedEventArgs> FilterChanged;
	/// <summary>
	/// Raised from a double-click or Enter on an order row, with that row's order, which is null if
	/// the row holds another type.
	/// </summary>
	public event EventHandler<View.EventArgs<INTERNET_ORDER>> IssueInternetOrder;
	/// <summary>
	/// These request events are raised only when a subscriber exists and a row is selected, each
	/// with CurrentInternetOrder.
	/// </summary>
	public event EventHandler<View.EventArgs<INTERNET_ORDER>> PrintInternetOrderRequest;
	public event EventHandler<View.EventArgs<INTERNET_ORDER>> SelectionLotsOnRobotStoresRequest;
	public event EventHandler<View.EventArgs<INTERNET_ORDER>> CreateChequeRequest;
	public event EventHandler<View.EventArgs<INTERNET_ORDER>> RollbackDocStatusToSaveRequest;
	public event EventHandler<View.EventArgs<ralraRex.InternetOrder.BusinessObjects.INTERNET_ORDER>> ProcInvoiceFromHub;
	public event EventHandler<View.EventArgs<ralraRex.InternetOrder.BusinessObjects.INTERNET_ORDER>> InternetOrderReleaseLockToRequest;
	public INTERNET_ORDER CurrentInternetOrder
	{
	    // Reads the first selected row of the order grid and returns null when nothing is selected
	    // or the bound item is not an INTERNET_ORDER. Each read is live, so callers that read it
	    // several times see the selection as it is at each read.
	    get
	    {
		if (gridInternetOrders.DataGridView.SelectedRows.Count > 0)
		{
		    DataGridViewRow row = gridInternetOrders.DataGridView.SelectedRows[0];
		    return row.DataBoundItem as INTERNET_ORDER;
		}
		return null;
	    }
	}

	public void Bind(List<INTERNET_ORDER> list)
	{
	    // Null and empty lists both clear the grid: for null, list?.Count() is null and null > 0
	    // is false; for zero items, 0 > 0 is false. A non-empty list is bound as a new list made
	    // by ToList.
	    gridInternetOrders.DataSource = list
		?.Count() > 0 ? list
		?.ToList() : null;
	}

	public void Bind(List<INTERNET_ORDER_REQUEST_ITEM> list)
	{
	    // Bound as given, including null or empty lists.
	    gridRequestItems.DataSource = list;
	}

	public void Bind(List<INTERNET_ORDER_ITEM> list)
	{
	    gridItems.DataSource = list;
	}

	public void Bind(List<INTERNET_ORDER_CHEQUE_ITEM> list)
	{
	    // Null or empty lists leave the grid with no source, as for orders.
	    gridChequeItems.DataSource = list
		?.Count() > 0 ? list : null;
	}
        /// <summary>
        /// Установить фильтр по интернет-заказу
        /// </summary>
        /// <param name="searchInfo">Параметры для поиска интернет-заказа</param>
        public void SetFilter(InternetOrderSearchInfo searchInfo)
        {
            if (searchInfo == null)
            {
                throw new ArgumentNullException(nameof(searchInfo));
            }

            // Selects the search column by its value, which must match the Value of an entry in
            // the list built in the constructor.
            cbSearchField.SelectedValue = "IO.RECIPE_ORDER_ID";
            txtSearch.Text = searchInfo.RecipeOrderId.ToString();
	    // RefreshData runs before SearchInfo is assigned, so the InSearchInfoMode check inside
	    // OnFilterChanged uses the previous SearchInfo; the mode is then set to true here
	    // regardless.
	    RefreshData();
            SearchInfo = searchInfo;
            InSearchInfoMode = true;
        }

        public void Bind(List<INTERNET_ORDER_INVOICE_ITEM> list)
	{
	    // Same null and empty handling as for the cheque lines.
	    gridInvoiceItems.DataSource = list
		?.Count() > 0 ? list : null;
	}

	public void ShowError(Exception exception, string caption = null)
	{
	    // Falls back to a default caption when caption is null or empty.
	    MessageBox.Show(
		exception.Message, 
		string.IsNullOrEmpty(caption) ? "Ошибка" : caption, 
		MessageBoxButtons.OK, 
		MessageBoxIcon.Error);
	}

	public void ShowMessage(string message, string caption = null)
	{
	    MessageBox.Show(
		message,
		string.IsNullOrEmpty(caption) ? "Сообщение" : caption,
		MessageBoxButtons.OK,
		MessageBoxIcon.Information);
	}

	/// <summary>
	/// Refreshing means raising FilterChanged with the current filter; the listener reloads and
	/// rebinds.
	/// </summary>
	public void RefreshData()
	{
	    OnFilterChanged();
	}

	public void RefreshView()
	{
	    // Redraws the current bindings without raising any event.
	    gridInternetOrders.RefreshData();
	    gridRequestItems.RefreshData();
	    gridItems.RefreshData();
	    gridChequeItems.RefreshData();
	}

        protected override void OnLoad(EventArgs e)
	{
	    base.OnLoad(e);
	    // Loads the first data set with the default 14-day period set in the constructor, before
	    // focus is placed.
	    OnFilterChanged();
	    ActiveControl = gridInternetOrders;
	    SetFocusedControl(gridInternetOrders);
	    // Sorting after the load orders the initial rows by delivery date, earliest first.
	    gridInternetOrders.Sort("DELIVERY_DATE", ListSortDirection.Ascending);
	}

	private void OnCreateChequeRequest()
	{
	    if (CreateChequeRequest != null)
	    {
		INTERNET_ORDER internetOrder = CurrentInternetOrder;
		if (internetOrder != null)
		{
		    CreateChequeRequest(
			this, new ARMCasherNew.View.EventArgs<INTERNET_ORDER>(internetOrder));
		}
	    }
	}

	protected void OnFilterChanged()
	{
	    // Example: a period of today-14 to today, show-all off, delivery on and search "12" in the
	    // order number field give args (from, to, false, true, "IO.NUMBER_DOC like '%12%'").
	    InternetOrdersFilterChangedEventArgs e = new InternetOrdersFilterChangedEventArgs(
		datePeriod.DateFrom,
		datePeriod.DateTo,
		cbShowAll.Checked,
                cbDelivery.Checked,
                GetAdvanceFilter());
	    if (FilterChanged != null)
	    {
		FilterChanged(this, e);
	    }

	    InternetOrderSearchInfo searchInfo = SearchInfo;
	    if (searchInfo != null)
	    {
                // Recomputed after the event, so an edit of the search text or field by the user
                // leaves search-info mode.
                InSearchInfoMode = cbSearchField.SelectedValue.ToString() == "IO.RECIPE_ORDER_ID"
                    && txtSearch.Text == searchInfo.RecipeOrderId.ToString();
            }
	}

        /// <summary>Обработчик события активации вкладки "Заявка на заказ"</summary>
        protected void OnRequestItemsActivated()
	{
	    if (RequestItemsActivated != null)
	    {
		RequestItemsActivated(this, EventArgs.Empty);
	    }
	}

        /// <summary>Обработчик события активации вкладки "Строки документа"</summary>
        protected void OnInternetOrderItemsActivated()
	{
	    if (InternetOrderItemsActivated != null)
	    {
		InternetOrderItemsActivated(this, EventArgs.Empty);
	    }
	}

        /// <summary>Обработчик события активации вкладки "Строки чека"</summary>
        protected void OnChequeItemsActivated()
	{
	    if (ChequeItemsActivated != null)
	    {
		ChequeItemsActivated(this, EventArgs.Empty);
	    }
	}

       /// <summary>Обработчик события активации вкладки "Строки ПН"</summary>
        protected void OnInvoiceItemsActivated()
	{
	    if (InvoiceItemsActivated != null)
	    {
		InvoiceItemsActivated(this, EventArgs.Empty);
	    }
	}

        private string GetAdvanceFilter()
	{
	    // Returns an empty filter for empty text, otherwise a LIKE clause on the selected column
	    // expression with single quotes doubled. Example: field IO.CUSTOMER_NAME and text ab'c
	    // give "IO.CUSTOMER_NAME like '%ab''c%'".
	    string searchValue = txtSearch.Text;
	    if (string.IsNullOrEmpty(searchValue))
	    {
		return string.Empty;
	    }
            return string.Format("{0} like '%{1}%'", cbSearchField.SelectedValue, searchValue.Replace("'", "''"));
	}

	private void ShowAll_Click(object sender, EventArgs e)
	{
	    // The constructor wires this box's CheckedChanged to a filter refresh.
	    cbShowAll.Checked = !cbShowAll.Checked;
	}

	private void AdvanceFilterChanged(object sender, EventArgs e)
	{
	    OnFilterChanged();
	}

	private void InternetOrders_SelectionChanged(object sender, EventArgs e)
	{
	    RefreshCurrentDetails();
	}

	private void Details_Selected(object sender, TabControlEventArgs e)
	{
	    RefreshCurrentDetails();
	}

	private void RefreshCurrentDetails()
	{
	    // Only the selected tab's event fires, so a listener fills one detail grid per selection
	    // or tab change, and the other tabs are not reloaded.
	    if (tabDetails.SelectedTab == tabPageItems)
	    {
		OnInternetOrderItemsActivated();
	    }
	    else
	    {
		if (tabDetails.SelectedTab == tabPageRequestItems)
		{
		    OnRequestItemsActivated();
		}
		else
		{
		    if (tabDetails.SelectedTab == tabPageChequeItems)
		    {
			OnChequeItemsActivated();
		    }
		    else if (tabDetails.SelectedTab == tabPageInvoiceItems)
		    {
			OnInvoiceItemsActivated();
		    }
		}
	    }
	}

	private void Search_KeyDown(object sender, KeyEventArgs e)
	{
	    // Only Enter in the search box applies the search; typing alone does not refilter.
	    if (e.KeyCode == Keys.Return)
	    {
		AdvanceFilterChanged(this, EventArgs.Empty);
	    }
	}

	private void DataGridView_CellPainting(
	    object sender, 
	    DataGridViewCellPaintingEventArgs e)
	{
	    // Negative indices are header cells, which keep the default painting.
	    if (e.ColumnIndex < 0 || e.RowIndex < 0)
	    {
		return;
	    }
	    
	    INTERNET_ORDER order = (INTERNET_ORDER)gridInternetOrders.DataGridView
		.Rows[e.RowIndex].DataBoundItem;
	    // Express-delivery rows get a salmon background in every cell.
	    if (order.DELIVERY_TYPE == "EXPRESS")
	    {
		e.CellStyle.BackColor = Color.Salmon;
            }

	    if (gridInternetOrders.DataGridView.Columns[e.ColumnIndex]
		.DataPropertyName == "DOCUMENT_STATE")
	    {
		// The text colour follows the row's selection state so the drawn label stays readable on
		// the selection background.
		Color stringColor = gridInternetOrders.DataGridView.Rows[e.RowIndex]
		    .Selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
		SolidBrush brush = new SolidBrush(stringColor);
		// Paints everything except the content, then draws the translated state label at the
		// cell's top-left corner. The event is marked handled so the raw code is not drawn over
		// it.
		e.Paint(e.ClipBounds, DataGridViewPaintParts.Background 
		    | DataGridViewPaintParts.Border 
		    | DataGridViewPaintParts.Focus 
		    | DataGridViewPaintParts.SelectionBackground);
		e.Graphics.DrawString(
		    GetDocStatus(e.Value), 
		    e.CellStyle.Font, 
		    brush, 
		    e.CellBounds.X, 
		    e.CellBounds.Y);
		e.Handled = true;
	    }
	}

	private static string GetDocStatus(object value)
	{
	    string status = value as string;
	    // A null or empty state shows a fixed placeholder, and unknown codes are shown as they
	    // are. Example: "PROC" shows "Отложенный чек", while "XYZ" shows "XYZ".
	    if (string.IsNullOrEmpty(status))
	    {
		return "Статус отсутствует";
	    }
	    return DocumentStates.ContainsKey(status) ? DocumentStates[status] : status;
	}

	private void DataGridView_CellDoubleClick(
	    object sender, 
	    DataGridViewCellEventArgs e)
	{
	    // Header double-clicks have a row index of -1 and are ignored.
	    if (e.RowIndex <= -1)
	    {
		return;
	    }
	    
	    INTERNET_ORDER internetOrder = gridInternetOrders.DataGridView
		.Rows[e.RowIndex].DataBoundItem as INTERNET_ORDER;
	    OnIssueInternetOrder(internetOrder);
	}

	private void SetFocusedControlByTabKey()
	{
	    // Tab cycles focus from the order list to the request lines, document lines, cheque lines
	    // and back to the order list, switching the details tab to match; the invoice grid keeps
	    // focus.
	    if (_focusedControl == gridInternetOrders)
	    {
		tabDetails.SelectedTab = tabPageRequestItems;
		SetFocusedControl(gridRequestItems);
	    }
	    else if (_focusedControl == gridRequestItems)
	    {
		tabDetails.SelectedTab = tabPageItems;
		SetFocusedControl(gridItems);
	    }
	    else if (_focusedControl == gridItems)
	    {
		tabDetails.SelectedTab = tabPageChequeItems;
		SetFocusedControl(gridChequeItems);
	    }
	    else if (_focusedControl == gridChequeItems)
	    {
		SetFocusedControl(gridInternetOrders);
	    }
	    else
	    {
		if (_focusedControl == gridInvoiceItems)
		{
		    SetFocusedControl(gridInvoiceItems);
		}
	    }
	}

	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
	    // Shift-only combinations: Shift+Insert asks for the state to be rolled back and Shift+F5
	    // flips show-all; after the switch, every Shift key still passes to the base handler.
	    if (!keyData.HasFlag(Keys.Control) 
		&& keyData.HasFlag(Keys.Shift) 
		&& !keyData.HasFlag(Keys.Alt))
	    {
		switch ((keyData & Keys.KeyCode))
		{
		case Keys.Insert:
		    OnRollbackDocStatusToSaveRequest();
		    break;
		case Keys.F5:
		    cbShowAll.Checked = !cbShowAll.Checked;
		    break;
		default:
		    return base.ProcessCmdKey(ref msg, keyData);
		}
	    }
	    else
	    {
		// Ctrl-only combinations: Ctrl+T opens tracking and Ctrl+F7 creates an outgoing invoice;
		// the key then still passes to the base handler.
		if (keyData.HasFlag(Keys.Control) 
		    && !keyData.HasFlag(Keys.Shift) 
		    && !keyData.HasFlag(Keys.Alt))
		{
		    switch ((keyData & Keys.KeyCode))
		    {
		    case Keys.T:
			ShowInternetOrderTracking();
			break;
		    case Keys.F7:
			CreateAndProcInvoiceOut();
			break;
		    }
		}
		else
		{
		    // Plain keys are matched against the whole keyData, so a combination with Alt, or with
		    // both Ctrl and Shift, reaches none of these cases and goes to the base handler. Most
		    // function keys report the key as handled, but F3 and F4 still pass it on.
		    switch (keyData)
		    {
		    case Keys.Escape:
			Close();
			return true;
		    case Keys.Return:
			return PostMessageToFocusedControl(msg);
		    case Keys.F3:
			OnProcInvoiceFromHub();
			break;
		    case Keys.F4:
			OnInternetOrderReleaseLockToRequest();
			break;
		    case Keys.F5:
			RefreshData();
			return true;
		    case Keys.F6:
			FindLotsOnRobotStores();
			return true;
		    case Keys.F7:
			OnCreateChequeRequest();
			return true;
		    case Keys.F8:
			SetInternetOrderStateWait();
			return true;
		    case Keys.F9:
			OnPrintInternetOrder();
			return true;
		    case Keys.F10:
			SetInternetOrderWaitHub();
			return true;
		    case Keys.F11:
			SetInternetOrderStateSent();
			return true;
		    case Keys.F12:
			SetInternetOrderStateSentBack();
			return true;
		    case Keys.Tab:
			SetFocusedControlByTabKey();
			return true;
		    }
		}
	    }
	    return base.ProcessCmdKey(ref msg, keyData);
	}

	private void ShowInternetOrderTracking()
	{
	    // Builds the address from the configured tracking prefix, "=" and the order number; for
	    // example, prefix P and NUMBER_DOC 123 give "P=123". The dialog is modal and is disposed
	    // when closed.
	    var currentOrder = CurrentInternetOrder;
	    if (currentOrder != null)
	    {
		string url = string.Format("{0}={1}",
		    AppConfigurator.UrlInternetOrderTracking,
		    currentOrder.NUMBER_DOC);
		using (FrmInternetOrderTracking trackingForm = new FrmInternetOrderTracking(url))
		{
		    trackingForm.ShowDialog();
		}
	    }
	}

	private void SetInternetOrderStateWait()
	{
	    // Checks run in order: permission, selection, then whether the current state allows Wait.
	    // A missing selection exits without a message.
	    if (ArmSecurityManager.OperationPermitionIsValid(ArmSecurityOperation.InternetOrder_SetWaitState))
	    {
		if (CurrentInternetOrder != null)
		{
		    if (waitAction.IsEnabledInner(this.CurrentInternetOrder.DOCUMENT_STATE))
		    {
			waitAction.ExecuteInner(this.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
			// The state is re-read rather than assumed, then stored on the row object and the grid
			// redrawn, so the list shows the new state without a full reload.
			string docState = internetOrderBl.GetInternetOrderState(this.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
			this.CurrentInternetOrder.DOCUMENT_STATE = docState;
			this.gridInternetOrders.RefreshData();
		    }
		    else
		    {
			ARMUtils.UtilsArm.ShowMessageExclamationOK(
                        "В данном статусе перевод в статус Ожидание не возможен. \nПеревод в статус Ожидание возможен для статусов: Новый документ и Редактирование.",
                        "Ошибка");
		    }
		}
	    }
	    else
	    {
		ARMUtils.UtilsArm.ShowMessageExclamationOK(
                "У пользователя нет прав для перевода интернет-заказа в Ожидание.",
                "Ошибка");
	    }
	}

	private void SetInternetOrderStateSent()
	{
	    if (CurrentInternetOrder != null)
	    {
		// There is no permission check here, unlike for F8 and F10; the action alone decides from
		// the state.
		if (this.sentAction.IsEnabledInner(this.CurrentInternetOrder.DOCUMENT_STATE))
		{
		    this.sentAction.ExecuteInner(this.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
		    string docState = this.internetOrderBl.GetInternetOrderState(this.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
		    this.CurrentInternetOrder.DOCUMENT_STATE = docState;
		    this.gridInternetOrders.RefreshData();
		}
		else
		{
		    UtilsArm.ShowMessageExclamationOK("Перевод в статус 'Передано в службу доставки' возможен только из статуса 'Отложенный чек'.", "Ошибка");
		}
	    }
	}

	private void SetInternetOrderStateSentBack()
	{
	    if (CurrentInternetOrder != null)
	    {
		// Same sequence as SetInternetOrderStateSent, but with the sent-back action.
		if (sentBackAction.IsEnabledInner(CurrentInternetOrder.DOCUMENT_STATE))
		{
		    sentBackAction.ExecuteInner(this.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
		    string docState = this.internetOrderBl.GetInternetOrderState(this.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
		    CurrentInternetOrder.DOCUMENT_STATE = docState;
		    this.gridInternetOrders.RefreshData();
		}
		else
		{
		    UtilsArm.ShowMessageExclamationOK("Перевод в статус 'Передано в службу доставки' возможен только из статуса 'Отложенный чек'.", "Ошибка");
		}
	    }
	}

	private void SetInternetOrderWaitHub()
	{
	    if (ArmSecurityManager.OperationPermitionIsValid(ArmSecurityOperation.InternetOrder_SetWaitHubState))
	    {
		if (this.CurrentInternetOrder != null)
		{
		    // Besides the state, this action's check also takes IS_HUB_ITEM_EXISTS into account.
		    if (this.waitHubAction.IsEnabledInner(this.CurrentInternetOrder.DOCUMENT_STATE, this.CurrentInternetOrder.IS_HUB_ITEM_EXISTS))
		    {
			this.waitHubAction.ExecuteInner(this.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
			string docState = this.internetOrderBl.GetInternetOrderState(this.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
			this.CurrentInternetOrder.DOCUMENT_STATE = docState;
			this.gridInternetOrders.RefreshData();
		    }
		    else
		    {
			ARMUtils.UtilsArm.ShowMessageExclamationOK(
                        "В данном статусе перевод в статус Ожидание от Хаба не возможен. \nПеревод в статус Ожидание от Хаба возможен для статусов: Новый документ и Редактирование.",
                        "Ошибка");
		    }
		}
	    }
	    else
	    {
		ARMUtils.UtilsArm.ShowMessageExclamationOK(
                "У пользователя нет прав для перевода интернет-заказа в Ожидание от Хаба.",
                "Ошибка");
	    }
	}

	private void OnPrintInternetOrder()
	{
	    if (PrintInternetOrderRequest != null)
	    {
		INTERNET_ORDER internetOrder = CurrentInternetOrder;
		if (internetOrder != null)
		{
		    PrintInternetOrderRequest(this, new ARMCasherNew.View.EventArgs<INTERNET_ORDER>(internetOrder));
		}
	    }
	}

	private void OnRollbackDocStatusToSaveRequest()
	{
	    if (RollbackDocStatusToSaveRequest != null)
	    {
		INTERNET_ORDER order = CurrentInternetOrder;
		if (order != null)
		{
		    RollbackDocStatusToSaveRequest(
			this, new ARMCasherNew.View.EventArgs<INTERNET_ORDER>(order));
		}
	    }
	}

	private void DataGridView_KeyDown(object sender, KeyEventArgs e)
	{
	    // Only Enter issues an order from the grid, and the first selected row is used.
	    if (e.KeyCode != Keys.Return)
	    {
		return;
	    }
	    
	    DataGridViewSelectedRowCollection rows = gridInternetOrders.DataGridView.SelectedRows;
	    if (rows.Count <= 0)
	    {
		return;
	    }
	    
	    INTERNET_ORDER internetOrder = rows[0].DataBoundItem as INTERNET_ORDER;
	    OnIssueInternetOrder(internetOrder);
	}

	private void OnIssueInternetOrder(INTERNET_ORDER internetOrder)
	{
	    // Raised even when internetOrder is null, unlike the other request events.
	    if (IssueInternetOrder != null)
	    {
		IssueInternetOrder(
		    this, new ARMCasherNew.View.EventArgs<INTERNET_ORDER>(internetOrder));
	    }
	}

	private void FindLotsOnRobotStores()
	{
	    if (SelectionLotsOnRobotStoresRequest != null)
	    {
		INTERNET_ORDER internetOrder = CurrentInternetOrder;
		if (internetOrder != null)
		{
		    SelectionLotsOnRobotStoresRequest(
			this, new ARMCasherNew.View.EventArgs<INTERNET_ORDER>(internetOrder));
		}
	    }
	}

	/// <summary>
	/// Runs once before the type is first used. Dictionary.Add throws on a repeated key, so each
	/// state code may appear only once.
	/// </summary>
	static FrmInternetOrders()
	{
	    DocumentStates.Add("NEW", "Новый документ");
	    DocumentStates.Add("NEW_AUTOLOCKED", "Новый с АвтоБлокировкой");
	    DocumentStates.Add("SAVE", "Редактирование");
	    DocumentStates.Add("WAIT", "Ожидание");
	    DocumentStates.Add("WAIT_HUB", "Ожидание из ХАБа");
	    DocumentStates.Add("PROC", "Отложенный чек");
	    DocumentStates.Add("PRINTED", "Распечатан чек");
	    DocumentStates.Add("SENT", "Передано курьеру");
	    DocumentStates.Add("DONE", "Завершен");
	    DocumentStates.Add("CANCEL", "Отменен");
	    DocumentStates.Add("RETURN", "Доставлен");
	    DocumentStates.Add("DELETE", "Удалён");
	    DocumentStates.Add("PROC_INV_OUT", "Расходная накладная");
	    DocumentStates.Add("SENT_2_APT", "Отправлен в аптеку");
	}

	public FrmInternetOrders()
	{
	    this.InitializeComponent();
	    
	    // These entries only describe keys in the shortcut panel; the keys themselves are handled
	    // in ProcessCmdKey.
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.None, Keys.Return, "Оформить", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.None, Keys.F3, "Товар прибыл из ХАБа", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.None, Keys.F4, "Освободить заблокированное по заявке.", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.None, Keys.F6, "Предварительный резерв", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.None, Keys.F7, "Создать отложенный чек", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.None, Keys.F8, "Перевести в ожидание", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.None, Keys.F9, "Ведомость сбора заказа", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.None, Keys.F10, "Перевести в ожидание от Хаба", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.Shift, Keys.Insert, "Восстановить", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.None, Keys.F11, "Передать в КС", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.None, Keys.F12, "Отменить передачу в КС", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.Shift, Keys.F5, "Показать все", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.Control, Keys.F7, "Создать расходную накладную", ArmStyle.Old));
	    this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
		Keys.Control, Keys.T, "Трекинг", ArmStyle.Old));
	    
	    // The default period is the last 14 days: on day D, DateFrom is D-14 and DateTo is D, both
	    // at midnight.
	    DateTime date = DateTime.Today;
	    datePeriod.DateFrom = date.AddDays(-14);
	    datePeriod.DateTo = date;
	    // Date edits, show-all changes, clicks on the delivery box and the refresh button all go
	    // straight to OnFilterChanged.
	    datePeriod.DateFromControl.ValueChanged += AdvanceFilterChanged;
	    datePeriod.DateToControl.ValueChanged += AdvanceFilterChanged;
	    cbShowAll.CheckedChanged += AdvanceFilterChanged;
	    lbShowAll.Click += ShowAll_Click;
	    cbDelivery.Click += AdvanceFilterChanged;
	    // Clicking the label flips the delivery box.
	    lbDelivery.Click += delegate(object e, EventArgs a)
	    {
                cbDelivery.Checked = !cbDelivery.Checked;
	    };
	    btnRefresh.Click += AdvanceFilterChanged;
	    txtSearch.KeyDown += Search_KeyDown;
	    // A selection change in the order list reloads the visible details tab.
	    gridInternetOrders.DataGridView.SelectionChanged += InternetOrders_SelectionChanged;
	    gridInternetOrders.DataGridView.CellPainting += DataGridView_CellPainting;
	    gridInternetOrders.DataGridView.CellDoubleClick += DataGridView_CellDoubleClick;
	    gridInternetOrders.DataGridView.KeyDown += DataGridView_KeyDown;
	    tabDetails.Selected += Details_Selected;
	    
	    // Each pair holds a caption shown in the combo and the column expression used by
	    // GetAdvanceFilter; SetFilter selects the last entry by its value.
	    List<KeyValuePair<string, string>> sources = new List<KeyValuePair<string, string>>
	    {
		new KeyValuePair<string, string>("Номер заказа", "IO.NUMBER_DOC"),
		new KeyValuePair<string, string>("Имя клиента", "IO.CUSTOMER_NAME"),
		new KeyValuePair<string, string>("Номер телефона", "IO.CUSTOMER_PHONE"),
		new KeyValuePair<string, string>("E-Mail", "IO.CUSTOMER_EMAIL"),
                new KeyValuePair<string, string>("ID заказа по сервису рецептов", "IO.RECIPE_ORDER_ID"),
            };
	    cbSearchField.DisplayMember = "Key";
	    cbSearchField.ValueMember = "Value";
	    cbSearchField.DataSource = sources;
	}

	private void CreateAndProcInvoiceOut()
	{
	    var currentOrder = CurrentInternetOrder;
	    if (currentOrder != null)
	    {
		// An outgoing invoice can be created only for SAVE or WAIT; other states get a message
		// naming the state code. The grid is not refreshed here.
		if (currentOrder.DOCUMENT_STATE == "SAVE" ||
		    currentOrder.DOCUMENT_STATE == "WAIT")
		{
		    new INTERNET_ORDER_BL().CreateAndProcInvoiceOut(currentOrder.ID_INTERNET_ORDER_GLOBAL, 
			"Создание РН из АРМ");
		}
		else
		{
		    UtilsArm.ShowMessageInformationOK(
			$"Создание расходной накладной для " + 
			$"статуса {currentOrder.DOCUMENT_STATE} интернет-заказа невозможно.");
		}
	    }
	}

	private void OnProcInvoiceFromHub()
	{
	    if (ProcInvoiceFromHub != null)
	    {
		INTERNET_ORDER internetOrder = CurrentInternetOrder;
		if (internetOrder != null)
		{
		    ProcInvoiceFromHub(
			this,
			new ARMCasherNew.View.EventArgs<INTERNET_ORDER>(internetOrder));
		}
	    }
	}

	private void OnInternetOrderReleaseLockToRequest()
	{
	    if (InternetOrderReleaseLockToRequest != null)
	    {
		INTERNET_ORDER internetOrder = CurrentInternetOrder;
		if (internetOrder != null)
		{
		    InternetOrderReleaseLockToRequest(
			this,
			new ARMCasherNew.View.EventArgs<INTERNET_ORDER>(internetOrder));
		}
	    }
	}

	/// <summary>
	/// Explicit interface members route the view's ShowDialog and Close to the form's own methods.
	/// </summary>
	DialogResult IInternetOrderView.ShowDialog()
	{
	    return ShowDialog();
	}

	void IInternetOrderView.Close()
	{
	    Close();
	}
    }
}
