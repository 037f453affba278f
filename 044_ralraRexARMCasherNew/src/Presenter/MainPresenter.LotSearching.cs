namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using ralraRex.ARMBusinessLogic;
    using ralraRex.ARMCasher.BusinessObjects;
    using ralraRex.ARMCasherNew.Controls;
    using ralraRex.ARMCasherNew.View;
    using ralraRex.MetaData.Extensions.UI;
    #endregion

    /// <summary>
    /// Sales screen presenter: the goods search of the screen (typed or scanned text, the lots
    /// window) and the replacement of a cheque line by another lot.
    /// </summary>
    public partial class MainPresenter
    {
        private void SubscribeLotSearching()
        {
            View.LotSearchingRequest += OnLotSearchingRequest;
        }

        /// <summary>
        /// The search field of the screen: with the marking panel open the scanned code is taken
        /// off the line or sets its split quantity; the goods-of-the-day banner gets the lots of
        /// its goods; a scanned discount card goes on the cheque; else the lot found (one lot
        /// scanned — at once, otherwise chosen in the lots window) is added to the cheque.
        /// </summary>
        private void OnLotSearchingRequest(object sender, LotSearchingEventArgs e)
        {
            switch (e.Operation)
            {
                case FlyoutPanelOperation.DeleteKizByScan:
                    DeleteKiz(e.Text, e.Bytes);
                    return;
                case FlyoutPanelOperation.ChooseDisassemledKizByScanForSetQuantity:
                    SetDisassemledKizCount(e.Text, e.Bytes);
                    return;
            }

            var goodsDay = e as LotSearchingGoodsDayEventArgs;
            if (goodsDay != null)
            {
                var goodsDaySelector = new LotSelector();
                goodsDaySelector.SetFilter(null, CurrentChequeInfo.Cheque, goodsDay.IdGoods);
                goodsDay.StockDetailList = goodsDaySelector.List;
                return;
            }

            if (IsGoodsAddingBlocked)
                return;

            if (e.IsDiscountCard && !string.IsNullOrWhiteSpace(e.Text) && FindAndAddSvyaznoyDiscountCard(e.Text.Trim()))
            {
                ApplyDiscount();
                RefreshView(true);
                View.PerformSafely(() => View.ClearSearch());
                return;
            }

            STOCK_DETAIL stockDetail = SelectLot(e);
            if (stockDetail == null)
                return;

            e.SelectedStockDetail = stockDetail;
            CHEQUE_ITEM chequeItem = CreateChequeItemByStockDetail(1m, stockDetail);
            if (chequeItem != null && AddChequeItem(chequeItem, !e.IsKeyboardScannerInput, false, e.Position))
                e.AddedChequeItem = chequeItem;
            View.PerformSafely(() => View.ClearSearch());
        }

        /// <summary>
        /// The lot for the search text: a single lot with stock found by a scanned code is taken at
        /// once; otherwise the cashier chooses in the lots window (null — nothing chosen).
        /// </summary>
        private STOCK_DETAIL SelectLot(LotSearchingEventArgs e)
        {
            var lotSelector = new LotSelector();
            if (e.FilterLot != null)
                lotSelector.FilterLot = e.FilterLot;
            lotSelector.SetFilter(e.Text, CurrentChequeInfo.Cheque);

            List<STOCK_DETAIL> lots = lotSelector.List == null ? new List<STOCK_DETAIL>() : lotSelector.List.ToList();
            if (e.IsKeyboardScannerInput && lots.Count == 1 && lots[0].ACCESSIBLE > 0)
                return lots[0];

            if (FrmLotsSelect.ShowDialog(this, lotSelector, e.SetFocusOnAnalog, CurrentChequeInfo.Cheque) != DialogResult.OK)
                return null;
            return lotSelector.CurrentStockDetail;
        }

        /// <summary>
        /// Replaces the line e.CurrentChequeItem by a lot the cashier chooses for the search text:
        /// the chosen lot takes the line's quantity (a line of that lot already on the cheque grows
        /// by it) and is marked as the replacement. The original line stays for the caller to take
        /// off. replacementItem — the line that took the quantity (null — nothing chosen).
        /// </summary>
        protected void OnReplaceGood(LotSearchingEventArgs e, out CHEQUE_ITEM replacementItem)
        {
            replacementItem = null;
            CHEQUE_ITEM original = e.CurrentChequeItem;
            STOCK_DETAIL stockDetail = SelectLot(e);
            if (original == null || stockDetail == null || stockDetail.ID_LOT_GLOBAL == original.ID_LOT_GLOBAL)
                return;

            CHEQUE cheque = CurrentChequeInfo.Cheque;
            CHEQUE_ITEM existing = cheque.CHEQUE_ITEMS.FirstOrDefault(i => i != original && i.ID_LOT_GLOBAL == stockDetail.ID_LOT_GLOBAL);
            if (existing != null)
            {
                decimal accessible = stockDetailBl.GetAccessible(existing.ID_LOT_GLOBAL, cheque.ID_CHEQUE_GLOBAL);
                if (!SetGoodsCount(existing, existing.QUANTITY + original.QUANTITY, accessible, true))
                    return;
                replacementItem = existing;
            }
            else
            {
                CHEQUE_ITEM chequeItem = CreateChequeItemByStockDetail(original.QUANTITY, stockDetail);
                if (chequeItem == null || !AddChequeItem(chequeItem, false, false, cheque.CHEQUE_ITEMS.IndexOf(original)))
                    return;
                replacementItem = chequeItem;
            }

            replacementItem.GARRONEX_STATUS |= (int)GarroNexBL.ReplacementStatus.OriginalReplaced;
        }
    }
}
