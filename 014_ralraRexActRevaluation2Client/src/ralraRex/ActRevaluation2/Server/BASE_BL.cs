using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Configuration;

namespace ralraRex.ActRevaluation2.Server
{
    /// <summary>
    /// Базовый класс для бизнес-логики
    /// </summary>
    public class BASE_BL
    {
        /// <summary>
        /// Постфикс для таймаутов
        /// </summary>
        protected string timeoutPostfix = "_TIMEOUT";

        /// <summary>
        /// Config key used when a procedure has no timeout of its own.
        /// </summary>
        protected string defaultTimeoutKey = "ACT_REVALUATION2_TIMEOUT";

        /// <summary>
        /// Кеш таймаутов
        /// </summary>
        protected Dictionary<string, int> timeoutDictionary = new Dictionary<string, int>();

        /// <summary>
        /// Получить таймаут по названию хранимой процедуры
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected int GetTimeout(string name)
        {
            // Example: "REVALUATION_REQUEST_CREATE_REVALUATION" becomes
            // "REVALUATION_REQUEST_CREATE_REVALUATION_TIMEOUT"; upper-casing makes the lookup
            // ignore case.
            string key = (name + timeoutPostfix).ToUpper();
            int? timeout = null;
            if (!timeoutDictionary.ContainsKey(key))
            {
                // The order is the procedure's own key, then the shared key, then 18000 seconds.
                timeout = GetTimeoutFromConfig(key);
                if (!timeout.HasValue)
                {
                    timeout = GetTimeoutFromConfig(defaultTimeoutKey) ?? defaultCommandTimeoutSeconds;
                }

                // The result is cached per instance, so config changes made after the first call
                // are not picked up.
                timeoutDictionary.Add(key, timeout.Value);
            }

            Logger.Trace(String.Format("Timeout для процедуры {0}: {1} сек", name, timeoutDictionary[key]));

            return timeoutDictionary[key];
        }

        /// <summary>
        /// Дефолтное значение для таймаута
        /// </summary>
        protected readonly int defaultCommandTimeoutSeconds = 18000;

        /// <summary>
        /// Получить значение таймаута из конфигурационного файла приложения
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected int? GetTimeoutFromConfig(string key)
        {
            int? timeout = null;
            try
            {
                // A missing, empty or unparsable value gives null, and the caller falls back to
                // the next source.
                string value = ConfigurationManager.AppSettings[key];
                if (!string.IsNullOrEmpty(value))
                {
                    timeout = Int32.Parse(value);
                }
            }
            catch (Exception e)
            {
                // The parse error is only logged and not rethrown, so a bad value quietly falls
                // back to the default.
                Logger.ErrorException(String.Format("Ошибка при получения параметра {0}.", key), e);
            }

            return timeout;
        }
    }
}
