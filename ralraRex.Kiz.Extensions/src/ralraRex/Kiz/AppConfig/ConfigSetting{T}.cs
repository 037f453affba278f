using System;
using System.Globalization;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Настройка файла конфигурации (appSettings или connectionStrings) с именем типа-наследника
    /// и значением по умолчанию; читается через Kz&lt;Тип&gt;.As.
    /// </summary>
    public abstract class ConfigSetting<T> : IConfigSetting
    {
        protected ConfigSetting()
        {
        }

        protected ConfigSetting(T defaultValue)
        {
            Default = defaultValue;
        }

        /// <summary>Значение по умолчанию.</summary>
        public T Default { get; private set; }

        string IConfigSetting.DefaultValue
        {
            get { return Default == null ? null : Convert.ToString(Default, CultureInfo.InvariantCulture); }
        }
    }
}
