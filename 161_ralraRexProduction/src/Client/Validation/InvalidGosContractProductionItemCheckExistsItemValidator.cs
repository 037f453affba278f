/*
 * Check shared by the error and warning classes. It searches the contract's Goods for the item's
 * IdGoods and returns a message only when nothing matches.
 */
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidGosContractProductionItemCheckExistsItemValidator {
        public static void GetMessage(PRODUCTION_ITEM item, GOS_CONTRACT gosContract, out string message) {
            message = null;
            // If either the item or the contract is missing, there is nothing to compare, so the
            // message stays null.
            if (item != null && gosContract != null) {
                var product = gosContract.Goods.Find(x => x.ID_GOODS == item.IdGoods);
                if (product == null) {
                    message = "Товар отсутсвует в номенклатуре гос. контракта";
                }
            }
        }
    }
}
