/*
 * Pulls messages one at a time from RabbitMQ queues with manual acknowledgement, decodes each JSON
 * LogRecord and dispatches on the record's type name. Update packages are unpacked and handed to
 * the updater, remote error reports go to a dedicated log, purge commands run stored procedures,
 * and entity lists are bulk-copied into temp table #T and merged by a per-type stored procedure.
 * ProcessQueues is the entry point: it drains the configured queue (plus the errors queue when
 * IsCO), then runs the goods collapse when IsAP. Entity types are resolved from the loaded
 * ralraRex.Replication.Domain assembly, and generic RunTask is invoked through reflection.
 */
using Ionic.Zip;
using ralraRex.ChangeLog.Models;
using ralraRex.Replication.Common;
using ralraRex.Replication.Domain;
using ralraRex.Replication.Domain.DAL;
using ralraRex.Replication.Domain.Service;
using ralraRex.Replication.Updater;
using ralraRex.Rabbit;
using Microsoft.Win32;
using Dapper;
using FastMember;
using ralraRex.Replication.Domain.Configuration;
using ralraRex.Serialization;
using ralraRex.Serialization.Models;
using Newtonsoft.Json;
using NLog;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using RabbitMQ.Client.Exceptions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ralraRex.Replication.Receiver
{
    public class ReplRabbitReceiver: BaseRabbitClient
    {
        /// <summary>
        /// Static and overwritten by every constructor call, so all instances share the
        /// configuration from the most recent construction.
        /// </summary>
        private static RabbitConfigurationManager rabbitConfigurationManager = null;

        /// <summary>
        /// Cache behind TypesAssembly; stays null until the domain assembly is found.
        /// </summary>
        Assembly typesAssembly;
        /// <summary>
        /// Running total of entity rows merged into the database; it grows only after a merge
        /// succeeds.
        /// </summary>
        public int RecordsProcessed { get; private set; }
        private static Logger Log = LogManager.GetCurrentClassLogger();
        private static ZipSerializer Serializer = new ZipSerializer(new ralraRex.Serialization.JsonSerializer(), CompressionMode.Zip);

        #region Constructor

        public ReplRabbitReceiver(RabbitConfigurationManager aRabbitConfigurationManager)
            : base(aRabbitConfigurationManager.Receiver)
        {
            rabbitConfigurationManager = aRabbitConfigurationManager;
            RecordsProcessed = 0;
        }

        #endregion

        /// <summary>
        /// Lazily yields messages via BasicGet with autoAck false until the queue returns null
        /// (empty). Each fetch happens only as the consumer advances, so stopping early leaves
        /// later messages in the queue. Fetched but unacknowledged messages return to the queue
        /// when the channel closes.
        /// </summary>
        private IEnumerable<BasicGetResult> LoadList(IModel channel, string queueName)
        {
            BasicGetResult result;
            while ((result = channel.BasicGet(queueName, false)) != null)
                yield return result;
        }

        /// <summary>
        /// Eagerly fetches up to messagesCount messages. The count is decremented before each
        /// BasicGet, so a count of 3 makes at most three calls, stopping at the first null. Because
        /// the loop is do-while, a count of 0 or less still makes one call.
        /// </summary>
        private IEnumerable<BasicGetResult> LoadList(IModel channel, string queueName, int messagesCount)
        {
            var result = new List<BasicGetResult>();

            BasicGetResult temp;
            do
            {
                messagesCount--;
                temp = channel.BasicGet(queueName, false);
                if (temp != null)
                    result.Add(temp);
            } while ((temp != null)&& messagesCount > 0 );

            return result;
        }

        /// <summary>
        /// The two try blocks are independent, so the collapse still runs after a queue failure.
        /// Errors are logged and sent but never rethrown to the caller.
        /// </summary>
        public void ProcessQueues()
        {
            try
            {
                ProcessQueueMessages(rabbitConfigurationManager.QueueName);
                if (DbAccessor.IsCO)
                {
                    // Name of the errors queue is QueuePrefix followed by repl.errors.
                    ProcessQueueMessages(DbAccessor.QueuePrefix + @"repl.errors");
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                ErrorSender.SendException(e, DbAccessor.SelfGlobalCode, rabbitConfigurationManager.ErrorConfig);
            }
            try
            {
                //свертка ЕС
                if (DbAccessor.IsAP)
                {
                    EsCollapseGoods();
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                ErrorSender.SendException(e, DbAccessor.SelfGlobalCode, rabbitConfigurationManager.ErrorConfig);
            }
        }

        /// <summary>
        /// Logs the factory timeouts, then opens one connection and one channel and reads the whole
        /// queue on them. The connection is named after the queue and the domain assembly version.
        /// Both are disposed however reading ends: the queue is drained, a failure occurs or an
        /// update returns.
        /// </summary>
        public void ProcessQueueMessages(string queueName)
        {
            Log.Info("Значения таймаутов:");
            Log.Info("Factory.RequestedConnectionTimeout : {0}", Factory.RequestedConnectionTimeout);
            Log.Info("Factory.SocketReadTimeout : {0}", Factory.SocketReadTimeout);
            Log.Info("Factory.SocketWriteTimeout : {0}", Factory.SocketWriteTimeout);
            Log.Info("Factory.ContinuationTimeout : {0}", Factory.ContinuationTimeout.TotalSeconds);
            Log.Info("Factory.RequestedHeartbeat : {0}", Factory.RequestedHeartbeat);

            using (var connection = Factory.CreateConnection(String.Format("{0} ({1})", queueName, CurrentVersion)))
            using (var channel = connection.CreateModel())
            {
                // Applies only to this channel and overrides the factory value logged above.
                channel.ContinuationTimeout = TimeSpan.FromMinutes(5);
                Log.Info("channel.ContinuationTimeout : {0}", channel.ContinuationTimeout.TotalSeconds);
                ReadMessages(channel, queueName);
            }
        }

        #region execute method by type

        /// <summary>
        /// Version of the domain assembly, or "unknown" when it is not loaded; used only in
        /// connection names.
        /// </summary>
        string CurrentVersion
        {
            get
            {
                if (TypesAssembly != null)
                    return TypesAssembly.GetName().Version.ToString();
                return "unknown";
            }
        }

        /// <summary>
        /// Looks up the already-loaded domain assembly by simple name and caches it.
        /// SingleOrDefault throws if two loaded assemblies share that name. A null result is not
        /// cached, so the search repeats on the next access.
        /// </summary>
        Assembly TypesAssembly
        {
            get
            {
                if (typesAssembly == null)
                    typesAssembly =
                        AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(assembly => assembly.GetName().Name == "ralraRex.Replication.Domain");
                return typesAssembly;
            }
        }

        /// <summary>
        /// Matches interfaces by name through GetInterface and returns short type names. The
        /// assembly is dereferenced without a null check, so it must already be loaded.
        /// </summary>
        public string[] GetTypes()
        {
            return TypesAssembly.GetTypes().Where(q => q.GetInterface(typeof(IBaseRepl2Entity).Name) != null).Select(q => q.Name).ToArray();
        }

        /// <summary>
        /// Handles messages in queue order and acknowledges each one individually once it is dealt
        /// with. Any exception is logged and reported, then the method returns, so the failing
        /// message and all later ones stay in the queue for the next run.
        /// </summary>
        private void ReadMessages(IModel channel, string queueName)
        {
            foreach (var message in LoadList(channel, queueName))
            {
                try
                {
                    var jsonString = Encoding.UTF8.GetString(message.Body.ToArray());

                    var record = JsonConvert.DeserializeObject<LogRecord>(jsonString, JsonSettings);
                    // With throwOnError false, a type name the domain assembly does not define
                    // yields null. Such messages are acked and skipped so they cannot block the
                    // queue.
                    var messageType = TypesAssembly.GetType(record.TypeName, false);
                    if (messageType == null)
                    {
                        Log.Info("Неподдерживаемый тип данных в сообщении [type={0}]", record.TypeName);
                        channel.BasicAck(message.DeliveryTag, false);
                        continue;
                    }

                    Log.Info("Обработка сообщения с типом [type={0}]", record.TypeName);

                    if (messageType.FullName.Equals(typeof(Update).FullName))
                    {
                        // Update content is parsed straight from Container.Content, without the
                        // zip serializer used for entity lists.
                        var updateObj = JsonConvert.DeserializeObject<Update>(record.Container.Content, JsonSettings);

                        var path = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;

                        var per = Path.Combine(path, "update.zip");
                        Byte[] bytes = Convert.FromBase64String(updateObj.ZipBody);
                        using (var stream = new MemoryStream(bytes))
                        {
                            using (var zip = ZipFile.Read(stream))
                            {
                                zip.Save(per);
                            }
                        }
                        // Acked before the update starts, because the other branch ends the
                        // process and an unacknowledged message would be redelivered on the next
                        // run.
                        channel.BasicAck(message.DeliveryTag, false);

                        // A package aimed at the updater itself is applied in-process. Any other
                        // target goes to the updater executable, which receives the destination
                        // directory as its only argument.
                        if (updateObj.DestinationDirectory == "ralraRex.Replication.Updater")
                        {
                            RabbitUpdaterLogic.UpdateUpdater(updateObj.DestinationDirectory);
                        }
                        else
                        {
                            Process.Start(new ProcessStartInfo
                            {
                                FileName = Path.Combine(path, "ralraRex.Replication.Updater", "ralraRex.Replication.Updater.exe"),
                                Arguments = updateObj.DestinationDirectory
                            });
                            Process.GetCurrentProcess().Close();
                            // The receiver exits with code 0 right after starting the updater;
                            // nothing after this call runs.
                            Environment.Exit(0);
                        }
                        // Reached only for the updater-self case: queue processing ends after a
                        // single update message.
                        return;
                    }
                    else if (messageType.FullName.Equals(typeof(REPLICATION_ERROR).FullName))
                    {
                        // ошибка загрузки на сервере
                        // ошибка была записана, оповещение реакцию не подразумевает
                        var error = Serializer.Deserialize<REPLICATION_ERROR>(record.Container);

                        // Remote errors go to the logger with this name, falling back to this
                        // class's logger when none is returned. The message is acked either way
                        // and is never retried.
                        var l = LogManager.GetLogger("dailyreportreplicationremoteerrors");

                        if (l == null)
                        {
                            l = Log;
                        }

                        l.Error(error.message);

                        Log.Info("В лог удаленных ошибок записана одна ошибка");
                        channel.BasicAck(message.DeliveryTag, false);
                        continue;
                    }

                    // только в том случае, если отдельная очередь не привязана к этому сервису
                    if (messageType.FullName.Equals(typeof(PurgeGarronexPromotion).FullName))
                    {
                        // All three purge messages follow one rule. The procedure runs only when
                        // the routing key is blank or equals the queue being read, ignoring case,
                        // so "ABC" matches queue "abc". Otherwise the message is only logged. It
                        // is acked in both cases, so this queue consumes it once.
                        if (string.IsNullOrWhiteSpace(message.RoutingKey)
                            || message.RoutingKey.Equals(queueName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            RunPurgeGarronexPromotion();
                        }
                        else
                        {
                            Log.Info("Сообщение очистки продвижения предназначено для другого получателя [message_routing_key={0}, current_queue={1}]",
                                message.RoutingKey, queueName);
                        }
                        channel.BasicAck(message.DeliveryTag, false);
                        continue;
                    }

                    if (messageType.FullName.Equals(typeof(PurgeGarronexDeleted).FullName))
                    {
                        if (string.IsNullOrWhiteSpace(message.RoutingKey)
                            || message.RoutingKey.Equals(queueName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            RunPurgeGarronexDeleted();
                        }
                        else
                        {
                            Log.Info("Сообщение очистки данных маркетинга, помеченных на удаление, предназначено для другого получателя [message_routing_key={0}, current_queue={1}]",
                                message.RoutingKey, queueName);
                        }
                        channel.BasicAck(message.DeliveryTag, false);
                        continue;
                    }
                    if (messageType.FullName.Equals(typeof(PurgeGarronexMarketing).FullName))
                    {
                        if (string.IsNullOrWhiteSpace(message.RoutingKey)
                            || message.RoutingKey.Equals(queueName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            RunPurgeGarronexMarketing();
                        }
                        else
                        {
                            Log.Info("Сообщение очистки маркетинга предназначено для другого получателя [message_routing_key={0}, current_queue={1}]",
                                message.RoutingKey, queueName);
                        }
                        channel.BasicAck(message.DeliveryTag, false);
                        continue;
                    }

                    // RunTask is private and generic, so it is located with NonPublic|Instance and
                    // closed over the message type before invocation.
                    var runTask = this.GetType().GetMethod("RunTask",
                        BindingFlags.NonPublic | BindingFlags.Instance);
                    var generic = runTask.MakeGenericMethod(messageType);

                    // Types without IBaseRepl2Entity are logged and skipped but not acked; they
                    // stay unacknowledged until the channel closes and then return to the queue.
                    if (!messageType.GetInterfaces().Contains(typeof(IBaseRepl2Entity)))
                    {
                        Log.Info("Обработчик сообщений данного типа не реализует IBaseRepl2Entity: [type={0}]",
                            record.TypeName);
                        continue;
                    }

                    // Script that WriteAsync runs to create #T for this type. Columns are later
                    // mapped by identical name, so its column names must match the property names
                    // ObjectReader exposes.
                    var tempTableScript = TempTableScriptCreator.GetScript(messageType);

                    // Exceptions thrown inside RunTask arrive wrapped in
                    // TargetInvocationException, which the catch below logs and reports before
                    // stopping this queue.
                    generic.Invoke(this, new object[] { channel, message, record, tempTableScript });

                }
                catch (Exception e)
                {
                    Log.Error("Не удалось обработать сообщение");
                    Log.Error(e.ToString());
                    ErrorSender.SendException(e, DbAccessor.SelfGlobalCode, rabbitConfigurationManager.ErrorConfig);
                    return;
                }
            }
        }

        /// <summary>
        /// Fills a list of up to countMessages messages before the channel and connection are
        /// disposed. None are acked, so the messages return to the queue and are not consumed. The
        /// connection is named after the configured queue even when another queue is read.
        /// </summary>
        public IEnumerable<BasicGetResult> GetMessages(int countMessages, string queueName)
        {
            // Zero or negative counts are rejected before any connection is opened.
            if (countMessages < 1)
                throw new ArgumentException("The value of \"countMessages\" must be more then 0");
                
            using (var connection = Factory.CreateConnection(String.Format("{0} ({1})", rabbitConfigurationManager.QueueName, CurrentVersion)))
            using (var channel = connection.CreateModel())
            {
                return LoadList(channel, queueName, countMessages);
            }
        }

        /// <summary>
        /// Writes each message's decoded container content to its own JSON file in a Messages
        /// folder beside the executable and returns that folder. count receives the number of
        /// messages handled.
        /// </summary>
        public string SaveMessagesInLocalDirectory(IEnumerable<BasicGetResult> messages, out int count)
        {           
            var path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Messages");
            
            if (!Directory.Exists(path))            
                Directory.CreateDirectory(path);

            count = 0;

            foreach (var message in messages)
            {
                // Incremented before decoding, so it also numbers the file and gives each message
                // a distinct name within one call.
                ++count;
                var jsonString = Encoding.UTF8.GetString(message.Body.ToArray());

                var record = JsonConvert.DeserializeObject<LogRecord>(jsonString, JsonSettings);

                var convertedMessage = Serializer.DeserializeContainer(record.Container).Content;

                var messageType = TypesAssembly.GetType(record.TypeName, false);

                // Name parts are the counter, the configured queue name, the local time in
                // sortable "s" format and the type's short name. Colons and hyphens are stripped
                // from this name only, not from the folder path, so a time like 12:30:05 becomes
                // 123005.
                var fileName = Path.Combine(path, string.Format("{0}_{1}_{2:s}_{3}.json",
                    count, rabbitConfigurationManager.QueueName, DateTime.Now, messageType.Name).Replace(":", "").Replace("-", ""));

                File.WriteAllText(fileName, convertedMessage);
            }

            return path;
        }

        /// <summary>
        /// Each purge runs its stored procedure on a new connection with the shared SQL timeout.
        /// Failures are logged and rethrown so ReadMessages stops the queue without acking the
        /// message.
        /// </summary>
        private void RunPurgeGarronexMarketing()
        {
            try
            {
                using (var dbConnection = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    Log.Debug("Очистка данных маркетинга");
                    dbConnection.Execute("dbo.repl2_PURGE_GARRONEX_MARKETING"
                        , commandTimeout: Defaults.SqlQueryTimeout
                        , commandType: CommandType.StoredProcedure
                    );
                }
            }
            catch (Exception e)
            {
                Log.Error("Ошибка при очистке данных маркетинга");
                Log.Error(e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Same pattern as the marketing purge, for the promotion procedure.
        /// </summary>
        private void RunPurgeGarronexPromotion()
        {
            try
            {
                using (var dbConnection = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    Log.Debug("Очистка данных продвижения");
                    dbConnection.Execute("dbo.repl2_PURGE_GARRONEX_PROMOTION"
                        , commandTimeout: Defaults.SqlQueryTimeout
                        , commandType: CommandType.StoredProcedure
                    );
                }
            }
            catch (Exception e)
            {
                Log.Error("Ошибка при очистке данных продвижения");
                Log.Error(e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Same pattern as the marketing purge, for the procedure that removes data marked as
        /// deleted.
        /// </summary>
        private void RunPurgeGarronexDeleted()
        {
            try
            {
                using (var dbConnection = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    Log.Debug("Очистка данных, помеченных на удаление");
                    dbConnection.Execute("dbo.repl2_PURGE_GARRONEX_DELETED"
                        , commandTimeout: Defaults.SqlQueryTimeout
                        , commandType: CommandType.StoredProcedure
                    );
                }
            }
            catch (Exception e)
            {
                Log.Error("Ошибка при очистке данных, помеченных на удаление");
                Log.Error(e.ToString());
                throw e;
            }
        }

        // данный метод вызывается через Reflection, поэтому помечен private (R#)
        private void RunTask<T>(IModel channel, BasicGetResult message, LogRecord record, string tempTableScript)
        {
            // Decodes the container into a List<T>, then waits up to ten minutes for WriteAsync.
            // After ten minutes Wait throws OperationCanceledException; the token only keeps an
            // unstarted task from starting and does not interrupt a running write. A failure
            // inside the task surfaces from Wait as an AggregateException.
            var list = JsonConvert.DeserializeObject<List<T>>(Serializer.DeserializeContainer(record.Container).Content, JsonSettings);

            var cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromMinutes(10));

            var task = WriteAsync(list, cancellationTokenSource.Token, tempTableScript, channel, message);

            task.Wait(cancellationTokenSource.Token);
        }

        /// <summary>
        /// Runs the whole write on a thread-pool task. It creates #T, bulk-copies the list into it,
        /// merges with dbo.repl2_SET_CHANGES_&lt;T's short name&gt; (for T named Foo,
        /// dbo.repl2_SET_CHANGES_Foo), then drops #T. The message is acked only after all of this
        /// succeeds; a null or empty list skips the database and is still acked.
        /// </summary>
        public Task WriteAsync<T>(IEnumerable<T> objList, CancellationToken cancellationToken, string createTempTableScript,
            IModel channel, BasicGetResult message)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    if (objList != null && objList.Any())
                    {
                        // получаем количество элементов в списке
                        var nN = objList.Count();

                        Log.Info("Записей для обновления в БД: {0}", nN);

                        using (var connection = new SqlConnection(DbAccessor.ConnectionStringApp))
                        {
                            // Opened explicitly and kept open: the session-scoped #T must survive
                            // across the create, bulk copy, merge and drop calls. Dapper would
                            // open and close a closed connection on each call.
                            connection.Open();

                            Log.Debug("Создаем временную таблицу #T");

                            // создаем временную таблицу
                            connection.Execute(createTempTableScript);

                            Log.Debug("Записываем данные во временную таблицу #T");

                            using (var bulkCopy = new SqlBulkCopy(connection))
                            {
                                // задаем имя временной таблицы
                                bulkCopy.DestinationTableName = "#T";
                                bulkCopy.BulkCopyTimeout = Defaults.SqlQueryTimeout;

                                // копируем данные
                                using (var data = new DataTable())
                                {
                                    // отображаем колонки объекта на колонки таблицы
                                    using (var reader = ObjectReader.Create(objList))
                                    {
                                        // загружаем списка объектов в DataTable
                                        data.Load(reader);
                                    }

                                    // устанавливаем соответствия колонок
                                    foreach (DataColumn item in data.Columns)
                                    {
                                        // Each DataTable column maps to the #T column with the
                                        // same name; a property with no matching column makes
                                        // WriteToServer fail.
                                        bulkCopy.ColumnMappings.Add(item.ColumnName, item.ColumnName);
                                    }

                                    // записываем данные во временную таблицу
                                    bulkCopy.WriteToServer(data);
                                }
                            }
                            Log.Info("Обработка данных в БД...");
                            // обновляем записи
                            ExecuteSqlWithLowDeadlockPriority(connection, string.Format(@"EXEC dbo.repl2_SET_CHANGES_{0}", typeof(T).Name));

                            Log.Info("Обработка данных в БД успешно завершена");

                            Log.Debug("Удаляем временную таблицу #T");

                            // удаляем временную таблицу
                            connection.Execute("drop table #T", commandTimeout: Defaults.SqlQueryTimeout);

                            Log.Debug("Временная таблица удалена");
                        }

                        // Updated on the task thread, but RunTask waits for each task, so updates
                        // happen one at a time.
                        RecordsProcessed += nN;
                    }
                    else
                    {
                        Log.Info("Записей для обновления не обнаружено");
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Ошибка при обработке сообщения");
                    Log.Error(e.ToString());
                    throw;
                }

                // When the catch rethrows, this ack is skipped and the message stays
                // unacknowledged.
                channel.BasicAck(message.DeliveryTag, false);

            }, cancellationToken);
        }

        /// <summary>
        /// Wraps the statement so the session takes low deadlock priority and runs with the
        /// replication context flag set to 1 before and reset to 0 after. Only SQL error numbers
        /// 1205 and 1204 are retried; any other error is rethrown at once.
        /// </summary>
        private void ExecuteSqlWithLowDeadlockPriority(SqlConnection aDbConnection, string aSQL)
        {
            var times = 3;
            var fullsql = "SET DEADLOCK_PRIORITY LOW \n" +
                          "EXEC USP_CONTEXT_SET_REPLICATION_CONTEXT 1 \n" +
                          aSQL + " \n" +
                          "EXEC USP_CONTEXT_SET_REPLICATION_CONTEXT 0";
            while (true)
            {
                // times starts at 3 and drops before each attempt: after failures it goes 2, 1, 0,
                // -1. The check times >= 0 therefore allows three retries, four attempts in all,
                // and the fourth failure is rethrown.
                times--;
                try
                {
                    aDbConnection.Execute(fullsql, commandTimeout: Defaults.SqlQueryTimeout);
                    break;
                }
                catch (SqlException e)
                {
                    Log.Error(e.Message);
                    Log.Error(e.ToString());
                    switch (e.Number)
                    {
                        case 1205:
                        case 1204:
                            if (times >= 0)
                                continue;
                            break;
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Skipped under -nocollapse; otherwise it passes ConnectionFireInfoMessage to
        /// DbAccessor.EsCollapseGoods as the handler for server info messages.
        /// </summary>
        void EsCollapseGoods()
        {
            if (CommandLineParcer.IsNocollapse)
            {
                Log.Info("Cвертка ЕС не запускается (-nocollapse)");
                return;
            }

            Log.Info("Запуск свертки ЕС");
            DbAccessor.EsCollapseGoods(ConnectionFireInfoMessage);
            Log.Info("Свертка ЕС выполнена");
        }

        /// <summary>
        /// Logs, at Info level, every SqlError carried by an info-message event.
        /// </summary>
        static void ConnectionFireInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            foreach (SqlError error in e.Errors)
            {
                Log.Info(error.Message);
            }
        }

        #endregion
    }
}
