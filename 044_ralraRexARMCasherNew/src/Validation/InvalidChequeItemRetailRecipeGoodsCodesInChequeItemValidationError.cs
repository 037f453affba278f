/*
 * Builds a validation error from the recipe bound to a single cheque item. When the item has a
 * recipe pair, the recipe's source and type and the item's goods id go to the shared validator.
 * That validator checks only EMIAS Draft recipes against goods codes.
 */
using ralraRex.ARMBusinessLogic.RetailRecipe;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.SyvoVex.Interfaces.Enums;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.ARMCasherNew.Validation
{
    /// <summary>
    /// Ошибка аннулирования рецепта в позиции чека.
    /// </summary>
    internal class InvalidChequeItemRetailRecipeGoodsCodesInChequeItemValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="InvalidChequeItemRetailRecipeGoodsCodesInChequeItemValidationError"/>.
        /// </summary>
        /// <param name="cheque">Чек.</param>
        /// <param name="chequeItem">Позиция чека.</param>
        public InvalidChequeItemRetailRecipeGoodsCodesInChequeItemValidationError(CHEQUE cheque, CHEQUE_ITEM chequeItem)
        {
            RetailRecipeAndItemPair retailRecipeAndItemPair = chequeItem.RecipeAndItemPair;

            // Items without a recipe pair produce no error text.
            if (retailRecipeAndItemPair == null)
            {
                return;
            }

            IERecipe erecipe = retailRecipeAndItemPair.Recipe;

            var recipeSource = erecipe.RecipeSource;

            var idGoods = chequeItem.ID_GOODS;

            ERecipeType recipeType = erecipe.RecipeType;

            // The validator first resets both out fields to null, so a passing item leaves them
            // null.
            InvalidChequeItemRetailRecipeGoodsCodesValidator.Validate(recipeSource, recipeType, idGoods,
                out _message, out _summaryMessage);
        }
    }
}
