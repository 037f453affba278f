using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Методы расширения служб <see cref="Kz"/>: журнал, преобразования, JSON, одиночные значения,
    /// копирование объектов, хеши.
    /// </summary>
    public static class GTINUtils
    {
        static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffzzz"
        };

        static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        #region Журнал

        /// <summary>
        /// Записать сообщение в журнал (System.Diagnostics.Trace); аргументы подставляются по формату.
        /// </summary>
        public static void Trace(this Kz.ILogExpander log, string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(Format(null, format, args));
        }

        /// <summary>
        /// Записать в журнал объект (отчет, сообщение): его текстовое представление.
        /// </summary>
        public static void Trace(this Kz.ILogExpander log, object entry)
        {
            if (entry != null)
                System.Diagnostics.Trace.WriteLine(entry);
        }

        /// <summary>
        /// Записать в журнал сообщение типа <typeparamref name="T"/>, созданное из текста
        /// (например сообщение для показа пользователю).
        /// </summary>
        public static void Trace<T>(this Kz.ILogExpander log, string text)
        {
            System.Diagnostics.Trace.WriteLine(Activator.CreateInstance(typeof(T), text));
        }

        /// <summary>
        /// Записать исключение в журнал.
        /// </summary>
        public static void Error(this Kz.ILogExpander log, Exception exception)
        {
            if (exception != null)
                System.Diagnostics.Trace.WriteLine(exception as GTINException ?? new GTINException(exception));
        }

        /// <summary>
        /// Текст ошибки для записи в документ: описание <see cref="GTINException"/> или сообщения
        /// исключения и вложенных исключений.
        /// </summary>
        public static string ToError(this Exception exception)
        {
            if (exception == null)
                return null;

            var gtin = exception as GTINException;
            if (gtin != null && !string.IsNullOrWhiteSpace(gtin.Description))
                return gtin.Description;

            var aggregate = exception as AggregateException;
            if (aggregate != null)
                return string.Join(Environment.NewLine, aggregate.Flatten().InnerExceptions.Select(ToError));

            var messages = new List<string>();
            for (var current = exception; current != null; current = current.InnerException)
            {
                if (!messages.Contains(current.Message))
                    messages.Add(current.Message);
            }
            return string.Join(" ", messages);
        }

        #endregion

        #region Преобразования

        /// <summary>
        /// Значение в виде строки без учета региональных настроек: дата - "yyyy-MM-ddTHH:mm:ss.fff",
        /// логическое - 1/0, Guid - стандартный вид; null остается null.
        /// </summary>
        public static string ToInvariantString(object value)
        {
            if (value == null || value is DBNull)
                return null;
            if (value is string)
                return (string)value;
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (value is DateTimeOffset)
                return ((DateTimeOffset)value).ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture);
            if (value is byte[])
                return Convert.ToBase64String((byte[])value);
            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        /// <summary>
        /// Преобразовать значение к типу <typeparamref name="T"/>: строки разбираются без учета
        /// региональных настроек ("1"/"true"/"yes"/"Да" - истина, даты в ISO и дд.ММ.гггг), перечисления - по имени
        /// или числу. null и пустая строка дают значение по умолчанию.
        /// </summary>
        public static T As<T>(this object value)
        {
            var result = ChangeType(value, typeof(T));
            return result == null ? default(T) : (T)result;
        }

        static object ChangeType(object value, Type type)
        {
            if (value == null || value is DBNull)
                return null;

            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;

            if (target == typeof(string))
                return ToInvariantString(value);

            var text = value as string;
            if (text != null)
            {
                text = text.Trim();
                if (text.Length == 0)
                    return null;

                if (target == typeof(bool))
                    return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase)
                           || text.Equals("yes", StringComparison.OrdinalIgnoreCase) || text.Equals("Да", StringComparison.OrdinalIgnoreCase);
                if (target.IsEnum)
                    return Enum.Parse(target, text, true);
                if (target == typeof(Guid))
                    return Guid.Parse(text);
                if (target == typeof(DateTime))
                {
                    DateTime date;
                    if (DateTime.TryParseExact(text, new[] { "dd.MM.yyyy", "dd.MM.yyyy HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                        return date;
                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                }
                if (target == typeof(TimeSpan))
                    return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                return Convert.ChangeType(text.Replace(',', '.'), target, CultureInfo.InvariantCulture);
            }

            if (target.IsEnum)
                return Enum.ToObject(target, value);

            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Цепочки вызовов

        /// <summary>
        /// Результат функции от значения; для null (и пустой строки) - null, функция не вызывается.
        /// </summary>
        public static TResult With<TInput, TResult>(this TInput value, Func<TInput, TResult> func)
            where TInput : class
            where TResult : class
        {
            return IsAbsent(value) ? null : func(value);
        }

        /// <summary>
        /// Выполнить действие над значением, если оно есть (не null и не пустая строка); возвращает значение.
        /// </summary>
        public static TInput With<TInput>(this TInput value, Action<TInput> action)
            where TInput : class
        {
            if (!IsAbsent(value))
                action(value);
            return value;
        }

        /// <summary>
        /// Выполнить действие для каждого элемента.
        /// </summary>
        public static void Foreach<T>(this IEnumerable<T> items, Action<T> action)
        {
            if (items == null)
                return;

            foreach (var item in items)
                action(item);
        }

        /// <summary>
        /// Выполнить для каждого элемента функцию (например присваивание); ее результат не нужен.
        /// </summary>
        public static void Foreach<T, TResult>(this IEnumerable<T> items, Func<T, TResult> func)
        {
            if (items == null)
                return;

            foreach (var item in items)
                func(item);
        }

        static bool IsAbsent(object value)
        {
            return value == null || (value is string && ((string)value).Length == 0);
        }

        #endregion

        #region JSON

        /// <summary>
        /// Объект из JSON; пустая строка - значение по умолчанию.
        /// </summary>
        public static T Read<T>(this Kz.IJsonExpander json, string text)
        {
            return string.IsNullOrWhiteSpace(text) ? default(T) : JsonConvert.DeserializeObject<T>(text, JsonSettings);
        }

        /// <summary>
        /// Объект в JSON (пустые значения не пишутся).
        /// </summary>
        public static string Write(this Kz.IJsonExpander json, object value)
        {
            return JsonConvert.SerializeObject(value, JsonSettings);
        }

        #endregion

        #region Одиночные значения

        /// <summary>
        /// Значение из хранилища (массив из одного элемента).
        /// </summary>
        public static T Read<T>(this Kz.IOneExpander one, T[] holder)
        {
            lock (holder)
            {
                return holder[0];
            }
        }

        /// <summary>
        /// Записать значение в хранилище.
        /// </summary>
        public static void Write<T>(this Kz.IOneExpander one, T[] holder, T value)
        {
            lock (holder)
            {
                holder[0] = value;
            }
        }

        /// <summary>
        /// Значение из хранилища; пустое хранилище заполняется результатом <paramref name="factory"/> один раз.
        /// </summary>
        public static T Get<T>(this Kz.IOneExpander one, T[] holder, Func<T> factory)
        {
            lock (holder)
            {
                if (holder[0] == null)
                    holder[0] = factory();
                return holder[0];
            }
        }

        /// <summary>
        /// То же для значения: хранилище T?[] (null - ещё не прочитано), результат - само значение.
        /// </summary>
        public static T Get<T>(this Kz.IOneExpander one, T?[] holder, Func<T> factory) where T : struct
        {
            lock (holder)
            {
                if (holder[0] == null)
                    holder[0] = factory();
                return holder[0].Value;
            }
        }

        #endregion

        #region Объекты и типы

        /// <summary>
        /// Поверхностная копия объекта (значения полей копируются, ссылки общие).
        /// </summary>
        public static T MemberwiseCopy<T>(this Kz.IExtExpander ext, T value) where T : class
        {
            return value == null ? null : (T)MemberwiseCloneMethod.Invoke(value, null);
        }

        /// <summary>
        /// Тип по полному имени среди загруженных сборок; null - не найден.
        /// </summary>
        public static Type ResolveType(this Kz.IExtExpander ext, string typeName)
        {
            if (string.IsNullOrWhiteSpace(typeName))
                return null;

            var type = Type.GetType(typeName, false);
            if (type != null)
                return type;

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName, false);
                if (type != null)
                    return type;
            }
            return null;
        }

        /// <summary>
        /// Объект в виде строк "свойство - значение" (<see cref="Bases.Eav"/>): вложенные объекты
        /// раскрываются уровнями, элементы массивов - отдельными строками.
        /// </summary>
        public static Eav[] Eav(this Kz.IExtExpander ext, object value)
        {
            var result = new List<Eav>();
            if (value != null)
                AddEav(result, value, -1, 0, new HashSet<object>());
            return result.ToArray();
        }

        static void AddEav(List<Eav> result, object value, int parentId, int level, HashSet<object> visited)
        {
            if (!visited.Add(value))
                return;

            foreach (var property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || !property.CanRead)
                    continue;

                var item = property.GetValue(value, null);
                if (item == null)
                    continue;

                var row = new Eav
                {
                    Id = result.Count,
                    ParentId = parentId,
                    Level = level,
                    Property = property.Name,
                    Attribute = GetDisplayName(property)
                };
                result.Add(row);

                if (IsSimple(item.GetType()))
                {
                    row.Value = item;
                    continue;
                }

                var items = item as System.Collections.IEnumerable;
                if (items != null)
                {
                    var index = 0;
                    foreach (var element in items)
                    {
                        if (element == null)
                            continue;

                        var elementRow = new Eav
                        {
                            Id = result.Count,
                            ParentId = row.Id,
                            Level = level + 1,
                            Property = string.Format("{0}[{1}]", property.Name, index++),
                            Attribute = row.Attribute
                        };
                        result.Add(elementRow);
                        if (IsSimple(element.GetType()))
                            elementRow.Value = element;
                        else
                            AddEav(result, element, elementRow.Id, level + 2, visited);
                    }
                    continue;
                }

                AddEav(result, item, row.Id, level + 1, visited);
            }
        }

        static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                   || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(Guid)
                   || type == typeof(TimeSpan);
        }

        static string GetDisplayName(PropertyInfo property)
        {
            var description = property.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), true)
                .Cast<System.ComponentModel.DescriptionAttribute>().FirstOrDefault();
            return description != null ? description.Description : property.Name;
        }

        #endregion

        #region Текст

        /// <summary>
        /// Подставить аргументы в формат; без аргументов формат возвращается как есть (фигурные
        /// скобки текста не считаются ошибкой).
        /// </summary>
        public static string Format(this Kz.ITxtExpander txt, string format, params object[] args)
        {
            if (format == null)
                return null;
            if (args == null || args.Length == 0)
                return format;

            try
            {
                return string.Format(CultureInfo.CurrentCulture, format, args);
            }
            catch (FormatException)
            {
                return format + " " + string.Join(", ", args.Select(x => Convert.ToString(x, CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// SHA-256 байтов в шестнадцатеричном виде (строчные буквы).
        /// </summary>
        public static string GetHashSha256(this Kz.ITxtExpander txt, byte[] data)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(data ?? new byte[0]);
                var result = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    result.Append(b.ToString("x2", CultureInfo.InvariantCulture));
                return result.ToString();
            }
        }

        /// <summary>
        /// Устойчивый идентификатор строки: MD5 текста UTF-8 в виде Guid.
        /// </summary>
        public static Guid GetHash(this Kz.ITxtExpander txt, string text)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)));
            }
        }

        #endregion

        #region Сообщения пользователю

        /// <summary>
        /// Зарегистрировать тексты ошибок для пользователя из атрибутов <see cref="GTINFriendlyFaultAttribute"/>
        /// методов указанных сборок (файлов рядом с программой или уже загруженных сборок).
        /// </summary>
        public static void PrepareFriendlyFault(this Kz.IGuardExpander guard, params string[] assemblyFiles)
        {
            foreach (var file in assemblyFiles ?? new string[0])
            {
                var assembly = LoadAssembly(file);
                if (assembly != null)
                    GTINGuard.RegisterFriendlyFaults(assembly);
            }
        }

        static Assembly LoadAssembly(string file)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            var loaded = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(x => string.Equals(x.GetName().Name, name, StringComparison.OrdinalIgnoreCase));
            if (loaded != null)
                return loaded;

            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }

        /// <summary>
        /// Дождаться, пока окно ожидания (слушатель журнала со свойством IsStarted) будет показано;
        /// не более 10 секунд.
        /// </summary>
        public static void AwaitWhenDisplayWaitingStarted()
        {
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (DateTime.UtcNow < deadline && !IsDisplayWaitingStarted())
                Thread.Sleep(50);
        }

        static bool IsDisplayWaitingStarted()
        {
            TraceListener[] listeners;
            lock (System.Diagnostics.Trace.Listeners)
            {
                listeners = System.Diagnostics.Trace.Listeners.Cast<TraceListener>().ToArray();
            }

            foreach (var listener in listeners)
            {
                var property = listener.GetType().GetProperty("IsStarted", BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
                if (property == null || property.PropertyType != typeof(bool))
                    continue;

                var target = property.GetGetMethod().IsStatic ? null : listener;
                if (!(bool)property.GetValue(target, null))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Сохранить копию отправляемого документа в папку исходящих, если это задано в документе.
        /// Имя файла - номер документа и вид документа: "12_3$Invoice.xml".
        /// </summary>
        public static bool TrySaveXml(KizDocument document, byte[] bytes)
        {
            try
            {
                if (document == null || bytes == null || !document.IsLocalSave)
                    return false;

                var folder = Kz.Config.OutboxFolder;
                Directory.CreateDirectory(folder);
                var file = string.Format("{0}${1}.xml", (document.DocNum ?? string.Empty).Replace(" ", "_"), document.DocumentTypeName);
                foreach (var c in Path.GetInvalidFileNameChars())
                    file = file.Replace(c, '_');
                File.WriteAllBytes(Path.Combine(folder, file), bytes);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        #endregion
    }
}
