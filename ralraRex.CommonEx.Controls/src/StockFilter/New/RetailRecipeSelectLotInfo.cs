using System;

namespace ralraRex.CommonEx.StockFilter.New
{
    /// <summary>
    /// Рецепт, под который подбираются партии: источник рецепта и льготный ли он (льготный рецепт
    /// отпускается только с партий, допустимых для льготы).
    /// </summary>
    [Serializable]
    public class RetailRecipeSelectLotInfo
    {
        public RetailRecipeSelectLotInfo(string recipeSource, bool isBenefit)
        {
            RecipeSource = recipeSource;
            IsBenefit = isBenefit;
        }

        public string RecipeSource { get; private set; }

        public bool IsBenefit { get; private set; }
    }
}
