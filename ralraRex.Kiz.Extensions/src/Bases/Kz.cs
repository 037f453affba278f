using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.Kiz.Extensions.Caches;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Точка доступа к службам маркировки. Каждая служба - "расширитель": объект-маркер,
    /// к которому подключаются методы расширения (Kz.Log.Trace, Kz.Guard.Throw, Kz.Async.Run ...).
    /// Настройки и параметры командной строки читаются через <see cref="Kz{T}"/>.
    /// </summary>
    public static class Kz
    {
        #region Расширители

        /// <summary>Асинхронное выполнение.</summary>
        public interface IAsyncExpander { }

        /// <summary>Задачи обмена.</summary>
        public interface ITaskExpander { }

        /// <summary>Общие расширения (копирование, типы, EAV).</summary>
        public interface IExtExpander { }

        /// <summary>Журнал.</summary>
        public interface ILogExpander { }

        /// <summary>Проверки и исключения.</summary>
        public interface IGuardExpander { }

        /// <summary>Текст: форматирование, хеши.</summary>
        public interface ITxtExpander { }

        /// <summary>Одиночные значения (ленивые хранилища в массиве из одного элемента).</summary>
        public interface IOneExpander { }

        /// <summary>JSON.</summary>
        public interface IJsonExpander { }

        /// <summary>HTTP-запросы к ГИС "Маркировка" и сервису eF.</summary>
        public interface IAsyncRestExpander { }

        /// <summary>Асинхронные запросы к базе данных.</summary>
        public interface IAsyncDBExpander { }

        /// <summary>Запросы к базе данных.</summary>
        public interface IDBExpander { }

        /// <summary>Пользовательский интерфейс маркировки.</summary>
        public interface IUIExpander { }

        /// <summary>Удаленные команды.</summary>
        public interface ICmdExpander { }

        /// <summary>Командная строка.</summary>
        public interface IConsoleExpander { }

        /// <summary>Сертификаты.</summary>
        public interface ICertExpander
        {
            /// <summary>Сертификат клиента для обращения к сервису eF.</summary>
            System.Security.Cryptography.X509Certificates.X509Certificate2 Self { get; }

            /// <summary>Сертификат подписи документов.</summary>
            System.Security.Cryptography.X509Certificates.X509Certificate2 Signer { get; }
        }

        sealed class Expander : IAsyncExpander, ITaskExpander, IExtExpander, ILogExpander, IGuardExpander,
            ITxtExpander, IOneExpander, IJsonExpander, IAsyncRestExpander, IAsyncDBExpander, IDBExpander,
            IUIExpander, ICmdExpander, IConsoleExpander
        {
        }

        static readonly Expander Instance = new Expander();

        public static readonly IAsyncExpander Async = Instance;
        public static readonly ITaskExpander Task = Instance;
        public static readonly IExtExpander Ext = Instance;
        public static readonly ILogExpander Log = Instance;
        public static readonly IGuardExpander Guard = Instance;
        public static readonly ITxtExpander Txt = Instance;
        public static readonly IOneExpander One = Instance;
        public static readonly IJsonExpander Json = Instance;
        public static readonly IAsyncRestExpander AsyncRest = Instance;
        public static readonly IAsyncDBExpander AsyncDB = Instance;
        public static readonly IDBExpander DB = Instance;
        public static readonly IUIExpander UI = Instance;
        public static readonly ICmdExpander Cmd = Instance;
        public static readonly IConsoleExpander Console = Instance;

        /// <summary>Сертификаты клиента и подписи (из хранилища по отпечаткам из настроек).</summary>
        public static readonly ICertExpander Cert = new GTINCertificateStore();

        /// <summary>Адреса и настройки обмена.</summary>
        public static readonly KzConfig Config = new KzConfig();

        /// <summary>Кеши обмена.</summary>
        public static readonly GTINCaches Cache = new GTINCaches();

        #endregion

        /// <summary>
        /// Работа с XML: узлы для передачи в хранимые процедуры и чтение документов.
        /// </summary>
        public static class Xml
        {
            /// <summary>
            /// Добавить пустой элемент <paramref name="name"/> в <paramref name="parent"/> (документ или элемент).
            /// </summary>
            public static XmlNode AddNode(XmlNode parent, string name)
            {
                if (parent == null)
                    throw new ArgumentNullException(nameof(parent));

                var document = parent as XmlDocument ?? parent.OwnerDocument;
                var node = document.CreateElement(name);
                parent.AppendChild(node);
                return node;
            }

            /// <summary>
            /// Добавить элемент со значением. null - пустой элемент; дата - "yyyy-MM-ddTHH:mm:ss.fff",
            /// логическое - 1/0, числа - без учета региональных настроек.
            /// </summary>
            public static XmlNode AddNode(XmlNode parent, string name, object value)
            {
                var node = AddNode(parent, name);
                var text = GTINUtils.ToInvariantString(value);
                if (text != null)
                    node.InnerText = text;
                return node;
            }

            /// <summary>
            /// Прочитать объект из XML (XmlSerializer).
            /// </summary>
            public static T Read<T>(string xml)
            {
                if (string.IsNullOrWhiteSpace(xml))
                    return default(T);

                var serializer = new XmlSerializer(typeof(T));
                using (var reader = new StringReader(xml))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Запись и чтение объектов в XML заданного формата (<see cref="KizXml"/>, <see cref="ClearXml"/>).
        /// </summary>
        public static class Xml<TFormat> where TFormat : XmlFormat, new()
        {
            static readonly TFormat Format = new TFormat();

            /// <summary>
            /// Объект в байты XML.
            /// </summary>
            public static byte[] AsBytes(object value)
            {
                if (value == null)
                    return null;

                using (var stream = new MemoryStream())
                {
                    Format.Write(stream, value);
                    return stream.ToArray();
                }
            }

            /// <summary>
            /// Объект в строку XML.
            /// </summary>
            public static string AsString(object value)
            {
                var bytes = AsBytes(value);
                return bytes == null ? null : Format.Encoding.GetString(bytes).TrimStart('\uFEFF');
            }

            /// <summary>
            /// Объект из строки XML; пустая строка - null.
            /// </summary>
            public static T As<T>(string xml) where T : class
            {
                if (string.IsNullOrWhiteSpace(xml))
                    return null;

                return (T)Format.Read(xml, typeof(T));
            }

            /// <summary>
            /// Объект из байтов XML (см. <see cref="AsBytes"/>); пустой массив - null.
            /// </summary>
            public static T As<T>(byte[] xml) where T : class
            {
                if (xml == null || xml.Length == 0)
                    return null;

                return (T)Format.Read(xml, typeof(T));
            }
        }
    }
}
