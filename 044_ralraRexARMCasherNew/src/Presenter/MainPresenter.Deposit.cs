namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    /// Sales screen presenter: the list of deposited (postponed) cheques (F5). The cheque the
    /// cashier issues from the list becomes the cheque on the screen.
    /// </summary>
    public partial class MainPresenter
    {
        partial void SubscribeDepositRequests()
        {
            View.ShowDepositChequesRequest += OnShowDepositChequesRequest;
        }

        private void OnShowDepositChequesRequest(object sender, EventArgs e)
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
            using (var presenter = new DepositChequePresenter(view))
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
