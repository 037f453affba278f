using System;
using System.Threading;
using NLog;
using ralraRex.ChangeLog.Models;
using ralraRex.ChangeLog.Rabbit;
using ralraRex.Rabbit.Interfaces;
using ralraRex.Replication.Domain;
using ralraRex.Serialization;
using ralraRex.Serialization.Models;

namespace ralraRex.Replication.Common
{
    /// <summary>
    /// Отправка ошибок репликации в очередь ошибок (ErrorConfig): сообщение типа REPLICATION_ERROR,
    /// которое получатель ЦО записывает в лог удаленных ошибок.
    /// Одна и та же ошибка подряд не отправляется повторно, пока не вызван ResetLastErrorHash.
    /// </summary>
    public static class ErrorSender
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private static readonly ZipSerializer Serializer = new ZipSerializer(new JsonSerializer(), CompressionMode.Zip);
        private static readonly object sync = new object();
        private static int? lastErrorHash;

        /// <summary>
        /// Отправляет текст исключения с кодом участника. Ошибки отправки пишутся в лог и не выбрасываются.
        /// </summary>
        public static void SendException(Exception exception, string aptekaCode, IRabbitConfiguration config)
        {
            if (exception == null)
                return;

            var error = new REPLICATION_ERROR { aptekaCode = aptekaCode, message = exception.ToString() };
            lock (sync)
            {
                var hash = (error.aptekaCode + "\n" + error.message).GetHashCode();
                if (lastErrorHash == hash)
                {
                    Log.Info("Ошибка уже была отправлена, повторная отправка пропущена");
                    return;
                }

                try
                {
                    var record = new LogRecord
                    {
                        Id = Guid.NewGuid(),
                        TypeName = typeof(REPLICATION_ERROR).FullName,
                        ChangedLocalUtc = DateTime.UtcNow,
                        Container = Serializer.Serialize(error)
                    };
                    using (var writer = new RabbitWriter(config))
                    {
                        var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60d));
                        writer.Write(record, string.Empty, cts.Token);
                    }
                    lastErrorHash = hash;
                }
                catch (Exception e)
                {
                    Log.Error("Не удалось отправить ошибку репликации в очередь ошибок");
                    Log.Error(e.ToString());
                }
            }
        }

        /// <summary>
        /// Сбрасывает запомненную ошибку: следующая ошибка будет отправлена, даже если совпадает с прежней.
        /// </summary>
        public static void ResetLastErrorHash()
        {
            lock (sync)
            {
                lastErrorHash = null;
            }
        }
    }
}
