using System;
using System.Collections.Generic;
using System.Configuration;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Параметры командной строки и настройки, читаемые через <see cref="Kz{T}"/>.
    /// Параметр командной строки: "/Имя", "-Имя", "--Имя" или "Имя", со значением через ":" или "="
    /// ("/DocumentType:Invoice", "-SigningDocument=текст"). Имена сравниваются без учета регистра.
    /// </summary>
    public static class KzArguments
    {
        static readonly object Sync = new object();
        static Dictionary<string, string> _arguments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Разобрать параметры командной строки; предыдущий разбор заменяется.
        /// </summary>
        public static void Parse(string[] args)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (args != null)
            {
                foreach (var arg in args)
                {
                    if (string.IsNullOrWhiteSpace(arg))
                        continue;

                    var text = arg.Trim();
                    if (text.StartsWith("--", StringComparison.Ordinal))
                        text = text.Substring(2);
                    else if (text[0] == '/' || text[0] == '-')
                        text = text.Substring(1);

                    var separator = text.IndexOfAny(new[] { ':', '=' });
                    var name = separator < 0 ? text : text.Substring(0, separator);
                    var value = separator < 0 ? string.Empty : text.Substring(separator + 1).Trim('"');
                    if (name.Length > 0)
                        result[name] = value;
                }
            }

            lock (Sync)
            {
                _arguments = result;
            }
        }

        /// <summary>
        /// Разобрать параметры командной строки программы (Kz.Console.ParseArguments(args)),
        /// после чего они читаются через Kz&lt;Тип&gt;.Is / Kz&lt;Тип&gt;.As.
        /// </summary>
        public static void ParseArguments(this Kz.IConsoleExpander console, string[] args)
        {
            Parse(args);
        }

        /// <summary>
        /// Значение параметра по типу: командная строка, appSettings, connectionStrings, значение по умолчанию.
        /// </summary>
        public static string Value(Type type)
        {
            var name = type.Name;

            string value;
            if (TryArgument(name, out value))
                return value;

            value = FromConfig(name);
            if (value != null)
                return value;

            return DefaultOf(type);
        }

        /// <summary>
        /// Параметр указан в командной строке или задан в файле конфигурации непустым значением.
        /// </summary>
        public static bool IsSet(Type type)
        {
            string value;
            if (TryArgument(type.Name, out value))
                return true;

            return !string.IsNullOrWhiteSpace(FromConfig(type.Name));
        }

        static bool TryArgument(string name, out string value)
        {
            lock (Sync)
            {
                return _arguments.TryGetValue(name, out value);
            }
        }

        static string FromConfig(string name)
        {
            try
            {
                var setting = ConfigurationManager.AppSettings[name];
                if (setting != null)
                    return setting;

                var connection = ConfigurationManager.ConnectionStrings[name];
                return connection == null ? null : connection.ConnectionString;
            }
            catch (ConfigurationErrorsException)
            {
                return null;
            }
        }

        static string DefaultOf(Type type)
        {
            if (!typeof(IConfigSetting).IsAssignableFrom(type) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
                return null;

            var setting = (IConfigSetting)Activator.CreateInstance(type);
            return setting.DefaultValue;
        }
    }
}
