using System;
using System.Threading;
using NLog;
using ralraRex.Evotor.Exchange.Interfaces;
using ralraRex.Evotor.Service.Interfaces;

namespace ralraRex.Evotor.Service
{
    /// <summary>
    /// Класс для работы с выгрузкой
    /// </summary>
    public class EvotorExchangeService : IEvotorExchangeService
    {
        // Объект для логирования
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        // Поставщик выгрузки
        private readonly IEvotorExporter evotorExporter;
        // Поставщик загрузки
        private readonly IEvotorImporter evotorImporter;

        /// <summary>
        /// Объект токена для возможности отмены асинхронного метода
        /// </summary>
        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="evotorExporter">Поставщик выгрузки</param>
        /// <param name="evotorImporter">Поставщик загрузки</param>
        public EvotorExchangeService(IEvotorExporter evotorExporter, IEvotorImporter evotorImporter)
        {
            // Both providers are required; they are used with no further null checks.
            if (evotorExporter == null)
                throw new ArgumentNullException(nameof(evotorExporter));
            if (evotorImporter == null)
                throw new ArgumentNullException(nameof(evotorImporter));

            this.evotorExporter = evotorExporter;
            this.evotorImporter = evotorImporter;
        }

        /// <summary>
        /// Выгружает товары в Эвотор
        /// </summary>
        private void ProductExport(int maxProductsCount)
        {
            logger.Info("Выгрузка товаров для складов Эвотор");
            // Здесь синхронный вызов допустим
            evotorExporter.ProductExportAsync(false, true, maxProductsCount, cancellationTokenSource.Token).Wait();
        }

        /// <summary>
        /// Выгружает остатки товаров в Эвотор
        /// </summary>
        private void QuantitiesExport(int maxProductsCount)
        {
            logger.Info("Выгрузка количества товаров для складов Эвотор");
            // Здесь синхронный вызов допустим
            evotorExporter.QuantityExportAsync(true, maxProductsCount, cancellationTokenSource.Token).Wait();
        }

        /// <summary>
        /// Загружает документы из Эвотор
        /// </summary>
        private void DocumentImport()
        {
            logger.Info("Загрузка документов для складов Эвотор");
            // Здесь синхронный вызов допустим
            evotorImporter.DocumentImportAsync(null, null, cancellationTokenSource.Token).Wait();
        }

        /// <summary>
        /// maxProductsCount is passed to the exporter unchanged. Only one of the two exports runs
        /// per call.
        /// </summary>
        public void Start(int maxProductsCount, bool isOnlyQuantities = false)
        {
            logger.Info("Запуск обмена данными");
            try
            {
                // Import always runs before either export. If it throws, the export is skipped and
                // the error is only logged.
                DocumentImport();
                if (isOnlyQuantities)
                    QuantitiesExport(maxProductsCount);
                else
                    ProductExport(maxProductsCount);
            }
            catch (Exception ex)
            {
                // Wait() wraps task failures and cancellation in AggregateException. Start never
                // rethrows, so a cancelled or failed run still logs completion.
                logger.Error(ex);
            }
            logger.Info("Обмен данными завершен");
        }

        /// <summary>
        /// Останавливает внешние запросы и доборку
        /// </summary>
        public void Stop()
        {
            logger.Info("Получен запрос на завершение");
            // This is called from the Ctrl+C handler thread. All three calls share this one token,
            // so whichever call is running is cancelled. A cancelled source stays cancelled, so
            // later calls on this instance see the cancellation at once.
            cancellationTokenSource?.Cancel();
        }
    }
}
