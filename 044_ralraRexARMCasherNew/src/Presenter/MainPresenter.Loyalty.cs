namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using ralraRex.ARMBusinessLogic;
    using ralraRex.ARMCasher.BusinessObjects;
    using ralraRex.ARMCommon.Log;
    using ralraRex.ARMUtils;
    using ralraRex.ARMCasherNew.Forms;
    using ralraRex.Discount2.BusinessObjects;
    using ralraRex.Hosts;
    using ralraRex.Loyalty;
    #endregion

    /// <summary>
    /// Sales screen presenter: what happens just before the payment (the goods offered with the
    /// cheque, the bonuses of the bonus card) and the points of the loyalty programmes.
    /// </summary>
    public partial class MainPresenter
    {
        /// <summary>
        /// Before the payment the cashier is reminded of the goods offered with the cheque lines
        /// (the additions of the promotions; null — those on the screen) that are not on the
        /// cheque. True — the cashier goes back to the cheque and the payment stops.
        /// </summary>
        protected virtual bool ShowSales(List<Promotion> promotions)
        {
            promotions = promotions ?? View.PromotionList;
            if (promotions == null)
                return false;

            CHEQUE cheque = CurrentChequeInfo.Cheque;
            List<string> offered = promotions.SelectMany(p => p.Additions)
                .Where(a => a.StockDetail != null && !cheque.CHEQUE_ITEMS.Any(i => i.ID_GOODS_GLOBAL == a.StockDetail.ID_GOODS_GLOBAL))
                .Select(a => a.StockDetail.GOODS_NAME)
                .Distinct()
                .ToList();
            if (offered.Count == 0)
                return false;

            string text = "Предложите покупателю:" + Environment.NewLine + string.Join(Environment.NewLine, offered)
                + Environment.NewLine + Environment.NewLine + "Вернуться к чеку?";
            return MessageBox.Show(View, text, "Акции", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        /// <summary>
        /// The bonus card of the cheque pays part of it with its bonuses: the cashier enters how
        /// many (at most what the card has and the cheque costs); the number goes to the discount
        /// calculation as the card's parameter. True — the cashier cancelled: no payment.
        /// </summary>
        protected bool ProcessBonus()
        {
            DISCOUNT2_CARD_POLICY card = FindBonusCard();
            if (card == null)
                return false;

            decimal available = Math.Floor(Math.Min(card.BONUS_SUMM, CurrentChequeInfo.Cheque.SUMM + card.BONUS_REMOVE));
            if (available <= 0)
                return false;

            var param = new SpecialDiscountParam
            {
                NAME = string.Format("Списать бонусов (доступно {0:0})", available),
                Value = new SpecialDiscountParamInt { Value = (int)card.BONUS_REMOVE }
            };
            using (var form = new FrmDiscountParamQuery(param))
            {
                if (form.ShowDialog(View) != DialogResult.OK)
                    return true;
            }

            int used = (int)Math.Max(0m, Math.Min(param.DecimalValue ?? 0m, available));
            card.BONUS_REMOVE = used;
            card.SpecialDiscountParam = used > 0
                ? new SpecialDiscountParam { NAME = param.NAME, Value = new SpecialDiscountParamInt { Value = used } }
                : null;
            ApplyDiscount();
            RefreshView(true);
            CheckPayments();
            return false;
        }

        /// <summary>
        /// The bonus cards of the cheque pay nothing with their bonuses (before another card
        /// comes, the discount is counted without them).
        /// </summary>
        protected void ProcessBonusSetAsNoUseBonus()
        {
            foreach (DISCOUNT2_CARD_POLICY card in CurrentChequeInfo.DiscountCardList.Where(c => c.IS_BONUS))
            {
                card.BONUS_REMOVE = 0m;
                card.SpecialDiscountParam = null;
            }
        }

        /// <summary>
        /// The points each loyalty programme of the cheque writes off for it: the discount of the
        /// programme's card.
        /// </summary>
        protected List<KeyValuePair<ILoyaltyProgram, decimal>> LoyaltyDebets()
        {
            return CurrentChequeInfo.Cheque.LoyaltyPrograms.Values
                .Select(lp => new KeyValuePair<ILoyaltyProgram, decimal>(lp, (lp.GetLoyaltyCard() as LoyaltyCard)?.DiscountSum ?? 0m))
                .ToList();
        }

        /// <summary>
        /// Before the print each programme writes its points off for the cheque (in the cheque's
        /// transaction) and its card shows them as written off. The points per programme are
        /// returned for the charge after the print.
        /// </summary>
        protected Dictionary<ILoyaltyProgram, decimal> LoyaltyProgramsDebetProceed()
        {
            var debets = new Dictionary<ILoyaltyProgram, decimal>();
            foreach (KeyValuePair<ILoyaltyProgram, decimal> debet in LoyaltyDebets())
            {
                debet.Key.Debit(CurrentChequeInfo.Cheque, debet.Value);
                var card = debet.Key.GetLoyaltyCard() as LoyaltyCard;
                if (card != null)
                    card.BONUS_REMOVE = debet.Value;
                debets[debet.Key] = debet.Value;
                ARMLogger.Info(string.Format("Программа лояльности \"{0}\": списание {1:0.##}", debet.Key.Name, debet.Value));
            }
            return debets;
        }

        /// <summary>
        /// After the print each programme charges its points for the cheque and its card gets what
        /// was charged; its balance becomes the old one less the written-off and plus the charged
        /// points.
        /// </summary>
        protected void LoyaltyProgramsChargeProceed(Dictionary<ILoyaltyProgram, decimal> debets, bool isOnline)
        {
            foreach (KeyValuePair<ILoyaltyProgram, decimal> debet in debets)
            {
                debet.Key.Charge(CurrentChequeInfo.Cheque);
                var card = debet.Key.GetLoyaltyCard() as LoyaltyCard;
                if (card == null)
                    continue;
                card.BONUS_ADDED = card.AcquiredBalanceChange ?? 0m;
                card.BONUS_SUMM = card.BONUS_SUMM - debet.Value + card.BONUS_ADDED;
                ARMLogger.Info(string.Format("Программа лояльности \"{0}\": начислено {1:0.##}, баланс {2:0.##}{3}",
                    debet.Key.Name, card.BONUS_ADDED, card.BONUS_SUMM, isOnline ? " (электронный чек)" : string.Empty));
            }
        }
    
        /// <summary>
        /// The lgota recipe window, when a goods line asked for it (needToShowGoodsLgotaRecipe):
        /// the flag is cleared and the window shown.
        /// </summary>
        public void ShowGoodsLgotaRecipeRequestFormIfNeeded()
        {
            if (!needToShowGoodsLgotaRecipe)
                return;
            needToShowGoodsLgotaRecipe = false;
            ShowGoodsLgotaRecipeForm();
        }

        /// <summary>
        /// The cashier enters the lgota recipe (Ctrl+R): confirmed, it is created in the recipe
        /// service and the cheque is sold under it; a recipe the regional service refused stays in
        /// the window with the fields it named.
        /// </summary>
        protected void ShowGoodsLgotaRecipeForm()
        {
            using (var form = new FrmLgotaRecipe())
            {
                form.Confirm += (sender, e) =>
                {
                    BarcodeRecipe recipe = form.Recipe;
                    try
                    {
                        LgotaRecipeManager.CreateRecipe(recipe);
                    }
                    catch (LgotaRecipeWasNotUploadedException ex)
                    {
                        form.SetErrors(ex.Payload);
                        UtilsArm.ShowMessageExclamationOK(ex.Message, "Льготный рецепт");
                        return;
                    }
                    CurrentChequeInfo.Cheque.LGOTA_RECIPE_SERIA_NUMBER = LgotaRecipeServiceUtils.ConcatSeriaNumber(recipe.Seria, recipe.Number);
                    form.DialogResult = DialogResult.OK;
                };
                if (form.ShowDialog(View) == DialogResult.OK)
                    RefreshView(true);
            }
        }
    }
}
