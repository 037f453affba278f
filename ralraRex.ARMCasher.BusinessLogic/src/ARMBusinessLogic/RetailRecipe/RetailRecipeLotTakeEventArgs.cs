using System;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.ARMBusinessLogic.RetailRecipe
{
    /// <summary>
    /// Партия, взятая в чек под назначение электронного рецепта: рецепт, назначение, партия и
    /// количество.
    /// </summary>
    public class RetailRecipeLotTakeEventArgs : EventArgs
    {
        public IERecipe RetailRecipe { get; set; }

        public IERecipeItem RetailRecipeIssue { get; set; }

        public STOCK_DETAIL StockDetail { get; set; }

        public decimal Quantity { get; set; }
    }
}
