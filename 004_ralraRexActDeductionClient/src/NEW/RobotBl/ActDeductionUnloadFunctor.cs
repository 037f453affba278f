/*
 * Unloads a write-off act's items from a stock robot and waits on a modal block form until the
 * robot reports the pick result. UnloadFromRobot sends the pick order, then blocks in the form's
 * dialog loop. OnStockRobotPickCompleteEvent turns the robot's result into the form's DialogResult
 * and closes the form, which hands control back to UnloadFromRobot. A partial result can lead to
 * an operator choice: retry the unload without asking again, or correct the movement. Both forms
 * are fields, so each call and each retry reuses the same instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Client.Form;
using ralraRex.StockRobot.Common.Events;

namespace ralraRex.ActDeduction.Client.NEW.RobotBl
{
    class ActDeductionUnloadFunctor
    {
        /// <summary>
        /// Shown modally while the robot works, and closed only by the pick-complete handler; its
        /// DialogResult carries the robot's outcome back to UnloadFromRobot.
        /// </summary>
        private readonly RobotBlockForm _frmBlock = new RobotBlockForm();
        private readonly FrmRobotCorrectOrUnload _frmRobotCorrectOrUnload = new FrmRobotCorrectOrUnload(true);

        /// <summary>
        /// Returns true when nothing has to come from a robot store or the unload finished, and
        /// false when the operator declines, the robot cancels, or items are left to correct.
        /// repeat is true only on the internal retry, so the confirmation is asked once per unload.
        /// </summary>
        public bool UnloadFromRobot(ACT_DEDUCTION actDeduction, bool repeat)
        {
            List<ACT_DEDUCTION_ITEM> items = ActDeductionRobotBl.RobotPickActDeductionItems(actDeduction);
            // Only items whose store is a stock robot matter; if there are none, the method skips
            // straight to returning true.
            bool storeItems = items.Any(item => RobotManager.Instance.IsStockRobot((long) item.ID_STORE));
            if (storeItems)
            {
                if (!repeat)
                {
                    if (
                        MessageBox.Show(string.Format("Выгрузить из робота?"), string.Format("Вопрос"),
                                       MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }

                // The block form's handle is created first, so the completion handler marshals to this
                // thread and runs only once the block form's modal loop is pumping.
                IntPtr blockFormHandle = _frmBlock.Handle;
                // Subscribed only when a pick is sent, including recursive retries; the handler
                // unsubscribes when the pick-complete event arrives.
                StockRobotEvents.Instance.StockRobotPickCompleteEvent += OnStockRobotPickCompleteEvent;
                ActDeductionRobotBl.RobotPickItem(items, actDeduction);

                // Blocks here until the pick-complete handler sets a DialogResult and closes the
                // form.
                DialogResult result = _frmBlock.ShowDialog();

                // Ignore comes from the handler when the robot reported Cancel, so the unload is
                // abandoned with nothing to correct.
                if (result == DialogResult.Ignore)
                {
                    return false;
                }

                // OK falls through to true; any other result (Cancel) means the pick was empty or
                // incomplete, so the act is checked for items still to correct.
                if (result != DialogResult.OK)
                {
                    List<ACT_DEDUCTION_ITEM> correctItems = ActDeductionRobotBl.ItemsToCorrect(actDeduction);

                    // If the pick was incomplete but nothing is left to correct, the method still
                    // returns true.
                    if (correctItems.Count != 0)
                    {
                        DialogResult res = _frmRobotCorrectOrUnload.ShowDialog();

                        if (res == DialogResult.OK)
                        {
                            // Retries with repeat set to true, which skips the confirmation and
                            // subscribes the handler again for the new pick.
                            return UnloadFromRobot(actDeduction, true);
                        }

                        if (res == DialogResult.Retry)
                        {
                            // Retry on this form means correct the movement for the remaining
                            // items instead of unloading them, and the call still reports failure.
                            ActDeductionRobotBl.CorrectMovement(actDeduction, correctItems);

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
            // The event can be raised off the UI thread, so the call is re-posted to the form's
            // thread and this pass returns at once.
            if (!_frmBlock.IsDisposed && _frmBlock.InvokeRequired)
            {
                _frmBlock.Invoke(new EventHandler<StockRobotPickCompleteEventArgs>(OnStockRobotPickCompleteEvent),
                                 new object[] {sender, e});
                return;
            }

            // Result mapping: Cancel gives Ignore; an empty order list gives Cancel; Complete
            // gives OK; any other result gives Cancel unless OK was already set.
            if (e.ResultType == ralraRex.StockRobot.Common.Enum.PickOrderResultType.Cancel)
            {
                _frmBlock.DialogResult = DialogResult.Ignore;
            }
            else
                if (e.OrderList.Count == 0)
                {
                    _frmBlock.DialogResult = DialogResult.Cancel;
                }
                else
                    if (e.ResultType == ralraRex.StockRobot.Common.Enum.PickOrderResultType.Complete)
                    {
                        _frmBlock.DialogResult = DialogResult.OK;
                    }
                    else
                        if (_frmBlock.DialogResult != DialogResult.OK)
                        {
                            _frmBlock.DialogResult = DialogResult.Cancel;
                        }

            _frmBlock.Close();

            // Unsubscribing after each result keeps later robot events from closing the form
            // during a different unload.
            StockRobotEvents.Instance.StockRobotPickCompleteEvent -= OnStockRobotPickCompleteEvent;
        }
    }
}
