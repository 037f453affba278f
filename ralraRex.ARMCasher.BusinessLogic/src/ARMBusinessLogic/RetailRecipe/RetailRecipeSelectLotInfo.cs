using ralraRex.RecipeAPI.Common.Enums;
using ralraRex.SyvoVex.Interfaces.Enums;

namespace ralraRex.ARMBusinessLogic.RetailRecipe
{
    /// <summary>
    /// Подбор партий под рецепт: источник и вид рецепта (партии подходящих программ).
    /// </summary>
    public class RetailRecipeSelectLotInfo
    {
        public RetailRecipeSelectLotInfo(ERecipeSource recipeSource)
            : this(recipeSource, ERecipeType.lgota)
        {
        }

        /// <summary>Партии под рецепт recipe: его источник и вид.</summary>
        public RetailRecipeSelectLotInfo(ralraRex.SyvoVex.Interfaces.Interfaces.IERecipe recipe)
            : this(recipe.RecipeSource, recipe.RecipeType)
        {
        }

        public RetailRecipeSelectLotInfo(ERecipeSource recipeSource, ERecipeType recipeType)
        {
            RecipeSource = recipeSource;
            RecipeType = recipeType;
        }

        public ERecipeSource RecipeSource { get; private set; }

        public ERecipeType RecipeType { get; private set; }
    }
}
