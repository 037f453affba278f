/*
 * Picks where the replication RabbitMQ settings come from and hands out the sender, receiver and
 * error connection settings from that source. Load must run first. It builds the queue name from
 * DbAccessor, then tries the database options, and falls back to the application config file if
 * those are off or fail. The winning source is stored in the static configType. Because configType
 * and both option holders are static, one Load affects every instance, while direction and
 * queueName belong to each instance. The connection getters switch on configType and throw while
 * it is None.
 */
using System;
using System.Configuration;

using ralraRex.Rabbit.Configurations;
using ralraRex.Rabbit.Interfaces;
using ralraRex.Replication.Domain.DAL;
using ralraRex.Replication.Domain.MetaData;
using NLog;

namespace ralraRex.Replication.Domain.Configuration
{
    /// <summary>
    /// Управление конфигурацией репликации через Rabbit.
    /// </summary>
    public class RabbitConfigurationManager
    {
        /// <summary>
        /// Shared by every instance. It stays None until a Load succeeds, and Load resets it to
        /// None before trying again, so a failed Load leaves every switching getter throwing.
        /// </summary>
        private static EReplicationRmConfigType configType = EReplicationRmConfigType.None;
        /// <summary>
        /// Filled by Load even when the database flag turns out off, but the getters read it only
        /// while configType is DbSysOption.
        /// </summary>
        private static SysOptionRabbitConfigurations sysOptionRabbitConfigurations = null;

        /// <summary>
        /// Created once per process; LoadFromAppConfigFile refills this same object through its
        /// Load call instead of replacing it.
        /// </summary>
        private static AppOptionRabbitConfigurations
            appOptionRabbitConfigurations = new AppOptionRabbitConfigurations();

        /// <summary>
        /// The field is set from the instance constructor. Each manager keeps its own direction
        /// for IsSendFromApteka.
        /// </summary>
        private EReplicationRmDirection direction;
        /// <summary>
        /// Set by InitPrefixAndQueueName to QueuePrefix followed by SelfGlobalCode, so it is null
        /// until Load runs; prefix "repl." with code "42" gives "repl.42".
        /// </summary>
        private string queueName;

        /// <summary>
        /// Конфигурация подключения к RabbitMq
        /// для отсылки пользователю сообщений об ошибках
        /// </summary>
        public IRabbitConfiguration ErrorConfig
        {
            get
            {
                // When DbAccessor.IsCO is true, errors go out through the SenderAll settings, and
                // otherwise through Receiver, so this also throws before a successful Load. The
                // second argument is QueuePrefix plus "repl.errors", e.g. prefix "x." gives
                // "x.repl.errors".
                return new EmptyRabbitConfiguration(DbAccessor.IsCO ? SenderAll : Receiver, DbAccessor.QueuePrefix + "repl.errors");
            }
        }

        /// <summary>
        /// Конфигурация сервера RabbitMQ для отсылки. Рассылка сообщения всем.
        /// </summary>
        public IRabbitConfiguration SenderAll
        {
            get
            {
                switch (configType)
                {
                    case EReplicationRmConfigType.DbSysOption:
                        // Which AssignFrom overload runs depends on the declared type of the
                        // source property: items are copied into a new object, while an
                        // IRabbitConfiguration is returned as is.
                        return AssignFrom(sysOptionRabbitConfigurations.SenderAll);
                    case EReplicationRmConfigType.AppConfig:
                        return AssignFrom(appOptionRabbitConfigurations.SenderAll);
                    default:
                        throw new Exception("Ошибка получения конфигурации репликации (SenderAll).");
                }
            }
        }

        /// <summary>
        /// Конфигурация сервера RabbitMQ для отсылки. Рассылка сообщения определённой очереди.
        /// </summary>
        public IRabbitConfiguration SenderTarget
        {
            get
            {
                switch (configType)
                {
                    case EReplicationRmConfigType.DbSysOption:
                        return AssignFrom(sysOptionRabbitConfigurations.SenderTarget);
                    case EReplicationRmConfigType.AppConfig:
                        return AssignFrom(appOptionRabbitConfigurations.SenderTarget);
                    default:
                        throw new Exception("Ошибка получения конфигурации репликации (SenderTarget).");
                }
            }
        }

        /// <summary>
        /// Конфигурация сервера RabbitMQ для получения сообщений
        /// </summary>
        public IRabbitConfiguration Receiver
        {
            get
            {
                switch (configType)
                {
                    case EReplicationRmConfigType.DbSysOption:
                        return AssignFrom(sysOptionRabbitConfigurations.Receiver);
                    case EReplicationRmConfigType.AppConfig:
                        return AssignFrom(appOptionRabbitConfigurations.Receiver);
                    default:
                        throw new Exception("Ошибка получения конфигурации репликации (Receiver).");
                }
            }
        }

        /// <summary>
        /// Нужно ли отправлять Smart.
        /// </summary>
        public bool IsSendGarronexMarketing
        {
            get
            {
                // In the AppConfig case the key SendGarroNexMarketing is read, and a missing or
                // non-boolean value gives false.
                switch (configType)
                {
                    case EReplicationRmConfigType.DbSysOption:
                        return sysOptionRabbitConfigurations.IsSendGarronexMarketing;
                    case EReplicationRmConfigType.AppConfig:
                        return IsSendGarroNexMarketing();
                    default:
                        // This message names SenderAll even though the property is
                        // IsSendGarronexMarketing.
                        throw new Exception("Ошибка получения конфигурации репликации (SenderAll).");
                }
            }
        }

        public bool IsSendInvoice
        {
            // Reads app settings directly whatever configType holds, so this works even before
            // Load.
            get { return IsSendInvoiceFromConfig(); }
        }

        public bool IsSendInterfirmMoving
        {
            get { return IsSendInterfirmMovingFromConfig(); }
        }

        public bool IsSendSeries
        {
            // The flag is inverted: with DontSendSeries missing or not a boolean the result is
            // true, and "True" in any letter case turns sending off.
            get { return !GetDontSendSeriesFromConfig(); }
        }

        public bool IsSendCertificate
        {
            // Inverted like IsSendSeries, using the key spelled exactly as in
            // GetDontSendCertificateFromConfig.
            get { return !GetDontSendCertificateFromConfig(); }
        }

        public bool IsSendFromApteka
        {
            // True only when DbAccessor.IsAP holds and this instance was built for Send;
            // EReplicationRmDirection.Sender has the same value, so it passes too.
            get { return DbAccessor.IsAP && direction == EReplicationRmDirection.Send; }
        }

        public string QueueName
        {
            get { return queueName; }
        }

        public bool IsPurgeGarronexMarketing
        {
            get
            {
                // In the AppConfig case a missing key means true, unlike the send flags, which
                // default to false.
                switch (configType)
                {
                    case EReplicationRmConfigType.DbSysOption:
                        return sysOptionRabbitConfigurations.IsPurgeGarronexMarketing;
                    case EReplicationRmConfigType.AppConfig:
                        return IsPurgeGarroNexMarketing();
                    default:
                        throw new Exception("Ошибка получения конфигурации репликации (SenderAll).");
                }
            }
        }

        /// <summary>
        /// Static, so every instance writes to one logger.
        /// </summary>
        private static NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Stores the direction only; no configuration is read until Load.
        /// </summary>
        public RabbitConfigurationManager(EReplicationRmDirection aDirection)
        {
            direction = aDirection;
        }

        /// <summary>
        /// Returns this, so a call such as new RabbitConfigurationManager(dir).Load() gives a ready
        /// manager or throws.
        /// </summary>
        public RabbitConfigurationManager Load()
        {
            // Clears any earlier success so that a failing reload cannot leave stale settings in
            // use.
            configType = EReplicationRmConfigType.None;
            // Runs outside both try blocks, so an empty queue name ends Load at once without
            // trying either source.
            InitPrefixAndQueueName();

            try
            {
                sysOptionRabbitConfigurations = DbAccessor.LoadRabbitConfigFromSysOption();
                // A successful read with the flag off still drops through to the app config file.
                if (sysOptionRabbitConfigurations.IsUseRabbitConfigFromDb)
                {
                    configType = EReplicationRmConfigType.DbSysOption;
                    Log.Info("Используется конфигурация из БД");
                    return this;
                }
            }
            catch (Exception e)
            {
                // Database errors are logged at Info level and swallowed so that the app config
                // file is tried next.
                Log.Info("Ошибка при загрузке настроек из БД: {0}", e);
            }

            try
            {
                LoadFromAppConfigFile();
                configType = EReplicationRmConfigType.AppConfig;
                Log.Info("Используется конфигурация из файла конфигурации приложения.");

                return this;
            }
            catch (Exception e)
            {
                Log.Error("Ошибка при загрузке настроек из файла конфигурации приложения.");
                Log.Error(e);
            }

            // Reached only when the app config load failed after the database path either failed
            // or had its flag off.
            throw new Exception("Не удалось загрузить ни одну из конфигураций.");
        }

        private void LoadFromAppConfigFile()
        {
            appOptionRabbitConfigurations.Load();
            // appOptionRabbitConfigurations - static. Его тут не нужно устанавливать

        }

        // ---- region ---- Вспомогательные функции -

        private IRabbitConfiguration AssignFrom(RabbitConfigurationItem item)
        {
            // Builds a new object on every call, turning Port into an int and passing the stored
            // password through Utils.Decrypt; if Port holds text that is not a number, the
            // conversion throws.
            return new EmptyRabbitConfiguration
            {
                Host = item.Host,
                Port = Convert.ToInt32(item.Port),
                VirtualHost = item.VirtualHost,
                User = item.User,
                Password = Utils.Decrypt(item.Password),
                ExchangeName = item.ExchangeName,
                Source = item.Source,
                QueueName = item.QueueName
            };
        }

        /// <summary>
        /// Returns the same instance, so changes made by a caller land in the shared static
        /// settings.
        /// </summary>
        private IRabbitConfiguration AssignFrom(IRabbitConfiguration item)
        {
            return item;
        }

        private void InitPrefixAndQueueName()
        {
            Log.Debug("Префикс имени очереди из БД [prefix={0}]", DbAccessor.QueuePrefix);
            Log.Debug("Глобальный код из конфига репликации из БД [global_code={0}]", DbAccessor.SelfGlobalCode);

            queueName = DbAccessor.QueuePrefix + DbAccessor.SelfGlobalCode;

            // In C# a null plus a null concatenates to "", so a missing prefix and missing global
            // code both end up here.
            if (string.IsNullOrWhiteSpace(queueName))
            {
                throw new Exception("Не удалось сформировать имя очереди. Необходимо проверить настройки в БД. Завершаем работу.");
            }

            Log.Debug("Сформированное имя очереди репликации [queue_name={0}]", queueName);
        }
        
        private static bool IsSendGarroNexMarketing()
        {
            return GetBoolValue("SendGarroNexMarketing");
        }

        private bool IsSendInvoiceFromConfig()
        {
            return GetBoolValue("SendInvoice");
        }

        private bool IsSendInterfirmMovingFromConfig()
        {
            return GetBoolValue("SendInterfirmMoving");
        }
        
        private bool GetDontSendSeriesFromConfig()
        {
            return GetBoolValue("DontSendSeries");
        }

        private bool GetDontSendCertificateFromConfig()
        {
            return GetBoolValue("DontSendCerificate");
        }

        private bool IsPurgeGarroNexMarketing()
        {
            return GetBoolValue("PurgeGarroNexMarketing", true);
        }

        /// <summary>
        /// A missing key yields null, TryParse fails and false comes back; "TRUE" parses as true,
        /// but "1" gives false.
        /// </summary>
        private static bool GetBoolValue(string key)
        {
            bool value = false;
            string stringValue = ConfigurationManager.AppSettings[key];

            bool.TryParse(stringValue, out value);

            return value;
        }

        /// <summary>
        /// The default is used only when the key is absent; a present but non-boolean value such as
        /// "yes" makes TryParse set false, not the default.
        /// </summary>
        private static bool GetBoolValue(string key, bool defaultValue)
        {
            bool value = defaultValue;
            string stringValue = ConfigurationManager.AppSettings.Get(key);


            if (stringValue != null)
                bool.TryParse(stringValue, out value);

            return value;
        }
    }
}
