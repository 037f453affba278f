/*
 * Builds a validation error for an item of an internet order. When the cheque is flagged as a
 * recipe order, the item's own source and type go to the validator overload, which maps every type
 * except Commercial to Draft.
 */
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ARMCasherNew.Validation
{
    /// <summary>
    /// Ошибка аннулирования рецепта в интернет-заказе.
    /// </summary>
    internal class InvalidChequeItemRetailRecipeGoodsCodesInInternetOrderValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="InvalidChequeItemRetailRecipeGoodsCodesInInternetOrderValidationError" />.
        /// </summary>
        /// <param name="cheque">Чек.</param>
        /// <param name="chequeItem">Позиция чека.</param>
        public InvalidChequeItemRetailRecipeGoodsCodesInInternetOrderValidationError(CHEQUE cheque, CHEQUE_ITEM chequeItem)
        {
            // Non-recipe orders return before any lookup and leave the message fields unset.
            if (!cheque.INTERNET_ORDER_IS_RECIPE)
            {
                return;
            }

            var recipeSource = chequeItem.InternetOrderRecipeSource;

            var retailRecipeType = chequeItem.InternetOrderRecipeType;

            var idGoods = chequeItem.ID_GOODS;

            InvalidChequeItemRetailRecipeGoodsCodesValidator.Validate(recipeSource, retailRecipeType, idGoods,
                out _message, out _summaryMessage);
        }
    }
}
