/*
 * Builds task factories and tasks by reflection and sends a task's document to a remote endpoint,
 * all as extensions of Kz.ITaskExpander. The Customize overloads pass their arguments, then the
 * From and To parts of the EKizGo value, to the factory constructor. Create builds a GTINTask from
 * a document and, optionally, a factory. ExecuteRemote first tries a local XML save, then posts
 * the factory's request info as JSON. It applies the reply back through the same factory, and
 * ConnectRemote blocks on it with a ConnectTask.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.ConnectProcess;
using ralraRex.Kiz.Processes.EfApiProcess;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    public static class GTINTaskExtensions
    {
        /// <summary>
        /// Сконфигурировать интерфейс с условиями для работы над задачей
        /// </summary>
        public static T Customize<T>(this Kz.ITaskExpander exp, EKizGo kizGo) where T : IGTINFactory
        {
            // T must have a public constructor taking exactly these values in this order;
            // otherwise Activator.CreateInstance throws MissingMethodException.
            return (T)Activator.CreateInstance(typeof(T), _EKizGo.From(kizGo), _EKizGo.To(kizGo));
        }

        /// <summary>
        /// Сконфигурировать интерфейс с условиями для работы над задачей
        /// </summary>
        public static T Customize<T>(this Kz.ITaskExpander exp, KizDocument doc, EKizOperation operation, EKizGo kizGo) where T : IGTINFactory
        {
            return (T)Activator.CreateInstance(typeof(T), doc, operation, _EKizGo.From(kizGo), _EKizGo.To(kizGo));
        }

        /// <summary>
        /// Сконфигурировать интерфейс с условиями для работы над задачей
        /// </summary>
        public static T Customize<T>(this Kz.ITaskExpander exp, KizDocument doc, mark_sgtin_status_enum status, EKizGo kizGo) where T : IGTINFactory
        {
            // The single status is wrapped in a one-element array so that the same constructor as
            // the array overload is matched.
            return (T)Activator.CreateInstance(typeof(T), doc, new[] { status }, _EKizGo.From(kizGo), _EKizGo.To(kizGo));
        }

        /// <summary>
        /// Сконфигурировать интерфейс с условиями для работы над задачей
        /// </summary>
        public static T Customize<T>(this Kz.ITaskExpander exp, KizDocument doc, mark_sgtin_status_enum[] statuses, EKizGo kizGo) where T : IGTINFactory
        {
            return (T)Activator.CreateInstance(typeof(T), doc, statuses, _EKizGo.From(kizGo), _EKizGo.To(kizGo));
        }

        /// <summary>
        /// Сконфигурировать интерфейс с условиями для работы над задачей
        /// </summary>
        public static T Customize<T>(this Kz.ITaskExpander exp, KizDocument doc, EKizGo kizGo) where T : IGTINFactory
        {
            return (T)Activator.CreateInstance(typeof(T), doc, _EKizGo.From(kizGo), _EKizGo.To(kizGo));
        }

        /// <summary>
        /// Выполнить задачу
        /// </summary>
        public static void Execute<T>(this Kz.ITaskExpander exp, KizDocument doc) where T : GTINTask
        {
            var task = Create<T>(exp, doc);
            task?.Execute();
        }

        /// <summary>
        /// Создать задачу
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T Create<T>(this Kz.ITaskExpander exp, KizDocument doc) where T : GTINTask
        {
            // T needs a public constructor taking one KizDocument; the factory overload below
            // needs one taking a document and an IGTINFactory.
            return Activator.CreateInstance(typeof(T), doc) as T;
        }

        /// <summary>
        /// Создать задачу
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exp"></param>
        /// <param name="doc"></param>
        /// <param name="operation"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        public static T Create<T>(this Kz.ITaskExpander exp, KizDocument doc, EKizOperation operation, IGTINFactory factory) where T : GTINTask
        {
            // The operation is not a constructor argument, so the constructor runs with the
            // default KizOperation and the value is only set afterwards.
            var task = Activator.CreateInstance(typeof(T), doc, factory) as T;
            if (task != null)
            {
                task.KizOperation = operation;
            }
                
            return task;
        }

        /// <summary>
        /// Подключить удаленные серверы архива и API
        /// </summary>
        public static void ConnectRemote(this Kz.ITaskExpander exp)
        {
            var task = exp.ExecuteRemote(new ConnectTask());
            // Wait blocks the caller until the POST and response handling finish, and it discards
            // the bool result. An exception from ExecuteRemote arrives wrapped in an
            // AggregateException.
            task.Wait();
        }

        /// <summary>
        /// Прочитать и записать файл локально и удаленно
        /// </summary>
        /// <returns>Получен положительный ответ</returns>
        public static async Task<bool> ExecuteRemote(this Kz.ITaskExpander exp, GTINTask task)
        {
            // Сохранить настройки локально
            TrySaveXml(task);

            // Обработать и отправить документ
            task.Document.IpSender = Kz.Config.IpAddress;
            // The response is later applied to info.Document, the document carried by this request
            // info, rather than directly to task.Document.
            GTINEfApiInfo info = task.GTINFactory.CreateEfRequest(task.Document);

            // Сконфигурировать адрес
            string aname = task.GetType().FullName ?? string.Empty;
            // The task's full type name is sent as a Base64 parameter. For example, "A.B" gives
            // the UTF-8 bytes 41 2E 42, which encode to "QS5C".
            byte[] abytes = Encoding.UTF8.GetBytes(aname);
            string aparam = Convert.ToBase64String(abytes);
            // The parameter is concatenated directly, so EfAddress must already end where the
            // parameter belongs.
            string address = Kz.Config.EfAddress + aparam;
            string json = GTINUtils.Write(Kz.Json, info);

            // Отправить асинхронно
            string result = await Kz.AsyncRest
                .Url(address)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Certificate(Kz.Cert.Self)
                .Content(json)
                .POST();

            // Распознать результат
            string data = result;
            GTINEfApiInfo info2 = GTINUtils.Read<GTINEfApiInfo>(Kz.Json, data);

            // Сконфигурировать
            task.GTINFactory.ApplyEfResponse(info.Document, info2);
            // The friendly message and the developer error are checked independently, so both can
            // be written for one response.
            if (!string.IsNullOrWhiteSpace(info2.ErrorFriendly))
            {
                // Показать диагностику для конечного пользователя
                Trace.WriteLine(new GTINDisplayFault(info2.ErrorFriendly));
            }

            if (!string.IsNullOrWhiteSpace(info2.Error))
            {
                // Ошибка для диагностики разработчиков
                Trace.WriteLine(new GTINException(info2.Error));
            }

            // Success comes only from IsSuccess; any errors traced above do not change the
            // returned value.
            return (info2.IsSuccess);
        }

        /// <summary>
        /// Попробовать сохранить файл локально
        /// </summary>
        /// <param name="task"></param>
        private static bool TrySaveXml(GTINTask task)
        {
            // Any failure while building, serializing or writing the file is swallowed as false.
            // ExecuteRemote ignores the result, so a failed local save never stops the send.
            try
            {
                if (!task.Document.IsLocalSave)
                {
                    return false;
                }

                // Only the two REST send task types write an outbox file; all other tasks skip the
                // local save.
                if (!(task is GTINRestSendTask) && !(task is GTINRestSend2StepsTask))
                {
                    return false;
                }

                object obj = task.GTINFactory.CreateRequest(task.Document);
                byte[] bytes = Kz.Xml<KizXml>.AsBytes(obj);
                // For example, DocNum "12 34" and type name "X" give "12_34$X.xml". A file with
                // the same name in the outbox is overwritten by WriteAllBytes.
                string file = $"{task.Document.DocNum.Replace(" ", "_")}${task.Document.DocumentTypeName}.xml";
                file = Path.Combine(Kz.Config.OutboxFolder, file);
                File.WriteAllBytes(file, bytes);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
