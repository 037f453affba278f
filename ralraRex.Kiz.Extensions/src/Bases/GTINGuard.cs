using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using ralraRex.Kiz.Extensions.Traces;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Проверки и исключения службы Kz.Guard. Тексты ошибок для пользователя берутся из атрибутов
    /// <see cref="GTINFriendlyFaultAttribute"/> методов, зарегистрированных через GTINUtils.PrepareFriendlyFault.
    /// </summary>
    public static class GTINGuard
    {
        static readonly ConcurrentDictionary<string, string> FriendlyFaults = new ConcurrentDictionary<string, string>();

        /// <summary>Ошибка с текстом.</summary>
        public static void Throw(this Kz.IGuardExpander guard, string message)
        {
            throw new GTINException(message);
        }

        /// <summary>Ошибка с текстом для пользователя из <paramref name="fault"/>.</summary>
        public static void Throw(this Kz.IGuardExpander guard, GTINFault fault)
        {
            throw FromFault(null, fault);
        }

        /// <summary>Ошибка с текстом, если условие выполнено.</summary>
        public static void Throw(this Kz.IGuardExpander guard, Func<bool> condition, string message)
        {
            if (condition())
                throw new GTINException(message);
        }

        /// <summary>Ошибка с текстом для пользователя, если условие выполнено.</summary>
        public static void Throw(this Kz.IGuardExpander guard, Func<bool> condition, GTINFault fault)
        {
            if (condition())
                throw FromFault(null, fault);
        }

        /// <summary>Ошибка по исходному исключению с текстом для пользователя.</summary>
        public static void Throw(this Kz.IGuardExpander guard, Exception exception, GTINFault fault)
        {
            throw FromFault(exception, fault);
        }

        /// <summary>
        /// Передать ошибку задачи дальше: при <paramref name="ignoreErrors"/> или если ошибка уже
        /// <see cref="GTINException"/> - исходное исключение без изменений, иначе обернутое в <see cref="GTINException"/>.
        /// </summary>
        public static void Throw(this Kz.IGuardExpander guard, bool ignoreErrors, Exception exception)
        {
            if (exception == null)
                return;

            var aggregate = exception as AggregateException;
            var inner = aggregate != null ? aggregate.Flatten().InnerException ?? exception : exception;
            if (ignoreErrors || inner is GTINException)
                ExceptionDispatchInfo.Capture(inner).Throw();

            throw new GTINException(inner);
        }

        /// <summary>Ошибка с текстом по формату (для throw).</summary>
        public static GTINException Raise(this Kz.IGuardExpander guard, string format, params object[] args)
        {
            return new GTINException(GTINUtils.Format(null, format, args));
        }

        /// <summary>Исключение в виде <see cref="GTINException"/> (для throw или журнала).</summary>
        public static GTINException Raise(this Kz.IGuardExpander guard, Exception exception)
        {
            return exception as GTINException ?? new GTINException(exception);
        }

        /// <summary>
        /// Записать исключение в журнал и вернуть значение по умолчанию (ошибка не передается дальше).
        /// </summary>
        public static T Catch<T>(this Kz.IGuardExpander guard, Exception exception)
        {
            Trace.WriteLine(Raise(guard, exception));
            return default(T);
        }

        /// <summary>Текст ошибки для записи в документ.</summary>
        public static string Error(this Kz.IGuardExpander guard, Exception exception)
        {
            return GTINUtils.ToError(exception);
        }

        /// <summary>
        /// Выполнить действие; ошибка записывается в журнал и не передается дальше.
        /// </summary>
        public static void Try(this Kz.IGuardExpander guard, Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Catch<object>(guard, exception);
            }
        }

        /// <summary>
        /// Текст ошибки для пользователя по полному имени метода "Пространство.Тип.Метод"; null - не задан.
        /// </summary>
        public static string GetFriendlyFault(this Kz.IGuardExpander guard, string methodName)
        {
            string text;
            return methodName != null && FriendlyFaults.TryGetValue(methodName, out text) ? text : null;
        }

        /// <summary>
        /// Зарегистрировать тексты <see cref="GTINFriendlyFaultAttribute"/> всех методов сборки.
        /// </summary>
        public static void RegisterFriendlyFaults(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }

            foreach (var type in types)
            {
                if (type == null)
                    continue;

                foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
                {
                    var attribute = method.GetCustomAttribute<GTINFriendlyFaultAttribute>();
                    if (attribute != null)
                        FriendlyFaults[string.Format("{0}.{1}", type.FullName, method.Name)] = attribute.Text;
                }
            }
        }

        static GTINException FromFault(Exception exception, GTINFault fault)
        {
            var text = fault == null ? null : fault.Text;
            var result = exception == null ? new GTINException(text) : new GTINException(exception);
            result.ErrorFriendly = text;
            return result;
        }
    }
}
