namespace ralraRex.Kiz.Extensions.ExchangeInfo
{
    /// <summary>
    /// Запись статистики обмена.
    /// </summary>
    public interface IExchangeInfoWriter
    {
        void WriteInfo(IExchangeInfoUnit unit);
    }
}
