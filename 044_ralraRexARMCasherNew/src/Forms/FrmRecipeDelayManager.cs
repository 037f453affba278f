/*
 * Runs a modal delay dialog for one preferential recipe, identified by the series number and date
 * given at construction. Show fills the dialog from the availability data, attaches handlers for
 * its delay and lot-selection events, and waits until it closes. On Cancel it asks the main
 * presenter to show the recipe goods request form again. It then detaches the handlers and returns
 * the chosen action, stock detail and quantity.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Presenter;

namespace ralraRex.ARMCasherNew.Forms
{
    public class FrmRecipeDelayManager
    {
        private readonly DateTime _date;
        private readonly MainPresenter _mainPresenter;
        private readonly string _seriaNumber;

        public FrmRecipeDelayManager(MainPresenter mainPresenter, string seriaNumber, DateTime date)
        {
            _mainPresenter = mainPresenter;
            _seriaNumber = seriaNumber;
            _date = date;
        }

        /// <summary>
        /// Casts the sender to FrmRecipeDelay, so this handler must only be attached to that form's
        /// event; it delays the recipe using the contact currently held by the form.
        /// </summary>
        private void DelayRecipe(object sender, EventArgs e)
        {
            var frm = (FrmRecipeDelay) sender;
            LgotaRecipeManager.DelayRecipe(_seriaNumber, _date, frm.Contact);
        }

        public Tuple<FrmRecipeDelay.RecipeDelayAction, STOCK_DETAIL, decimal> Show(string message,
            LgotaRecipeAvailable available)
        {
            using (var frm = new FrmRecipeDelay())
            {
                frm.SeriaNumber = _seriaNumber;
                frm.SetStatusText(message);
                frm.AvalilableQty = available.Available;
                frm.Contact = available.Contact;
                frm.DelayRecipe += DelayRecipe;
                frm.ShowLot += ShowLot;
                frm.ShowDialog();

                // The flag is set before the call, presumably so the presenter treats the request
                // form as needed.
                if (frm.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    _mainPresenter.needToShowGoodsLgotaRecipe = true;
                    _mainPresenter.ShowGoodsLgotaRecipeRequestFormIfNeeded();
                }

                frm.DelayRecipe -= DelayRecipe;
                frm.ShowLot -= ShowLot;

                // The values are read before the using block disposes the form.
                return Tuple.Create(frm.Action, frm.StockDetail, frm.StockDetailQuantity);
            }
        }

        private void ShowLot(object sender, ShowLotEventArgs e)
        {
            var lotSelector = new LotSelector();
            lotSelector.LgotaRecipeSeriaNumber = _seriaNumber;
            lotSelector.LgotaRecipeSaleDate = _date;
            // OK selects one unit and Yes selects the lot's whole ACCESSIBLE quantity; any other
            // result leaves the event args unchanged.
            var dialogResult = FrmLotsSelect.ShowDialog(_mainPresenter, lotSelector, false, (CHEQUE) null);
            if (dialogResult == System.Windows.Forms.DialogResult.OK ||
                dialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                e.StockDetail = lotSelector.CurrentStockDetail;

                if (dialogResult == System.Windows.Forms.DialogResult.OK) e.Quantity = 1;
                if (dialogResult == System.Windows.Forms.DialogResult.Yes) e.Quantity = e.StockDetail.ACCESSIBLE;
            }
        }
    }
}
