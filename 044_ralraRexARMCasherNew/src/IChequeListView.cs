/*
 * Cheque list view contracts. The base view binds master and detail sources, shows count, total
 * and average sums, and takes hot keys with a key handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCommon;

namespace ralraRex.ARMCasherNew
{
    public interface IChequeListView : IBaseView
    {
        void BindList(BindingSource bs);
        void BindDetail(BindingSource bs);
        void FillTotalInfo(int qty, decimal totalSum, decimal avgSum);
        void RegHotKeys(IDictionary<Keys, string> keys);
        void SetHotKeyHandler(Action<KeyEventArgs> callback);
    }

    /// <summary>
    /// Adds events for filtering, deleting, issuing and printing a cash memo report for a cheque.
    /// </summary>
    public interface IDepositChequeList : IChequeListView
    {
        event EventHandler<DepositChequeFilterArgs> FilterChanged;
        event EventHandler<ChequeArgs> DeleteCheque;
        event EventHandler<EventArgs> IssueCheque;
        event EventHandler<ChequeArgs> PrintCashMemoReport;
    }
}
