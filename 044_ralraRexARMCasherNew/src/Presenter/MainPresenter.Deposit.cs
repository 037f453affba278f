namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    /// Sales screen presenter: the list of deposited (postponed) cheques (Shift+F5) and of the
    /// internet shop's orders (Shift+F6, the same list with IsEshop). The cheque the cashier issues
    /// from the list becomes the cheque on the screen.
    /// </summary>
    public partial class MainPresenter
    {
        partial void SubscribeDepositRequests()
        {
            View.ShowDepositChequesRequest += OnShowDepositChequesRequest;
            View.ShowEshopDepositChequesRequest += OnShowEshopDepositChequesRequest;
        }

        private void OnShowDepositChequesRequest(object sender, EventArgs e)
        {
            ShowDepositCheques(false);
        }

        private void OnShowEshopDepositChequesRequest(object sender, EventArgs e)
        {
            ShowDepositCheques(true);
        }

        private void ShowDepositCheques(bool isEshop)
        {
            // A deposited cheque replaces the one on the screen: only an empty screen takes it.
            if (CurrentChequeInfo.Cheque.CHEQUE_ITEMS.Count > 0)
            {
                MessageBox.Show(View, "Текущий чек не пуст. Оформите или отмените его, чтобы открыть отложенные чеки.",
                    "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ChequeQueueInfo queue;
            using (var view = new FrmDepositChequeList())
            using (var presenter = new DepositChequePresenter(view) { IsEshop = isEshop })
            {
                presenter.ShowView();
                queue = presenter.ChequeQueue;
            }

            if (queue == null || queue.Cheque == null)
            {
                return;
            }

            CurrentChequeInfo = queue;
            RefreshView(true);
        }
    }
}
