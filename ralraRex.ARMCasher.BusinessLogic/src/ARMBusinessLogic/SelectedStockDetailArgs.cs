using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Выбрана партия в окне категорийных групп: партия и группа, в которой она выбрана.
    /// </summary>
    public class SelectedStockDetailArgs : EventArgs
    {
        public SelectedStockDetailArgs(STOCK_DETAIL stockDetail, object categoricalGroup)
        {
            StockDetail = stockDetail;
            CategoricalGroup = categoricalGroup;
        }

        public STOCK_DETAIL StockDetail { get; private set; }

        /// <summary>Категорийная группа выбора.</summary>
        public object CategoricalGroup { get; private set; }
    }
}
