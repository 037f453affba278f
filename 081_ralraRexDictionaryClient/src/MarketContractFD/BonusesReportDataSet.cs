using System.Data;

namespace ralraRex.Dictionary.Client.MarketContractFD
{
    /// <summary>
    /// Набор данных отчётов по маркетинговым мероприятиям (имя источника данных отчётов
    /// BonusesReportDataSet); таблицы отчётам передаются готовыми из GARRONEX_MARKETING_BL.
    /// </summary>
    public class BonusesReportDataSet : DataSet
    {
        public BonusesReportDataSet()
            : base("BonusesReportDataSet")
        {
        }
    }
}
