/*
 * Adds to the sale-cheque presenter the ability to replace a flagged row with another lot and to
 * undo that replacement. A replacement recorded in OnReplaceGoodRequest fills _replacedItems, and
 * OnUndoRequest uses one entry to restore the original row and re-reserve stock. Printing or
 * erasing the cheque empties the map, so undo only works on the open cheque. DeleteChequeItem
 * removes a row inside a delete-permission check and ends the cheque once no rows remain.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.View;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew.Presenter
{
    public class MainExtPresenter : MainPresenter
    {
        /// <summary>
        /// The constructor only hands a FrmSaleChequeExt to the base, so this cast matches it.
        /// </summary>
        private new FrmSaleChequeExt View
        {
            get { return (FrmSaleChequeExt)base.View; }
        }

        /// <summary>
        /// The key is the replacement row and the value is the original row it displaced.
        /// </summary>
        private readonly Dictionary<CHEQUE_ITEM, CHEQUE_ITEM> _replacedItems = new Dictionary<CHEQUE_ITEM, CHEQUE_ITEM>();
        public MainExtPresenter(FrmSaleChequeExt view) : base(view)
        {
            view.ReplaceGoodsRequest += OnReplaceGoodRequest;
            view.UndoRequest += OnUndoRequest;
            view.GetReplacedChequeItems += OnGetReplacedChequeItems;
        }

        /// <summary>
        /// The replacement rows that can still be undone: the screen shows them as replaced
        /// analogues.
        /// </summary>
        private void OnGetReplacedChequeItems(object sender, GetChequeItemListEventArgs e)
        {
            // Copying into a new list means callers cannot change the map.
            e.Items = new List<CHEQUE_ITEM>(_replacedItems.Keys);
        }

        protected override void OnPrintChequeRequest(PrintChequeRequestEventArgs e)
        {
            // Once the cheque is printed, its replacements can no longer be undone.
            _replacedItems.Clear();
            base.OnPrintChequeRequest(e);
        }

        private void OnReplaceGoodRequest(object sender, LotSearchingEventArgs e)
        {
            // Only rows that the view marks as bad can be replaced.
            if (!View.IsSelectedItemBad())
            {
                return;
            }
            // The search text becomes the current row's internal barcode for OnReplaceGood.
            e.Text = $"{e.CurrentChequeItem.INTERNAL_BARCODE}";
            OnReplaceGood(e, out var replacementItem);
            // A result on the same lot is not a replacement, so nothing is recorded or deleted.
            if (replacementItem != null && replacementItem.ID_LOT_GLOBAL != e.CurrentChequeItem.ID_LOT_GLOBAL)
            {
                // If the same replacement row comes back again, the first original is kept.
                if (!_replacedItems.ContainsKey(replacementItem))
                {
                    _replacedItems.Add(replacementItem, e.CurrentChequeItem);
                }
                DeleteChequeItem(e.CurrentChequeItem);
            }
        }

        protected override bool OnEraseChequeRequest(EraseChequeRequestEventArgs e)
        {
            _replacedItems.Clear();
            View.SetReplacementHintLabel();
            View.HideChequeReplacementIcon();
            return base.OnEraseChequeRequest(e);
        }

        private void OnUndoRequest(object sender, ChequeItemEventArgs e)
        {
            var item = e.ChequeItem;
            // The row index is read before any deletion so the original can go back into the same
            // place.
            var guiRowIndex = View.GetChequeGuiIndex(item);
            if (item == null) return;

            var isExist = _replacedItems.ContainsKey(item);
            if (!isExist) return;
            var originalItem = _replacedItems[item];
            new STOCK_DETAIL_BL().Reserve(originalItem.ID_LOT_GLOBAL, originalItem.QUANTITY, CurrentChequeInfo.Cheque.ID_CHEQUE_GLOBAL);
            
            AddChequeItem(originalItem, false, false, guiRowIndex);
            // This removes the original's share from the replacement row, for example 3 minus 2
            // leaves 1. A negative result is clamped to 0 below.
            item.QUANTITY = item.QUANTITY - originalItem.QUANTITY;
            if (((GarroNexBL.ReplacementStatus)item.GARRONEX_STATUS).HasFlag(GarroNexBL.ReplacementStatus.OriginalReplaced))
            {
                // Clearing OriginalReplaced and setting Original marks the row as no longer
                // standing in for another.
                item.GARRONEX_STATUS = item.GARRONEX_STATUS & ~(int)GarroNexBL.ReplacementStatus.OriginalReplaced; // Сброс флага для отмены замены
                item.GARRONEX_STATUS = item.GARRONEX_STATUS | (int)GarroNexBL.ReplacementStatus.Original;
            }
            if (item.QUANTITY < 0)
            {
                item.QUANTITY = 0;
            }


            // This reserves the reduced quantity for the replacement lot. A zero quantity is
            // reserved before the row is deleted.
            new STOCK_DETAIL_BL().Reserve(item.ID_LOT_GLOBAL, item.QUANTITY, CurrentChequeInfo.Cheque.ID_CHEQUE_GLOBAL);
            if (item.QUANTITY <= 0)
            {
                DeleteChequeItem(item);
            }

            _replacedItems.Remove(item);
        }


        private void DeleteChequeItem(CHEQUE_ITEM deletingItem)
        {
            ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.DELETE_POSITION_FROM_CHEQUE, true);
            var itemDeleteEventArgs = new ChequeItemDeleteEvent(deletingItem,
                (ushort)(CurrentChequeInfo.Cheque.CHEQUE_ITEMS.IndexOf(deletingItem) + 1));

            var chequeSource = View.GetChequeSourceList();
            DeleteItem(new DeleteChequeItemRequestEventArgs(deletingItem, chequeSource, true));

            BusinessLogicEvents.Instance.OnChequeItemDelete(this, itemDeleteEventArgs);
            // When the last row is gone, payments are cleared, the forming cheque is dropped if
            // Prisma is enabled, and the end of the cheque is raised.
            if (chequeSource.Count == 0)
            {
                CurrentChequeInfo.Cheque.ClearChequePayments();

                if (AppConfigurator.EnablePrisma)
                {
                    CHEQUE_BL.DeleteFormingCheque();
                }
                BusinessLogicEvents.Instance.OnEndCheque(this, new EndChequeEvent(CurrentChequeInfo.Cheque));
            }

            ArmSecurityManager.RestoreSecurityContext();
            CheckPayments();
        }
    }
}
