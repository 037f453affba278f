/*
 * Runs the interactive unload of a movement from the stock robot. It checks whether any lot comes
 * from a robot store, asks the user, sends the pick through MovementRobotBl, and blocks on a modal
 * form until the pick-complete event sets that form's DialogResult. When the pick does not
 * complete, it offers either to repeat the unload or to correct the movement to what was unloaded
 * and save it through the supplied function. Both forms are fields, so one functor reuses the same
 * instances on every call, including the recursive repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Movement.BusinessObjects;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Client.Form;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Events;

namespace ralraRex.Movement.Server.RobotBl
{
    public class MovementUnloadFunctor
    {
        private RobotBlockForm _frmBlock = new RobotBlockForm();
        private FrmRobotCorrectOrUnload _frmRobotCorrectOrUnload = new FrmRobotCorrectOrUnload(true);

        /// <summary>
        /// Returns true when no robot exists, when no lot needs the robot, when the pick completes,
        /// or when an incomplete pick leaves nothing to correct. Returns false when the user
        /// declines, the pick is aborted, or correction is chosen; choosing OK in the correction
        /// dialog returns the result of a repeated unload instead.
        /// </summary>
        public bool UnloadFromRobot(MOVEMENT movement, bool repeat, Func<IBusinessObject, bool> saveMovementFunction)
        {
            if (!RobotManager.Instance.RobotsExists) return true;

            List<MOVEMENT_ITEM> movementItemsList = MovementRobotBl.RobotPickMovementItems(movement);
            bool needRobot = movementItemsList.Any(item => RobotManager.Instance.IsStockRobot(item.ID_STORE_FROM));

            if (needRobot)
            {
                // A repeat comes only from the correction dialog, so the user is not asked a
                // second time.
                if (!repeat)
                {
                    if (MessageBox.Show("Выгрузить из робота?", "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return false;
                }

                // The block form's handle is created first, so the completion handler marshals to this
                // thread and runs only once the block form's modal loop is pumping.
                IntPtr blockFormHandle = _frmBlock.Handle;
                // Subscribes only when a pick is sent; the handler is removed when the pick-complete
                // event arrives.
                StockRobotEvents.Instance.StockRobotPickCompleteEvent += OnStockRobotPickCompleteEvent;
                //формирование запроса на выгрузку
                MovementRobotBl.RobotPickItem(movementItemsList, movement);

                DialogResult blockResult = _frmBlock.ShowDialog();
                // The event handler sets Ignore when the robot reports the order as aborted.
                if (blockResult == DialogResult.Ignore)
                {
                    return false;
                }

                if (blockResult != DialogResult.OK)
                {
                    // Re-reads the robot lots from the database and caps them at the movement
                    // quantities to find what could be corrected.
                    List<MOVEMENT_ITEM> itemsToCorrect = MovementRobotBl.ItemsToCorrect(movement);
                    if (itemsToCorrect.Count != 0)
                    {
                        DialogResult frmCrReslt = _frmRobotCorrectOrUnload.ShowDialog();

                        if (frmCrReslt == DialogResult.OK)
                        {
                            return UnloadFromRobot(movement, true, saveMovementFunction);
                        }
                        // Retry means correct: the movement is reduced to what was unloaded and
                        // saved only if items remain, and false is returned either way.
                        if (frmCrReslt == DialogResult.Retry)
                        {
                            if (MovementRobotBl.CorrectMovement(movement, itemsToCorrect))
                            {
                                saveMovementFunction(movement);
                            }
                            return false;
                        }
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The event may be raised on another thread, so the handler first re-invokes itself on the
        /// block form's thread. An aborted result gives Ignore, an empty order list gives Cancel, a
        /// completed order gives OK, and any other result keeps an existing OK or otherwise sets
        /// Cancel.
        /// </summary>
        private void OnStockRobotPickCompleteEvent(object sender, StockRobotPickCompleteEventArgs e)
        {
            if (!_frmBlock.IsDisposed && _frmBlock.InvokeRequired)
            {
                _frmBlock.Invoke(new EventHandler<StockRobotPickCompleteEventArgs>(OnStockRobotPickCompleteEvent), sender, e);
                return;
            }

            if (e.ResultType == PickOrderResultType.Aborted)
            {
                _frmBlock.DialogResult = DialogResult.Ignore;
            }
            else if (e.OrderList.Count == 0)
            {
                _frmBlock.DialogResult = DialogResult.Cancel;
            }
            else if (e.ResultType == PickOrderResultType.Completed)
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
