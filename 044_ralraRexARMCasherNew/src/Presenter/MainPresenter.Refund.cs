namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System;
    using ralraRex.ARMCasherNew.Forms;
    #endregion

    /// <summary>
    /// Sales screen presenter: the refund (F6) — the list of the session's sale cheques, from which
    /// the cashier opens the return window of a cheque (Enter).
    /// </summary>
    public partial class MainPresenter
    {
        partial void SubscribeRefundRequests()
        {
            View.RefundRequest += OnRefundRequest;
        }

        private void OnRefundRequest(object sender, EventArgs e)
        {
            using (var view = new FrmChequeList("Чеки продажи"))
            using (var presenter = new SaleChequePresenter(view))
            {
                presenter.FrmSaleCheque = View;
                presenter.ShowView();
            }
        }
    }
}
