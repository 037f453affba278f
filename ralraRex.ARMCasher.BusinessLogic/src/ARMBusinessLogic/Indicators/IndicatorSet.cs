namespace ralraRex.ARMBusinessLogic.Indicators
{
    /// <summary>
    /// Показатели аптеки на сегодня: план и факт выручки, средняя дневная выручка, прогноз
    /// выполнения плана продаж и плана РПО, %.
    /// </summary>
    public class IndicatorSet
    {
        public int REVENUE_TODAY_PLAN { get; set; }

        public int REVENUE_TODAY_FACT { get; set; }

        public int AVERAGE_DAILY_REVENUE { get; set; }

        public decimal FORECAST_REVENUE { get; set; }

        public decimal FORECAST_RPO { get; set; }
    }
}
