using System;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.View;

namespace ralraRex.ARMCasherNew.Presenter
{
    /// <summary>
    /// Sales screen presenter: the windows the screen opens for a preferential (ДЛС) recipe (F2) and
    /// for a prepayment cheque.
    /// </summary>
    public partial class MainPresenter
    {
        partial void SubscribeRecipeRequests()
        {
            View.RecipeRequest += OnRecipeRequest;
            View.PrepaymentChequeRequest += OnPrepaymentChequeRequest;
        }

        /// <summary>
        /// The recipe window; the key that closed it goes back to the screen, which then clears the
        /// cheque and handles that key.
        /// </summary>
        private void OnRecipeRequest(object sender, RecipeRequestEventArgs e)
        {
            e.Result = FrmRecipe.ShowForm(View);
        }

        /// <summary>
        /// The prepayment window: it puts the prepayment line on the current cheque and prints it
        /// through OnPrintChequeRequest.
        /// </summary>
        private void OnPrepaymentChequeRequest(object sender, EventArgs e)
        {
            using (var frm = new FrmPrepaymentCheque(this, CurrentChequeInfo.Cheque))
                frm.ShowDialog(View);
        }
    }
}
