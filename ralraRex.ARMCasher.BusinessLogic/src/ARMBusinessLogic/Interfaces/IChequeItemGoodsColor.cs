using System;

namespace ralraRex.ARMBusinessLogic.Interfaces
{
    /// <summary>
    /// Признаки позиции чека для раскраски строки.
    /// </summary>
    public interface IChequeItemGoodsColor : IGoodsColor
    {
        long ID_GOODS { get; }

        DateTime BEST_BEFORE { get; }

        decimal SCALING_RATIO_FACTOR { get; }

        bool IS_ACCEL { get; }

        /// <summary>Доходность позиции, % (целое; null — нет данных).</summary>
        int? MarginInt { get; }
    }
}
