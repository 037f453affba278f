namespace ralraRex.Kiz.Extensions.ExchangeInfo
{
    /// <summary>
    /// Статистика обмена не записывается (режим записи не задан).
    /// </summary>
    public class DummyExchangeInfoWriter : IExchangeInfoWriter
    {
        public void WriteInfo(IExchangeInfoUnit unit)
        {
            // Запись статистики отключена настройкой StatisticsRecordingMode.
        }
    }
}
