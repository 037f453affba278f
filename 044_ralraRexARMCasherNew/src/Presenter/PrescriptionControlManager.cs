/*
 * Listens for items being added to a cheque and makes sure prescription items carry recipe
 * details. When the licensing flag is off, or the item's IN_DRUG flag is false, the item passes
 * through unchanged. Otherwise the recipe number and date are copied from a cheque line with the
 * same global goods id. If no such line exists, a dialog asks the user for them. If the dialog is
 * declined, an exception is thrown saying the position cannot be added without recipe data.
 */
using System;
using System.Linq;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;
using System.Windows.Forms;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasherNew.Presenter
{
    class PrescriptionControlManager
    {
        public IWin32Window ParentWindow { get; private set; }

        public PrescriptionControlManager(IWin32Window parentWindow)
        {
            this.ParentWindow = parentWindow;
            // Subscribes in the constructor, so every instance handles every ItemAddStart event.
            ARMCasher.BusinessLogicEvents.Instance.ItemAddStart += new EventHandler<ARMCasher.BusinessLogic.Events.ItemAddStartEvent>(ChequeItemAdding);
        }

        private void ChequeItemAdding(object sender, ARMCasher.BusinessLogic.Events.ItemAddStartEvent e)
        {
            if (!AppConfigurator.LicensedToGardelia)
                return;

            // The event is cast to ChequeItemBEvent. Another event type throws
            // InvalidCastException here.
            CHEQUE_ITEM addedChequeItem = ((ARMCasher.BusinessLogic.Events.ChequeItemBEvent)e).Item;
            if (addedChequeItem == null)
                return;

            if (addedChequeItem.IN_DRUG == false)
                return;

            CHEQUE cheque = e.CurrentCheque;
            if (cheque != null)
            {
                // Takes the first line with the same idGoodsGlobal. This may be the same product
                // added before.
                CHEQUE_ITEM existed = cheque.CHEQUE_ITEMS.FirstOrDefault(ci => ci.idGoodsGlobal == addedChequeItem.idGoodsGlobal);
                // Both a non-empty number and a set date are needed. A line with only a number
                // falls through to the dialog.
                if(existed != null
                    && !String.IsNullOrEmpty(existed.RECEPT_NO)
                    && existed.RECEPT_DATE != DateTime.MinValue)
                {
                    addedChequeItem.RECEPT_DATE = existed.RECEPT_DATE;
                    addedChequeItem.RECEPT_NO = existed.RECEPT_NO;
                    return;
                }
            }

            ARMLogger.Trace("FrmAddReceptInfo asking for recept");
            // A false result from the dialog turns into the exception below.
            if (!FrmAddReceptInfo.Show(addedChequeItem, ParentWindow))
            {
                throw new ApplicationException(
                    "Позиция не может быть добавлена. Для добавления необходимо ввести информацию о рецепте!");
            }
        }
    }
}
