/*
 * Compares a production item's sale price with the price listed for the same goods in the
 * contract. When they differ, it returns a message that names the item.
 */
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidGosContractProductionItemPriceValidator {
        public static void GetMessage(PRODUCTION_ITEM item, GOS_CONTRACT gosContract, out string message) {
            message = null;
            // Contracts with REFERENT_PRICE set skip this exact-price comparison entirely.
            if (item != null && gosContract != null && !gosContract.REFERENT_PRICE) {
                // A match needs the same goods at a different price. Goods that are not in the
                // contract give no message here; for example, a contract price of 100 against a
                // PriceSal of 95 gives a message.
                var product = gosContract.Goods.Find(x => x.ID_GOODS == item.IdGoods && x.PRICE != item.PriceSal);
                if (product != null) {
                    message = string.Format("Цена по позиции \"{0}\" отличается от цены указанной в спецификации гос. контракта", item.GOODS_NAME);
                }
            }
        }        
    }
}
