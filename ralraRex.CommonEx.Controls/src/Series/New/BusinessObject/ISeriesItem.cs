/*
 * Lets SERIES.Assign copy a chosen series onto any document line. IdGoods is read-only because the
 * line owns its goods. All other members are set from the series.
 */
using System;

namespace ralraRex.CommonEx.Series.New.BusinessObject
{
    /// <summary>
    /// Строка документа с серией товара.
    /// </summary>
    public interface ISeriesItem
    {
        long IdGoods { get; }

        long IdSeries { get; set; }

        Guid IdSeriesGlobal { get; set; }

        string SeriesNumber { get; set; }

        DateTime BestBefore { get; set; }

        DateTime DateProduction { get; set; }
    }
}
