namespace ralraRex.Evotor.Service.Interfaces
{
    /// <summary>
    /// Интерфейс обмена с Эвотор
    /// </summary>
    public interface IEvotorExchangeService
    {
        /// <summary>
        /// Запускает выгрузку и доборку данных
        /// </summary>
        /// <param name="maxProductsCount">Максимальное число выгружаемых пакетов, если значение меньше 1 выгружаются все пакеты</param>
        /// <param name="isOnlyQuantities">Признак выгрузки только остатков товаров</param>
        void Start(int maxProductsCount, bool isOnlyQuantities = false);

        /// <summary>
        /// Останавливает внешние запросы и доборку
        /// </summary>
        void Stop();
    }
}
