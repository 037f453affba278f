using System;

namespace ralraRex.ARMBusinessLogic.Interfaces
{
    /// <summary>
    /// Признаки партии на остатках для раскраски строки.
    /// </summary>
    public interface IStockDetailGoodsColor : IGoodsColor
    {
        long ID_GOODS { get; }

        DateTime BEST_BEFORE { get; }

        decimal SCALING_RATIO_FACTOR { get; }

        bool IS_ACCEL { get; }

        bool IS_ANALOG { get; }

        bool ONLY_VIEW { get; }

        bool NO_LIQUID { get; }

        bool RISK_ISG { get; }

        string INTERNAL_BARCODE { get; }

        /// <summary>Доходность партии, % (целое; null — нет данных).</summary>
        int? MarginInt { get; }
    }
}
