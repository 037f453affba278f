/*
 * Unloads an outgoing invoice's items from a stock robot and blocks the UI with a modal form until
 * the robot reports that picking is done. UnloadFromRobot subscribes
 * OnStockRobotPickCompleteEvent, starts the pick and then shows the block form. The handler sets
 * the form's DialogResult from the robot's result, closes the form and unsubscribes. That dialog
 * result decides whether the caller may go on (true) or must stop (false), or whether a correction
 * form offers a repeated unload or a correction of the invoice.
 */
using System;
using System.Collections.Generic;
using ralraRex.StockRobot;
using System.Windows.Forms;
using ralraRex.StockRobot.Common.Events;
using ralraRex.StockRobot.Client.Form;

namespace ralraRex.InvoiceOut.RobotBl
{
    public class InvoiceOutUnloadFunctor
    {
        RobotBlockForm _frmBlock = new RobotBlockForm();
        FrmRobotCorrectOrUnload _frmRobotCorrectOrUnload = new FrmRobotCorrectOrUnload(true);

        /// <summary>
        /// Returns false when the user declines, the pick is ignored, or a correction is chosen or
        /// refused, and true otherwise; repeat suppresses the confirmation question and is passed
        /// as true on the recursive retry.
        /// </summary>
        public bool UnloadFromRobot(INVOICE_OUT invoiceOut, bool repeat)
        {
            if (!RobotManager.Instance.IsStockRobot(invoiceOut.ID_STORE))
                return true;

            // Create the block form's handle first so the handler always marshals to this thread
            // and runs only once the modal loop of the block form is pumping.
            IntPtr blockFormHandle = _frmBlock.Handle;
            // The pick goes ahead only if at least one returned item is in a robot store;
            // otherwise the method falls through to true.
            List<INVOICE_OUT_ITEM> robotItems = InvoiceOutRobotBl.RobotPickInvoiceOutItems(invoiceOut);
            bool robotStoreExists = false;
            foreach (var item in robotItems)
            {
                if (RobotManager.Instance.IsStockRobot(item.ID_STORE))
                {
                    robotStoreExists = true;
                    break;
                }
            }
            if (robotStoreExists)
            {
                if (!repeat && MessageBox.Show("Выгрузить из робота?", "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;

                // Subscribed before the pick starts; the handler removes this subscription after
                // it closes the block form.
                StockRobotEvents.Instance.StockRobotPickCompleteEvent += OnStockRobotPickCompleteEvent;
                InvoiceOutRobotBl.RobotPickItem(robotItems, invoiceOut);
                var result = _frmBlock.ShowDialog();
                // Ignore comes from an ItemsIgnored result, OK from an OK result, and Cancel from
                // an empty order list or any other result.
                if (result == DialogResult.Ignore)
                {
                    return false;
                }
                else if (result != DialogResult.OK)
                {
                    // If a non-OK pick leaves nothing to correct, execution falls through to the
                    // final return of true.
                    List<INVOICE_OUT_ITEM> itemsToCorrect = InvoiceOutRobotBl.ItemsToCorrect(invoiceOut);
                    if (itemsToCorrect.Count > 0)
                    {
                        // OK in the correction form repeats the whole unload without the question;
                        // Retry applies the corrections to the invoice and returns false.
                        var res = _frmRobotCorrectOrUnload.ShowDialog();
                        if (res == DialogResult.OK)
                        {
                            return UnloadFromRobot(invoiceOut, true);
                        }
                        else if (res == DialogResult.Retry)
                        {
                            InvoiceOutRobotBl.CorrectInvoiceOut(invoiceOut, itemsToCorrect);
                            return false;
                        }
                        else
                            return false;
                    }
                }
            }
            return true;
        }

        void OnStockRobotPickCompleteEvent(object sender, StockRobotPickCompleteEventArgs e)
        {
            // A completion raised on another thread is re-posted to the block form's thread with
            // Invoke, so the form is touched only on its own thread.
            if (!_frmBlock.IsDisposed && _frmBlock.InvokeRequired)
            {
                _frmBlock.Invoke(new EventHandler<StockRobotPickCompleteEventArgs>(OnStockRobotPickCompleteEvent), sender, e);
                return;
            }
            // The order of checks matters: ItemsIgnored wins over an empty order list, then an OK
            // result gives OK, and anything else becomes Cancel unless the form already holds OK.
            if (e.ResultType == ralraRex.StockRobot.Common.Enum.PickOrderResultType.ItemsIgnored)
            {
                _frmBlock.DialogResult = DialogResult.Ignore;
            }
            else if (e.OrderList.Count == 0)
            {
                _frmBlock.DialogResult = DialogResult.Cancel;
            }
            else if (e.ResultType == ralraRex.StockRobot.Common.Enum.PickOrderResultType.OK)
            {
                _frmBlock.DialogResult = DialogResult.OK;
            }
            else if (_frmBlock.DialogResult != DialogResult.OK)
            {
                _frmBlock.DialogResult = DialogResult.Cancel;
            }
            // Closing the form ends the ShowDialog call in UnloadFromRobot, which then reads the
            // DialogResult set above.
            _frmBlock.Close();
            //снимаем подписку на событие StockRobotPickComplete
            StockRobotEvents.Instance.StockRobotPickCompleteEvent -= OnStockRobotPickCompleteEvent;
        }
    }
}
