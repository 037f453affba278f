/*
 * Starts and stops the Bitrix adapter as one unit. Run resolves BitrixAdapter from the container
 * and returns true, or logs the exception as fatal and returns false. Stop disposes that adapter,
 * so it expects a Run that succeeded first.
 */
using System;
using Autofac;
using NLog;
using ralraRex.Messaging;

namespace ralraRex.EShop.Service
{
    public class Bitrix
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(Bitrix).ExplainName());

        private readonly IContainer _container;

        private BitrixAdapter _bitrixAdapter;

        public Bitrix(IContainer container)
        {
            if (container == null) throw new ArgumentNullException("container");
            _container = container;
        }

        public bool Run()
        {
            try
            {
                Logger.Info("Инициализация адаптера Bitrix");
                // BitrixAdapter is a single instance, so this resolve builds it once, and its
                // constructor arms the upload and download timers; this is where the work starts.
                _bitrixAdapter = _container.Resolve<BitrixAdapter>();
                Logger.Info("Адаптер Bitrix запущен");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex);
                return false;
            }
        }

        public void Stop()
        {
            Logger.Info("Остановка адаптера Bitrix");

            _bitrixAdapter.Dispose();

            Logger.Info("Адаптера Bitrix остановлен");
        }
    }
}
