/*
 * Drives the side panels of the cheque form. It fills the recommendations table and writes a
 * user-log entry listing what was shown. When the current cheque row changes, it loads
 * replacements for that goods item on a worker task and binds them back on the UI thread, or binds
 * promotion details instead, depending on a config flag. Double-clicking a replacement raises
 * ReplaceCurrentItem with the current cheque item and the chosen stock row. Logo clicks request
 * lot searches with fixed filters. Removing the last cheque row resets loyalty messages, personal
 * additions and the cheque.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Client;

namespace ralraRex.ARMCasherNew
{
	public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
	{
        #region Properties

        /// <summary>
        /// Обновление рекомендаций
        /// </summary>
        public void UpdateRecommendations(IEnumerable<ralraRex.ARMBusinessLogic.Interfaces.RecomendationForSorting> obj)
        {
            // The call may come from other threads, so it is re-posted asynchronously to the UI
            // thread and returns at once; the caller never waits for the table update.
            if (InvokeRequired)
            {
                Action<IEnumerable<ralraRex.ARMBusinessLogic.Interfaces.RecomendationForSorting>> a = (arg) => UpdateRecommendations(arg);
                BeginInvoke(a, obj);
                return;
            }
            // Materialised once because the items are walked several times below and are marked in
            // place through ShownPosition.
            IEnumerable<ralraRex.ARMBusinessLogic.Interfaces.RecomendationForSorting> list = obj.ToArray();

            // Row 2 of the layout holds the recommendations table; height 0 hides it. The height
            // is 32 whenever any item arrives, including items with Show false.
            tableLayoutChequeItem.RowStyles[2].Height = list.Any() ? 32 : 0;

            var sortManager = new GOODS_GROUP_SORT_MANAGER(EGoodsGroupSortType.Manual);
            // Visible items are grouped by type string, and each group is de-duplicated and passed
            // to the manual sort manager. Groups are then ordered: "Персональная" first (key
            // Int32.MinValue), other groups by descending AddedNumber of their first item (key
            // MaxValue minus it), and empty groups last. The groups are then flattened. Example:
            // AddedNumber 5 gives key MaxValue-5, which ranks before a group with AddedNumber 2.
            var sortedRecommendations = list.Where(x => x.Recommendation.Show).GroupBy(x => x.Recommendation.RecommendationTypeString).
                Select(x => sortManager.Sort(x.Distinct().Where(y=>y.Recommendation.Show).ToArray(), (goods, sorted) => goods.Where(g => !sorted.Any(s => s.ID_GOODS == g.ID_GOODS)), false)).ToList().
                OrderBy(x => x.Any() ? (x.First().Recommendation.RecommendationTypeString == "Персональная" ? Int32.MinValue : Int32.MaxValue - x.First().AddedNumber) : Int32.MaxValue).SelectMany(x => x).ToArray();

            // The reset comes first so that items filtered out above end with -1, which keeps them
            // out of the log below.
            foreach (var rec in list) // Отметить все рекомендации как не отображаемые
                rec.ShownPosition = -1;

            int shownPosition = 1; // Последовательная нумерация

            // Each sorted item is matched back to the list by Id, so the numbering 1, 2, 3 follows
            // the display order.
            foreach (var rec in sortedRecommendations) // Отметить отображаемые
            {
                var showRec = list.First(x => x.Id == rec.Id);
                showRec.ShownPosition = shownPosition++;
            }

            // The table binds the inner Recommendation objects in the same order as the numbers
            // just assigned.
            armTableRecommendations.DataSource = sortedRecommendations.Select(x => x.Recommendation).ToArray();

            // Rebuilds the display order from the list, keeping only the numbered items.
            var shown = list.OrderBy(x => x.ShownPosition == -1 ? Int32.MaxValue : x.ShownPosition)
                .Where(x => x.ShownPosition != -1).ToArray();

            // Builds a tagged text fragment by plain appends. Types other than the two handled in
            // the switch leave recommendation_type empty.
            StringBuilder sb = new StringBuilder();
            sb.Append("<recommendations>");
            foreach (var rec in shown)
            {
                var recomendation = rec.Recommendation;
                sb.Append("<recommendation>");
                if (rec.ShownPosition != -1)
                {
                    sb.Append("<visible_number>");
                    sb.Append(rec.ShownPosition);
                    sb.Append("</visible_number>");
                }
                sb.Append("<goods_code>");
                sb.Append(recomendation.Code);
                sb.Append("</goods_code>");
                sb.Append("<max_lot_price>");
                sb.Append(recomendation.Price);
                sb.Append("</max_lot_price>");
                sb.Append("<sum_lot_quantity>");
                sb.Append(recomendation.Quantity);
                sb.Append("</sum_lot_quantity>");
                sb.Append("<recommendation_type>");
                switch (recomendation.RecommendationType)
                {
                    case ralraRex.Interfaces.RecommendationType.BestGoodsRecially: sb.Append("Get.Bestoffers"); break;
                    case ralraRex.Interfaces.RecommendationType.TogetherGoodsRecially: sb.Append("Get.GoodsToGoods"); break;
                }
                sb.Append("</recommendation_type>");
                // Only TogetherGoodsRecially entries add accelerator_goods_code, taken from
                // CodeTo.
                if(recomendation.RecommendationType == ralraRex.Interfaces.RecommendationType.TogetherGoodsRecially)
                {
                    sb.Append("<accelerator_goods_code>");
                    sb.Append(recomendation.CodeTo);
                    sb.Append("</accelerator_goods_code>");
                }
                sb.Append("</recommendation>");
            }
            sb.Append("</recommendations>");

            // Each update writes one user-log entry recording the user, contractor and cash
            // register, with the fragment above as its comment.
            var log = new ARMBusinessLogic.USER_LOG()
            {
                DATE = DateTime.Now,
                ID_USER_GLOBAL = SecurityContextEx.Context.User.Id_user_global.ToString(),
                USER_FULL_NAME = SecurityContextEx.Context.User.Full_name,
                ID_CONTRACTOR_GLOBAL = ARMCasher.BusinessLogic.DataSyncBL.Instance.ContractorSelf.ID_CONTRACTOR_GLOBAL,
                ID_CASH_REGISTER = AppConfigManager.IdCashRegister,
                COMMENT = sb.ToString().TrimEnd(new char[] { ',', ' ', }),
                CODE_OP = "MindboxRecomendation",
                ID_USER_LOG_GLOBAL = Guid.NewGuid()
            };

            ARMLogger.Info(log);
        }

		#endregion

		#region Controls


		/// <summary>
		/// Замена позиции чека по двойному нажатию
		/// </summary>
		private void grdReplacement_ReplaceItemOnDoubleClick(object sender, EventArgs e)
		{
			// There is nothing to replace when no replacement row is selected.
			if (this.grdReplacement.DataGridView.CurrentRow == null)
			{
				return;
			}

			STOCK_DETAIL replacementStock = (STOCK_DETAIL)this.grdReplacement.DataGridView.CurrentRow.DataBoundItem;
			CHEQUE_ITEM currentChequeItem = GetCurrentChequeItem();

            ralraRex.ARMCasherNew.View.ChequeItemReplacementEventArgs ev = new ralraRex.ARMCasherNew.View.ChequeItemReplacementEventArgs(currentChequeItem, replacementStock);
            // The event is copied to a local so the null check and the call see the same delegate.
            // With no subscribers, only the trace lines are written.
            ralraRex.ARMCasherNew.View.ChequeItemReplacmentEventHandler handler = ReplaceCurrentItem;
            ARMLogger.Trace(string.Format("Замена позиции чека {0} на {1}", currentChequeItem.GOODS_NAME, replacementStock.GOODS_NAME));
            if (handler != null)
                handler(this, ev);
            ARMLogger.Trace(string.Format("Замена позиции чека завершена"));
		}

		/// <summary>
		/// Смена текущей строки в гриде позиций чека
		/// </summary>
		private void grdChequeItems_BindingSource_CurrentChanged(object sender, EventArgs e)
		{
			// Detached while the handler runs and reattached at its end, so any CurrentChanged
			// raised meanwhile is not handled re-entrantly.
			grdChequeItems.BindingSource.CurrentChanged -= this.grdChequeItems_BindingSource_CurrentChanged;
            // Cancelling the previous token drops a still-pending continuation for an earlier row,
            // so a slow lookup cannot overwrite the replacements for the row now selected.
            if (_cancellationTokenSource != null)
                _cancellationTokenSource.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;
			if (grdChequeItems.BindingSource.Count > 0)
			{
				var currentItem = grdChequeItems.BindingSource.Current as CHEQUE_ITEM;

				ucKizGrid.SetChequeItem(currentItem);

				if (currentItem != null)
				{
					var detail = new STOCK_DETAIL
					{
						ID_GOODS = currentItem.ID_GOODS,
						MARGIN_BONUS = currentItem.MARGIN_BONUS
					};
					if (!AppConfigurator.AptekaInProapteka)
					{
                        // The lookup runs on the thread pool. The continuation runs only if the
                        // lookup completed without fault and the token is not cancelled, on the UI
                        // context captured here.
                        Task.Factory.StartNew(() => _replacementBl.ListReplacements(detail, grdChequeItems.DataSource as List<CHEQUE_ITEM>))
                            .ContinueWith(
								t => {
                                    // Keeps replacements whose ACCESSIBLE is at least the current
                                    // item's; an empty result binds null so the grid shows
                                    // nothing.
                                    var replacements = t.Result.Where(x => x.ACCESSIBLE >= currentItem.ACCESSIBLE).ToList();
                                    grdReplacement.DataSource = replacements.Count == 0 ? null : replacements;
                                }, 
								token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
					}
					else
					{
						// Under this setting, promotions are shown in place of replacements.
						RefreshPromotions();
					}
				}
				else
				{
					// The current object is not a CHEQUE_ITEM, so the replacement grid is cleared.
					grdReplacement.DataSource = null;
				}
			}
			else
			{
                ucKizGrid.SetChequeItem(null);
			}

			grdChequeItems.BindingSource.CurrentChanged += this.grdChequeItems_BindingSource_CurrentChanged;
		}

		private void RefreshPromotions()
		{
			// Without a selected promotion, the grid keeps its current contents.
			if (SelectedPromotion != null)
			{
				SelectedPromotion.Promotions.ForEach(x =>
				{
					// Sets the display name for additions and substitutions; other types keep the
					// name they already had.
					if (x.Type1 == ralraRex.ARMBusinessLogic.PROMOTION_ITEM.EType1.Add)
						x.StockDetail.PROMOTION_TYPE_NAME = ralraRex.ARMBusinessLogic.Promotion.PROMOTION_ADDITION_NAME;
					else if (x.Type1 == ralraRex.ARMBusinessLogic.PROMOTION_ITEM.EType1.Substitute)
						x.StockDetail.PROMOTION_TYPE_NAME = ralraRex.ARMBusinessLogic.Promotion.PROMOTION_SUBSTITUTE_NAME;
				});
				// Bound as a lazy projection of the stock details of the promotion items.
				grdReplacement.DataSource = SelectedPromotion.Promotions.Select(x => x.StockDetail);
			}
		}

        private void ProaptekaExists(object sender, EventArgs e)
        {
            // May be raised off the UI thread; Invoke blocks the caller until the logo panel is
            // shown.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ProaptekaExists), sender, e);
                return;
            }
            panelLogo.Visible = true;
        }
        private void pictureBoxLogoCoin_Click(object sender, EventArgs e)
        {
            // Each logo opens a lot search filtered to its own lot type; the other arguments are
            // the same for all three logos.
            OnLotSearchingRequest(false, false, true, new FilterLot(LotType.Coin, true), null);
        }

        private void pictureBoxLogoMyHealth_Click(object sender, EventArgs e)
        {
            OnLotSearchingRequest(false, false, true, new FilterLot(LotType.MainHealth, true), null);
        }

        private void pictureBoxLogoProapteka_Click(object sender, EventArgs e)
        {
            OnLotSearchingRequest(false, false, true, new FilterLot(LotType.ProAptekaOffer, true), null);
        }

        private void DataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Any added row removes the goods-of-the-day banner.
            ClearBannerGoodsDay();
        }

        private void DataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            var count = GetChequeSourceList().Count;

            if (count == 0)
            {
                // The banner is restored unless F9 is held at this moment, read from WPF keyboard
                // state.
                if (!System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.F9))
                {
                    AddBannerGoodsDay(sender, e);
                }

                HideLoyaltyMessages();

                // On an empty cheque, personal additions are cleared and the erase request is
                // raised with false.
                Promotion.ClearPersonalAdditions();
                OnEraseChequeRequest(false);
            }
        }
        #endregion
    }
}
