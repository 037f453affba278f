using System;
using System.ComponentModel;
using ralraRex.Client.Core.Constants;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Настройка подключения к RabbitMQ: отправители, получатель и признаки рассылки.
    /// </summary>
    public class UCSysOptionsRabbitConfiguration : UCSysOptionSettingsGrid
    {
        static UCSysOptionsRabbitConfiguration()
        {
            // Параметры каждого подключения раскрываются в таблице свойств.
            TypeDescriptor.AddAttributes(typeof(RabbitConfigurationItem), new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
        }

        public UCSysOptionsRabbitConfiguration()
        {
            Name = "UCSysOptionsRabbitConfiguration";
        }

        protected override Type SettingsType { get { return typeof(RabbitConfiguration); } }
    }
}
