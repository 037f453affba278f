/*
 * Registers the Slave side of literal reservation over RabbitMQ, with no startup condition. One
 * Rabbit queue, exposed as the Slave-named observable, receives ReserveRequestMessage. A second
 * Rabbit queue, registered as IQueue, carries ReserveResponseMessage. Both queues share the
 * reserve configuration, and a request handler and a request dispatcher are registered for that
 * request and response pair. A lot-selection policy is also supplied.
 */
using Autofac;
using ralraRex.EShop.Core;
using ralraRex.EShop.Core.Handlers;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.MetaData.Server;
using ralraRex.Messaging;
using ralraRex.Messaging.Handlers;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.Rabbit.Configurations;
using ralraRex.Rabbit.Interfaces;
using ralraRex.WholesaleBid.Data;
using ralraRex.WholesaleBid.Data.Interfaces;
using NLog;
using System;
using Autofac.Core;
using ralraRex.Messaging.Rabbit;

namespace ralraRex.EShop.Service.Ioc
{
    /// <summary>
    /// Модуль для запуска слушателя очереди, которая слушает запросы в резервированию литер.
    /// </summary>
    public class SlaveReserveModule : Module
    {
        /// <summary>
        /// This value serves both as the app configuration section name and as the registration
        /// name the queues resolve their configuration by.
        /// </summary>
        public static string SlaveReserveRabbitConfiguration = "SlaveReserveRabbitConfiguration";

        protected override void Load(ContainerBuilder builder)
        {
            // Each resolve yields a new handler with a Slave-prefixed, Guid-based id.
            builder.RegisterType<RequestHandler>()
                .As<IRequestHandler<ReserveRequestMessage, ReserveResponseMessage>>()
                .OnActivated(args =>
                {
                    args.Instance.Id = $"{CommonModule.Slave}-{Guid.NewGuid()}";
                })
                .InstancePerDependency();

            // The dispatcher is registered under the Slave name, so consumers must resolve it by
            // that name.
            builder.RegisterType<RequestDispatcher<ReserveRequestMessage, ReserveResponseMessage>>()
                .Named<ISubscriber<ReserveRequestMessage>>(CommonModule.Slave)
                .OnActivated(args =>
                {
                    args.Instance.Id = $"{CommonModule.Slave}-{Guid.NewGuid()}";
                })
                .InstancePerDependency();

            builder.Register(context =>
                {
                    // The configuration is loaded on every resolve because the registration is per
                    // dependency.
                    var configuration = new AppConfigRabbitConfiguration(SlaveReserveRabbitConfiguration);
                    configuration.Load();
                    return configuration;
                })
                .Named<IRabbitConfiguration>(SlaveReserveRabbitConfiguration)
                .InstancePerDependency();

            //Очередь для приема запросов на резервирование литер
            builder.RegisterType<RabbitQueue<ReserveRequestMessage>>()
                .Named<ralraRex.Messaging.Interfaces.Infrastructure.IObservable<ReserveRequestMessage>>(CommonModule.Slave)
                .WithParameter(new ResolvedParameter((info, context) => info.ParameterType == typeof(IRabbitConfiguration),
                    (info, context) => context.ResolveNamed<IRabbitConfiguration>(SlaveReserveRabbitConfiguration)))
                .OnActivated(args =>
                {
                    args.Instance.Id = $"{CommonModule.Slave}-{Guid.NewGuid()}";
                })
                .SingleInstance();

            // This is a singleton like the request queue but has no name, so it is resolved by the
            // IQueue of response type.
            builder.RegisterType<RabbitQueue<ReserveResponseMessage>>().As<IQueue<ReserveResponseMessage>>()
                .WithParameter(new ResolvedParameter((info, context) => info.ParameterType == typeof(IRabbitConfiguration),
                    (info, context) => context.ResolveNamed<IRabbitConfiguration>(SlaveReserveRabbitConfiguration)))
                .OnActivated(args => 
                {
                    args.Instance.Id = $"{CommonModule.Slave}-{Guid.NewGuid()}";
                })
                .SingleInstance();

            // The policy is created per resolve with true as its first argument and a connection
            // string provider resolved from the container.
            builder.Register(context => new EShopLotSelectionPolicy(true, context.Resolve<IConnectionStringProvider>()))
                .As<ILotSelectionPolicy>()
                .InstancePerDependency();
        }
    }
}
