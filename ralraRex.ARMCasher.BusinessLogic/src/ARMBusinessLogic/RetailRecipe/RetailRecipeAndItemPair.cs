using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.ARMBusinessLogic.RetailRecipe
{
    /// <summary>
    /// Электронный рецепт и его назначение, к которым привязана позиция чека.
    /// </summary>
    public class RetailRecipeAndItemPair
    {
        public RetailRecipeAndItemPair(IERecipe recipe, IERecipeItem recipeItem)
        {
            Recipe = recipe;
            RecipeItem = recipeItem;
        }

        public IERecipe Recipe { get; private set; }

        public IERecipeItem RecipeItem { get; private set; }
    }
}
