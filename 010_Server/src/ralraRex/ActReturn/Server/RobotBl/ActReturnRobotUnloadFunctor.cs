/*
 * Picks an act's return items out of a stock robot after the user confirms, blocking the UI with a
 * modal form until the robot's pick-complete event arrives. The event handler maps the robot's
 * result onto the block form's DialogResult, closes the form and unsubscribes itself.
 * UnloadFromRobot reads that result to choose between success, abort, a repeat of the unload, or
 * correcting the act. Both forms are fields, so they are reused across calls, including repeats.
 */
using System.Linq;
using System.Windows.Forms;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Client.Form;
using ralraRex.StockRobot.Common.Events;

namespace ralraRex.ActReturn.Server.RobotBl
{
    public class ActReturnRobotUnloadFunctor
    {
       private readonly RobotBlockForm _frmBlock = new RobotBlockForm();
       private FrmRobotCorrectOrUnload _frmRobotCorrectOrUnload = new FrmRobotCorrectOrUnload(true);

       /// <summary>
       /// Returns true when no item is in a robot store, when the pick succeeds, or when a failed
       /// pick leaves nothing to correct. The repeat argument is not read here.
       /// </summary>
       public bool UnloadFromRobot(ActReturnToContractor actReturnToContractor, bool repeat)
       {
           var itemList = ActReturnRobotBl.RobotPickReturnToContractorItems(actReturnToContractor);
           var containsRobotItems = itemList.Any(item => RobotManager.Instance.IsStockRobot(item.ID_STORE));
           if (containsRobotItems)
           {
               if (MessageBox.Show(@"Выгрузить из робота?", @"Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return false;
               // The block form's handle is created first, so the completion handler marshals to this
               // thread and runs only once the block form's modal loop is pumping.
               var blockFormHandle = _frmBlock.Handle;
               // Subscribed before the pick starts so a completion raised during RobotPickItem is
               // not missed.
               StockRobotEvents.Instance.StockRobotPickCompleteEvent += OnStockRobotPickCompleteEvent;
               ActReturnRobotBl.RobotPickItem(itemList, actReturnToContractor);
               
               var blockResult = _frmBlock.ShowDialog();
               // Ignore comes only from the no-free-cells result.
               if (blockResult == DialogResult.Ignore) return false;

               if(blockResult != DialogResult.OK)
               {
                   var itemsToCorrect = ActReturnRobotBl.ItemsToCorrect(actReturnToContractor);
                   if (itemsToCorrect.Count != 0)
                   {
                       var uploadResult = _frmRobotCorrectOrUnload.ShowDialog();

                       // OK repeats the whole unload, including the confirmation prompt and a
                       // fresh subscription.
                       if (uploadResult == DialogResult.OK)
                           return UnloadFromRobot(actReturnToContractor, true);
                       if (uploadResult == DialogResult.Retry)
                       {
                           // Retry corrects the act with the remaining items instead of unloading,
                           // and still returns false.
                           ActReturnRobotBl.CorrectActReturn(actReturnToContractor, itemsToCorrect);
                           return false;
                       }
                       return false;
                   }
               }
           }
           return true;
       }

       private void OnStockRobotPickCompleteEvent(object sender, StockRobotPickCompleteEventArgs e)
       {
           // Marshals itself onto the form's thread. If the form is disposed, handling continues
           // on the raising thread.
           if (_frmBlock.IsDisposed == false && _frmBlock.InvokeRequired)
           {
               _frmBlock.Invoke(new System.EventHandler<StockRobotPickCompleteEventArgs>(OnStockRobotPickCompleteEvent), new object[] { sender, e });
               return;
           }

           // The order of checks matters: no free cells wins first, then an empty order list gives
           // Cancel even when the result type is Success.
           if (e.ResultType == ralraRex.StockRobot.Common.Enum.PickOrderResultType.HaveNoFreeCellsForPickedItems)
           {
               _frmBlock.DialogResult = DialogResult.Ignore;
           }
           else if (e.OrderList.Count == 0)
           {
               _frmBlock.DialogResult = DialogResult.Cancel;
           }
           else if(e.ResultType == ralraRex.StockRobot.Common.Enum.PickOrderResultType.Success)
           {
               _frmBlock.DialogResult = DialogResult.OK;
           }
           else if (_frmBlock.DialogResult != DialogResult.OK)
           {
               _frmBlock.DialogResult = DialogResult.Cancel;
           }

           _frmBlock.Close();

           StockRobotEvents.Instance.StockRobotPickCompleteEvent -= OnStockRobotPickCompleteEvent;
       }
    }
}
