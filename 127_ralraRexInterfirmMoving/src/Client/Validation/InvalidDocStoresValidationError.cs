/*
 * Header validation of the document's four stores and its recipient contractor.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.StockRobot;

namespace ralraRex.InterfirmMoving.Client.Validation
{
	internal class InvalidDocStoresValidationError : BaseValidationError
	{
		public InvalidDocStoresValidationError(INTERFIRM_MOVING obj, bool storeRequired)
		{
			// When stores are not required, only the recipient contractor must be set, and the
			// store fields are not looked at.
			if (!storeRequired)
			{
				if (obj.ID_CONTRACTOR_TO == 0)
				{
					_message = "Не заполнена аптека-получатель";
				}

				return;
			}

			// A zero in any of the four store IDs sets the generic message. Inside that branch, a
			// robot destination store, checked before the source, replaces it.
			if (obj.ID_STORE_FROM_MAIN == 0 || obj.ID_STORE_FROM_TRANSIT == 0 ||
			    obj.ID_STORE_TO_MAIN == 0 || obj.ID_STORE_TO_TRANSIT == 0)
			{
				_message = "Не все 4 склада заполнены в шапке документа.";

				if (RobotManager.Instance.IsStockRobot(obj.ID_STORE_TO_MAIN))
				{
					_message = "Нельзя перемещать на склад робота";
					return;
				}

				if (RobotManager.Instance.IsStockRobot(obj.ID_STORE_FROM_MAIN))
				{
					_message = "Нельзя перемещать со склада робота";
					return;
				}
			}
		}
	}
}
