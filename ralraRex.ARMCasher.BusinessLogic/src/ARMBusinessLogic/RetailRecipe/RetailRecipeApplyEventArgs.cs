using System;
using System.Collections.Generic;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.ARMBusinessLogic.RetailRecipe
{
    /// <summary>
    /// Электронный рецепт, применённый к чеку: рецепт, партии под каждое назначение, закрыт ли
    /// рецепт этим чеком, и чек.
    /// </summary>
    public class RetailRecipeApplyEventArgs : EventArgs
    {
        public RetailRecipeApplyEventArgs(IERecipe recipe, Dictionary<IERecipeItem, List<RetailRecipeLotTakeEventArgs>> recipeItem2StockDetail,
            bool isClosed, Guid idChequeGlobal)
        {
            Recipe = recipe;
            RecipeItem2StockDetail = recipeItem2StockDetail ?? new Dictionary<IERecipeItem, List<RetailRecipeLotTakeEventArgs>>();
            IsClosed = isClosed;
            IdChequeGlobal = idChequeGlobal;
        }

        public IERecipe Recipe { get; private set; }

        public Dictionary<IERecipeItem, List<RetailRecipeLotTakeEventArgs>> RecipeItem2StockDetail { get; private set; }

        /// <summary>Рецепт отпускается полностью (закрывается чеком).</summary>
        public bool IsClosed { get; set; }

        public Guid IdChequeGlobal { get; private set; }
    }
}
