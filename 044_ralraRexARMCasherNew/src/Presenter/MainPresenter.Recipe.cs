using System;
using System.Linq;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.RetailRecipe;
using ralraRex.ARMCasherNew.View;

namespace ralraRex.ARMCasherNew.Presenter
{
    /// <summary>
    /// Sales screen presenter: the windows the screen opens for a preferential (ДЛС) recipe (F2) and
    /// for a prepayment cheque; the electronic recipe of the cheque (Ctrl+E binds the internet
    /// order's recipe as an issued deposited cheque does, Alt+F8 confirms the recipe of a line).
    /// </summary>
    public partial class MainPresenter
    {
        partial void SubscribeRecipeRequests()
        {
            View.RecipeRequest += OnRecipeRequest;
            View.PrepaymentChequeRequest += OnPrepaymentChequeRequest;
            View.ShowGoodsRetailRecipeRequest += OnShowGoodsRetailRecipeRequest;
            View.RetailRecipeConfirmEvent += OnRetailRecipeConfirmEvent;
        }

        /// <summary>
        /// The electronic recipe of the cheque's internet order is bound to the cheque with the
        /// lots the cheque has for it (as DepositChequePresenter does when the cheque is issued).
        /// </summary>
        protected void OnShowGoodsRetailRecipeRequest(object sender, EventArgs e)
        {
            if (!RetailRecipeManager.AllowByLicense(true))
                return;
            if (DepositChequePresenter.BindRetailRecipeToCheque(CurrentChequeInfo.Cheque))
                RefreshView(true);
        }

        /// <summary>
        /// The lines of the current line's electronic recipe are sold under it: the recipe service
        /// gets the sale (RetailRecipeManager.UpsertRetailRecipeSaleForChequeItems).
        /// </summary>
        private void OnRetailRecipeConfirmEvent(object sender, ChequeItemEventArgs e)
        {
            CHEQUE_ITEM item = e.ChequeItem;
            if (item == null || item.RecipeAndItemPair == null || !RetailRecipeManager.AllowByLicense(true))
                return;
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            CHEQUE_ITEM[] recipeItems = cheque.CHEQUE_ITEMS
                .Where(i => i.RecipeAndItemPair != null && i.RecipeAndItemPair.Recipe == item.RecipeAndItemPair.Recipe)
                .ToArray();
            RetailRecipeManager.UpsertRetailRecipeSaleForChequeItems(cheque, true, recipeItems);
            RefreshView(false);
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
