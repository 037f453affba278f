using System;
using ralraRex.AtolOnline.BusinessLogic;
using ralraRex.AtolOnline.Jobs;

namespace ralraRex.AtolOnline
{
    /// <summary>
    /// Программа обмена с АТОЛ Онлайн: загрузка необработанных заказов, регистрация их чеков,
    /// сохранение и отработка зарегистрированных чеков, закрытие кассовой смены (задания JobManager
    /// работают до остановки).
    /// </summary>
    static class Program
    {
        static int Main()
        {
            ralraRex.MetaData.Core.Logger.CheckLogConfig("NLog.config");

            var settings = Settings.Load();
            if (string.IsNullOrEmpty(settings.Url) || string.IsNullOrEmpty(settings.Login) || string.IsNullOrEmpty(settings.GroupCode))
            {
                const string message = "Необходимо задать адрес, логин и группу ККТ АТОЛ Онлайн (Url, Login, GroupCode) в файле конфигурации.";
                Logger.Error(message);
                Console.Error.WriteLine(message);
                return 1;
            }

            var loadOrders = new JobLoadUnprocessedOrders();
            var exchange = new JobExchangeAtolOnline(loadOrders);
            var saveOrders = new JobSaveProcessedOrders(exchange);
            // JobCloseSession closes the session on time as well, once a minute.
            var manager = new JobManager(loadOrders, exchange, saveOrders, new JobCloseSession()) { Settings = settings };
            manager.StartWork().Wait();
            return 0;
        }
    }
}
