/*
 * Decides whether cheque items can be unloaded from a stock robot, and starts the unload in the
 * background. Each public method first checks the cheque, the connection, the robots and the
 * unload state. The unload methods then pass the chosen items to UnloadFromRobot. UnloadFromRobot
 * stores them in fields and runs DoWork asynchronously. DoWork hands those fields to
 * ArmRobotBL.RobotPickItem. The fields hold the arguments of the latest call only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms.AP;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.MetaData;
using ralraRex.MetaData.Core.Enums;
using ralraRex.StockRobot;
using Dapper;
using System.Data.SqlClient;


namespace ralraRex.ARMCasherNew
{
	public class ArmUnloadRobotFunctor
	{
		/// <summary>
		/// Signature run through BeginInvoke; UnloadFromRobot always passes null for the
		/// IAsyncResult argument.
		/// </summary>
		private delegate void BeginDoWorkFunction(bool shiftR, IAsyncResult result);

		/// <summary>
		/// Set only in a constructor; when true, CanOrderOneForRobot takes the robot's unloadable
		/// quantity without asking the user.
		/// </summary>
		private readonly bool _autoUnloadFromRobotOption;
		private CHEQUE _cheque;
		private PaymentType _paymentType = PaymentType.Cash;
		private List<CHEQUE_ITEM> _chequeItemsList;
		/// <summary>
		/// Quantity limit for the next DoWork. Only UnloadOneFromRobot sets it, and both unload
		/// methods reset it to null first, so a full-cheque unload passes null.
		/// </summary>
		private decimal? _unloadQuantity;


		/// <summary>
		/// Reads the option from SYS_OPTION. A missing row makes SingleOrDefault return 0, so only
		/// a stored value of 1 turns auto-unload on.
		/// </summary>
		public ArmUnloadRobotFunctor()
		{
			using (var connection = new SqlConnection(MultiServerBL.ClientConnectionString))
			{
				connection.OpenConnection();

				const string query = "SELECT TOP 1 VALUE FROM SYS_OPTION WHERE CODE = 'AUTO_UNLOAD_FROM_ROBOT'";
				var value = connection.Query<int>(query).SingleOrDefault();
				if (value == 1)
				{
					_autoUnloadFromRobotOption = true;
				}
			}
		}

		/// <summary>
		/// Lets a caller supply the option without a database query.
		/// </summary>
		public ArmUnloadRobotFunctor(bool autoUnloadFromRobotOption)
		{
			_autoUnloadFromRobotOption = autoUnloadFromRobotOption;
		}

		/// <summary>
		/// Returns true only when every check passes and the quantity comes out between 1 and
		/// item.ACCESSIBLE. canGo becomes false only for a rejected quantity or an exception; the
		/// earlier rejections leave it true.
		/// </summary>
		public bool CanOrderOneForRobot(CHEQUE che, CHEQUE_ITEM item, PaymentType payType, out string message, out bool canGo)
		{
			message = null;
			canGo = true;
			try
			{
				if (item == null)
				{
					message = "Попытка выгрузить пустую позицию";
					return false;
				}

				if (che == null)
				{
					message = "Выгрузка не возможна, чека нет";
					return false;
				}

				if (DBUtils.IsOffline)
				{
					message = "Выгрузка не возможна при оффлайн";
					return false;
				}

				if (!RobotManager.Instance.RobotsExists)
				{
					message = "Нет ни одного робота";
					return false;
				}

				if (che.UnloadState == UnloadState.Finished)
				{
					message = "Все позиции чека уже выгружены";
					return false;
				}

				if (!RobotManager.Instance.IsStockRobot(item.ID_STORE))
				{
					return false;
				}

				int? resultQuantity = null;
				var canUnloadQuantity = RobotManager.Instance.CanUnloadQuantity(item.ID_LOT_GLOBAL, item.QUANTITY, che.ID_CHEQUE_GLOBAL);
				// The automatic path needs the option on, a positive robot quantity and a positive
				// item quantity; otherwise the user is asked, and cancelling the dialog counts as
				// 0.
				if (_autoUnloadFromRobotOption && canUnloadQuantity > 0 && item.QUANTITY > 0)
				{
					resultQuantity = Convert.ToInt32(canUnloadQuantity);
				}
				else
				{
					using (var form = new FrmQuantityUnload(che.ID_CHEQUE_GLOBAL, item.ID_LOT_GLOBAL, item.QUANTITY, canUnloadQuantity, item.GOODS_NAME))
					{
						resultQuantity = (form.ShowDialog() == DialogResult.OK) ? form.ItemQuantity : 0;
					}
				}
				
				// Example: with ACCESSIBLE 3, a chosen quantity of 5 ends here with canGo false,
				// and so does a cancelled dialog giving 0.
				if (resultQuantity == null || resultQuantity <= 0 || resultQuantity > item.ACCESSIBLE)
				{
					canGo = false;
					message = "Выгрузки такого количества нет возможности";
					return false;
				}

				var items = ArmRobotBL.GetItemsForUnloadByCheck(che, true);
				if (items == null || !items.Any(i => RobotManager.Instance.IsStockRobot(i.ID_STORE)))
				{
					message = "Нет позиций для выгрузки";
					return false;
				}
				return true;
			}
			catch (Exception e)
			{
				message = e.Message;
				ARMLogger.ErrorException(e.Message, e);
			}
			finally
			{
				// The non-robot-store rejection sets no message, so it is not logged.
				if (!string.IsNullOrEmpty(message))
					ARMLogger.Error(string.Format("CanOrderOneFromRobot {0}", message));
			}
			canGo = false;
			return false;
		}

		/// <summary>
		/// If all checks pass, queues a background unload of this one item and returns true before
		/// picking finishes. removeItem stays true except when offline, when the cheque is
		/// mid-unload, or when the robot still has orders for it.
		/// </summary>
		public bool UnloadOneFromRobot(CHEQUE che, CHEQUE_ITEM item, PaymentType payType, out string message, out bool removeItem)
		{
			removeItem = true;
			message = null;
			_unloadQuantity = null;
			try
			{
				if (item == null)
				{
					message = "Попытка выгрузить пустую позицию";
					return false;
				}

				if (che == null)
				{
					message = "Выгрузка не возможна, чека нет";
					return false;
				}

				if (DBUtils.IsOffline)
				{
					removeItem = false;
					message = "Выгрузка не возможна при оффлайн";
					return false;
				}

				if (!RobotManager.Instance.RobotsExists)
				{
					message = "Нет ни одного робота";
					return false;
				}

				if (che.UnloadState == UnloadState.Finished)
				{
					message = "Все позиции чека уже выгружены";
					return false;
				}

				// Unlike CanOrderOneForRobot, this method refuses an unload that is already in
				// progress.
				if (che.UnloadState == UnloadState.InProgress)
				{
					removeItem = false;
					message = "Дождитесь завершения выгрузки";
					return false;
				}

				if (!RobotManager.Instance.IsStockRobot(item.ID_STORE))
				{
					return false;
				}

				var unloadQuantity = RobotManager.Instance.CanUnloadQuantity(item.ID_LOT_GLOBAL, item.QUANTITY, che.ID_CHEQUE_GLOBAL);
				// The robot's quantity is asked for this lot and cheque; a value of zero or less
				// on either side stops here.
				if (item.QUANTITY <= 0 || unloadQuantity <= 0)
				{
					message = "Выгрузки такого количества нет возможности";
					return false;
				}

				if (RobotManager.Instance.RobotHasOrders(che.ID_CHEQUE_GLOBAL))
				{
					removeItem = false;
					message = "Дождитесь завершения выгрузки";
					return false;
				}

				var items = ArmRobotBL.GetItemsForUnloadByCheck(che, false);
				if (items == null || !items.Any(i => RobotManager.Instance.IsStockRobot(i.ID_STORE)))
				{
					message = "Нет позиций для выгрузки";
					return false;
				}

				// Must be set before UnloadFromRobot, because DoWork reads it on the worker
				// thread.
				_unloadQuantity = unloadQuantity;

				// shiftR is true for a single item; what it changes is decided inside
				// RobotPickItem.
				UnloadFromRobot(che, new List<CHEQUE_ITEM> { item }, true, payType);
				return true;
			}
			catch (Exception e)
			{
				message = e.Message;
				ARMLogger.ErrorException(e.Message, e);
			}
			finally
			{
				if (!string.IsNullOrEmpty(message))
					ARMLogger.Error(string.Format("UnloadOneFromRobot {0}", message));
			}
			return false;
		}

		/// <summary>
		/// Returns true when there is nothing to unload: offline, no robots, no cheque, empty
		/// cheque, already finished, or no robot-store items. Returns false when the user must wait
		/// or declines, and also once the unload has started. With checkUnloadState false the
		/// cheque's own state is skipped, but pending robot orders are still checked.
		/// </summary>
		public bool UnloadAllFromRobot(CHEQUE che, PaymentType payType, bool checkUnloadState)
		{
			_unloadQuantity = null;
			if (DBUtils.IsOffline)
			{
				ARMLogger.Info("UnloadAllFromRobot Попытка выгрузки из робота при оффлайн");
				return true;
			}

			if (!RobotManager.Instance.RobotsExists)
			{
				ARMLogger.Info("UnloadAllFromRobot Попытка выгрузки из робота, нет ни одного робота");
				return true;
			}

			if (che == null)
			{
				ARMLogger.Error("UnloadAllFromRobot Выгрузка не возможна, чека нет");
				return true;
			}

			if (che.CHEQUE_ITEMS.Count <= 0)
			{
				ARMLogger.Info("UnloadAllFromRobot Выгрузка не возможна, чек пуст");
				return true;
			}

			if (checkUnloadState)
			{
				if (che.UnloadState == UnloadState.Finished)
				{
					ARMLogger.Trace("UnloadAllFromRobot Все позиции чека уже выгружены");
					UtilsArm.ShowMessageInformationOK("Все позиции чека уже выгружены");
					return true;
				}

				if (che.UnloadState == UnloadState.InProgress)
				{
					ARMLogger.Trace("UnloadAllFromRobot Дождитесь завершения выгрузки");
					UtilsArm.ShowMessageInformationOK("Дождитесь завершения выгрузки");
					return false;
				}
			}

			if (RobotManager.Instance.RobotHasOrders(che.ID_CHEQUE_GLOBAL))
			{
				ARMLogger.Trace("UnloadAllFromRobot Дождитесь завершения выгрузки");
				UtilsArm.ShowMessageInformationOK("Дождитесь завершения выгрузки");
				return false;
			}

			var items = ArmRobotBL.GetItemsForUnloadByCheck(che);
			if (items == null || !items.Any(item => RobotManager.Instance.IsStockRobot(item.ID_STORE)))
			{
				ARMLogger.Trace("UnloadAllFromRobot Нет позиций для выгрузки");
				return true;
			}

			// The question is asked only after all checks, so the user is never prompted for a
			// cheque without robot items.
			var dr = UtilsArm.ShowMessageQuestionYesNo("Выгрузить из робота?");
			if (dr == DialogResult.No)
			{
				ARMLogger.Trace("UnloadAllFromRobot Пользователь отказался от выгрузки");
				return false;
			}

			// Passes every item from GetItemsForUnloadByCheck, not just robot-store ones, with
			// _unloadQuantity null.
			UnloadFromRobot(che, items, false, payType);
			return false;
		}

		/// <summary>
		/// DoWork takes only the shift flag, so the other arguments are stored in fields before
		/// BeginInvoke. The delegate itself is passed as the async state, which lets DisplayResult
		/// call EndInvoke on it.
		/// </summary>
		private void UnloadFromRobot(CHEQUE cheque, List<CHEQUE_ITEM> list, bool shiftR, PaymentType payType)
		{
			_chequeItemsList = list;
			_cheque = cheque;
			_paymentType = payType;

			var p = new BeginDoWorkFunction(DoWork);
			var cb = new AsyncCallback(DisplayResult);
			p.BeginInvoke(shiftR, null, cb, p);
		}

		/// <summary>
		/// Completion callback; it ends the call and logs any error raised by the worker.
		/// </summary>
		private static void DisplayResult(IAsyncResult result)
		{
			try
			{
				((BeginDoWorkFunction)result.AsyncState).EndInvoke(result);
			}
			catch (Exception e)
			{
				ARMLogger.ErrorException(e.Message, e);
			}
		}


		/// <summary>
		/// Runs off the calling thread through the delegate's BeginInvoke and reads the fields set
		/// by UnloadFromRobot.
		/// </summary>
		private void DoWork(bool shiftR, IAsyncResult result)
		{
			var robotBL = new ArmRobotBL();
			robotBL.RobotPickItem(_chequeItemsList, _cheque, _unloadQuantity, shiftR, _paymentType);
		}
	}
}
