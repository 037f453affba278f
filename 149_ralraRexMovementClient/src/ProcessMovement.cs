/*
 * Processes a movement and runs its follow-up steps. The static Execute checks rights for robotic
 * target stores, may verify the document with the robot, processes it, updates the linked customer
 * order and refreshes the robot's receiving session. ProcessRevaluationAct calls it too.
 * InnerExecute adds the document export and, with the module licensed, an automatic claim.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Movement.Server;
using ralraRex.Gardelia;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Client;
using ralraRex.StockRobot.Common;
using ralraRex.EDM.Actions;
using StockRobotSetting = ralraRex.StockRobot.Client.StockRobotSetting;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Провести документ.
	/// </summary>
	public class ProcessMovement : InventorySessionLock
	{
		public static void Execute(DataRowItem dataRowItem, MovementController movementController)
		{
			// Отработка документа "Перемещение".
			// Если это роботизированнный склад, то эту операцию может выполнить
			// только пользователь группы ГСПО или администратор.
			long idStore = Utils.GetLong(dataRowItem.Row, "ID_STORE_TO");

			Boolean isStockRobot = RobotManager.Instance.IsStockRobot(idStore);
			if (isStockRobot && !MovementItemUtils.Gspo && !ralraRex.MetaData.Client.SecurityContextEx.Context.User.Is_admin)
			{
				MessageBox.Show(
					"Недостаточно прав для выполнения операции. Отработать перемещение на роботизированный склад можно только под правами ГСПО/Администратор.",
					"Отработка документа \"Перемещение\"",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return;
			}
			
			long idMovement = Utils.GetLong(dataRowItem.Row, "ID_MOVEMENT");
			var bl = new MOVEMENT_BL();
			// The state is read from the server, not from the grid row.
			String mvtState = bl.GetMovementState(idMovement);

			// Only a simple-type robot, an SWL movement and an entry already in the robot input
			// counter trigger a verification before processing.
			if (isStockRobot && RobotManager.Instance.GetCurrentRobotType() == StockRobotSetting.RobotType.SIMPLE && mvtState == "SWL" && CommonBL.ExistsInRobotInputCounter(idMovement))
			{
				CommonBL.RobotVerifyMovementDocument(idMovement);
			}
	
			movementController.Proc(dataRowItem);

			var dsBL = new DataService_BL();
			String stConnectionString = dsBL.ConnectionString;

			// The order follow-up runs only for rows with an order number, and only when Nortavel
			// reports the movement as coming from a customer order.
			String orderNumber = Utils.GetString(dataRowItem.Row, "ORDER_NUMBER");
			if (!String.IsNullOrEmpty(orderNumber))
			{
				var zdCityBL = new ralraRex.NortaVel.UI.NortavelBL(stConnectionString);

				if (zdCityBL.IsDocumentFromNortaVel(idMovement, 8))//Документ "Заказ клиента"
				{
					var orderSendAction = new ralraRex.NortaVel.UI.Actions.OrderSendAction();
					orderSendAction.UpdateOrderStateTask(orderNumber, 5, "Проведение перемещения:");
				}
			}

			//Если это роботизированнный склад, то обновляем сессию приемки робота.
			if (isStockRobot)
			{
				// This uses dataRowItem.Id, whereas ID_MOVEMENT above is read from the row.
				CommonBL.RobotUpdateInputSession(dataRowItem.Id);
			}
		}

		protected override void InnerExecute(IGridController gridController, DataRow row)
		{
			DataRowItem dataRowItem = new DataRowItem(gridController, row);

			MovementController movementController = new MovementController(gridController);
			Execute(dataRowItem, movementController);

			// Export runs only when the source and target contractors differ.
			if(Utils.GetLong(row, "ID_CONTRACTOR_FROM") !=  Utils.GetLong(row, "ID_CONTRACTOR_TO"))
			{
				new DocumentExportAction().Execute(gridController, row, true);
			}
			
			if(!ralraRex.MetaData.LicenseChecker.TryModuleLicensed(LicensedModules.TASK_Ext_417))
			{
				return;
			}

			MOVEMENT_BL bl = new MOVEMENT_BL();
			String mnemocode = bl.GetMovementStoreToMnemocode(dataRowItem.Id);
			Int64 idSupplier = bl.GetIdSupplierFromIdMovement(dataRowItem.Id);

			CONTRACTOR_BL contractorBl = new CONTRACTOR_BL();
			CONTRACTOR contractor = contractorBl.GetRow(idSupplier);

			// A supplier marked with NO_AUTOCOMPLAINT never gets an automatic claim.
			if(contractor.NO_AUTOCOMPLAINT)
			{
				return;
			}

			// A claim is sent only when the target store mnemocode is CLM and the row has no claim
			// yet.
			if (mnemocode != "CLM" || Utils.GetBool(row, "IS_CLAIM"))
			{
				return;
			}

			SendClaim sendClaim = new SendClaim();
			sendClaim.Execute(gridController, row);
			// The refresh reloads the claim flag written by SendClaim.
			gridController.RefreshData();
		}

		protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
		{
			if(row == null)
			{
				return false;
			}

			string currentExternalStoreFrom = Utils.GetString(row, "EXTERNAL_STORE_FROM");
			string currentExternalStoreTo = Utils.GetString(row, "EXTERNAL_STORE_TO");
			string documentState = Utils.GetString(row, "DOCUMENT_STATE");

			// Перемещение может быть проведенно если документ в состоянии сохранения документ
			// и если не внешний(одна организация) склад перемещения равен внешнему(другая организация).
			if (documentState == "SAVE")
			{
				// A saved movement qualifies when its source store has no external value or the
				// same value as its target store.
				if(currentExternalStoreFrom == null || currentExternalStoreFrom == currentExternalStoreTo)
				{
					return true;
				}
			}

			if (documentState == "SWL")
			{
				return true;
			}

			// SWL and SWE states can always be processed, whatever the stores.
			return documentState == "SWE";
		}
	}
}
