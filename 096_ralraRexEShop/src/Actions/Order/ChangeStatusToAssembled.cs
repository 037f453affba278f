/*
 * Moves an order from Processed to Assembled after a pre-validation of the order guid and its
 * ID_CONTRACTOR_GLOBAL. If validation fails, only the row is refreshed and the status stays as it
 * was. If it passes, the order data manager writes the new status and that row is refreshed.
 */
using System.Data;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.Assembler.Validators;

namespace ralraRex.EShop.Actions.Order
{
    public class ChangeStatusToAssembled : IPluginGridAction
    {
        private readonly EShopOrderDataManager _dm;

        private readonly EShopOrderToAssembledPreValidator _actionValidator;

        /// <summary>
        /// The manager and the validator are created once per action instance and reused by every
        /// Execute.
        /// </summary>
        public ChangeStatusToAssembled()
        {
            _dm = new EShopOrderDataManager();
            _actionValidator = new EShopOrderToAssembledPreValidator();
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            var guid = gridController.RowGuid();

            if (!_actionValidator.Validate(guid, Utils.GetGuid(row, "ID_CONTRACTOR_GLOBAL")))
            {
                gridController.RefreshRow(gridController.RowGuid());
                return;
            }

            _dm.ChangeStatus(OrderStatus.Assembled, guid);
            gridController.RefreshRow(guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for a Processed order whose contractor Utils.IsContractorSelf accepts.
            return row != null && Utils.GetInt(row, "STATUS") == (int)OrderStatus.Processed
                && Utils.IsContractorSelf(Utils.GetGuid(row, "ID_CONTRACTOR_GLOBAL"));
        }
    }
}
