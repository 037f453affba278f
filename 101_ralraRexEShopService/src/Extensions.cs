/*
 * Extension methods that run one of RabbitConfigurator's four reserve/remains, master/slave setup
 * routines against a live broker. Each public method rejects a null configuration, then passes the
 * matching configurator method to Confugure. Confugure builds a connection factory from the
 * configuration, opens a connection and a channel, and hands the channel and the configuration to
 * that routine.
 */
using System;
using ralraRex.EShop.Service.Infrastructure;
using ralraRex.Nuget._40;
using ralraRex.Rabbit;
using RabbitMQ.Client;

namespace ralraRex.EShop.Service
{
    public static class Extensions
    {
        public static void ConfugureReserveMaster(this RabbitConfigurator configurator, Rabbit.Interfaces.IRabbitConfiguration configuration)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            Confugure(configurator.ConfugureReserveMaster, configuration);
        }

        public static void ConfugureReserveSlave(this RabbitConfigurator configurator, Rabbit.Interfaces.IRabbitConfiguration configuration)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            Confugure(configurator.ConfugureReserveSlave, configuration);
        }

        public static void ConfugureRemainsMaster(this RabbitConfigurator configurator, Rabbit.Interfaces.IRabbitConfiguration configuration)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            Confugure(configurator.ConfugureRemainsMaster, configuration);
        }

        public static void ConfugureRemainsSlave(this RabbitConfigurator configurator, Rabbit.Interfaces.IRabbitConfiguration configuration)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            Confugure(configurator.ConfugureRemainsSlave, configuration);
        }

        /// <summary>
        /// The connection and channel exist only for this one setup call. They are disposed channel
        /// first once the action returns or throws, so every call opens a new broker connection.
        /// </summary>
        private static void Confugure(Action<IModel, Rabbit.Interfaces.IRabbitConfiguration> action,
                                      Rabbit.Interfaces.IRabbitConfiguration configuration)
        {
            ConnectionFactory factory = configuration.CreateFactory();
            using (IConnection connection = factory.CreateConnection())
            using (IModel model = connection.CreateModel())
                action(model, configuration);
        }
    }
}
