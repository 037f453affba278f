using System;

namespace ralraRex.ARMBusinessLogic.Interfaces
{
    /// <summary>
    /// Признаки товара (свод его партий) для раскраски строки.
    /// </summary>
    public interface IGoodsSKUGoodsColor : IGoodsColor
    {
        long ID_GOODS { get; }

        DateTime BEST_BEFORE { get; }

        decimal SCALING_RATIO_FACTOR { get; }

        decimal RATING { get; }

        bool NO_LIQUID { get; }

        bool RISK_ISG { get; }

        /// <summary>Доходность товара, % (целое; null — нет данных).</summary>
        int? MarginInt { get; }
    }
}
