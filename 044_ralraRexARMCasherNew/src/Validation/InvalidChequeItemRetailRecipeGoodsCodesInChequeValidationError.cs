/*
 * Builds a validation error from the recipe applied to the whole cheque, checking one item against
 * it. The cheque's applied recipe supplies the source and type, and the item supplies its goods
 * id. The shared validator fills the message fields only when an EMIAS Draft recipe has no goods
 * code for that id.
 */
using ralraRex.ARMBusinessLogic.RetailRecipe;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.SyvoVex.Interfaces.Enums;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.ARMCasherNew.Validation
{
    /// <summary>
    /// Ошибка аннулирования рецепта в чеке.
    /// </summary>
    internal class InvalidChequeItemRetailRecipeGoodsCodesInChequeValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="InvalidChequeItemRetailRecipeGoodsCodesInChequeValidationError"/>.
        /// </summary>
        /// <param name="cheque">Чек.</param>
        /// <param name="chequeItem">Позиция чека.</param>
        public InvalidChequeItemRetailRecipeGoodsCodesInChequeValidationError(CHEQUE cheque, CHEQUE_ITEM chequeItem)
        {
            RetailRecipeApplyEventArgs retailRecipeApply = cheque.RetailRecipeApply;

            // A cheque with no applied recipe yields no error for any of its items.
            if (retailRecipeApply == null)
            {
                return;
            }

            IERecipe erecipe = retailRecipeApply.Recipe;

            var recipeSource = erecipe.RecipeSource;

            var idGoods = chequeItem.ID_GOODS;

            ERecipeType recipeType = erecipe.RecipeType;

            InvalidChequeItemRetailRecipeGoodsCodesValidator.Validate(recipeSource, recipeType, idGoods,
                out _message, out _summaryMessage);
        }
    }
}
