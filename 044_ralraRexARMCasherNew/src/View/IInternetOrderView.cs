/*
 * View contract for internet orders. The view raises events when the user switches item tabs or
 * changes the filter. It also raises events that act on one INTERNET_ORDER, passed in EventArgs.
 * The presenter, in turn, binds lists, refreshes the data or the view, shows errors or messages
 * and sets the filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.ARMCasherNew.View
{
    public interface IInternetOrderView
    {
        event EventHandler RequestItemsActivated;
        event EventHandler InternetOrderItemsActivated;
        event EventHandler ChequeItemsActivated;
        event EventHandler InvoiceItemsActivated;

        event EventHandler<InternetOrdersFilterChangedEventArgs> FilterChanged;
        event EventHandler<EventArgs<INTERNET_ORDER>> PrintInternetOrderRequest;
        event EventHandler<EventArgs<INTERNET_ORDER>> IssueInternetOrder;
        event EventHandler<EventArgs<INTERNET_ORDER>> SelectionLotsOnRobotStoresRequest;
        event EventHandler<EventArgs<INTERNET_ORDER>> CreateChequeRequest;
        event EventHandler<EventArgs<INTERNET_ORDER>> RollbackDocStatusToSaveRequest;
        event EventHandler<EventArgs<INTERNET_ORDER>> ProcInvoiceFromHub;
        event EventHandler<EventArgs<INTERNET_ORDER>> InternetOrderReleaseLockToRequest;

        INTERNET_ORDER CurrentInternetOrder { get; }

        DialogResult ShowDialog();
        void RefreshData();
        void RefreshView();
        void Close();
        /// <summary>
        /// caption is optional and defaults to null in both ShowError and ShowMessage.
        /// </summary>
        void ShowError(Exception exception, string caption = null);
        void ShowMessage(string message, string caption = null);

        /// <summary>
        /// Bind is overloaded by list element type: orders, request items, order items, cheque
        /// items and invoice items.
        /// </summary>
        void Bind(List<INTERNET_ORDER> list);
        void Bind(List<INTERNET_ORDER_REQUEST_ITEM> list);
        void Bind(List<INTERNET_ORDER_ITEM> list);
        void Bind(List<INTERNET_ORDER_CHEQUE_ITEM> list);
        void Bind(List<INTERNET_ORDER_INVOICE_ITEM> list);

        void SetFilter(InternetOrderSearchInfo searchInfo);

        bool InSearchInfoMode { get; }
    }
}
