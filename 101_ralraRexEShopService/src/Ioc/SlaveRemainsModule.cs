/*
 * Registers, only when the service is started with the remains option, the parts that carry
 * remains messages from a Slave node over RabbitMQ. A singleton RemainsQueue is exposed as the
 * Slave-named observable of RemainsMessage. A Rabbit-backed IQueue and a per-resolve
 * SlaveRemainsHandler subscriber are added only when the node is not both Master and Slave. Both
 * Rabbit pieces read the same named configuration.
 */
using Autofac;
using Autofac.Core;
using ralraRex.EShop.Core;
using ralraRex.EShop.Core.Handlers;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Core.Queues;
using ralraRex.Messaging;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.Rabbit.Configurations;
using ralraRex.Rabbit.Interfaces;
using System;

using Logger = NLog.Logger;
using LogManager = NLog.LogManager;
using ralraRex.Messaging.Rabbit;

namespace ralraRex.EShop.Service.Ioc
{
    /// <summary>
    /// Модкль отправки сообщений об остатках Slave нод
    /// </summary>
    public class SlaveRemainsModule : Module
    {
        private static readonly Logger Logger = LogManager.GetLogger(typeof(SlaveRemainsModule).ExplainName());
        /// <summary>
        /// This key is used both as the configuration section name passed to
        /// AppConfigRabbitConfiguration and as the registration name the queue resolves it by.
        /// </summary>
        public static readonly string SlaveRemainsRabbitConfiguration = "SlaveRemainsRabbitConfiguration";

        /// <summary>
        /// Проверяется через интервал, чтобы была возможность добавлять литеры без перезапуска EShop, где
        /// отправляется сообщение
        /// </summary>
        private static readonly TimeSpan CheckRemainsInterval = TimeSpan.FromSeconds(30);

        protected override void Load(ContainerBuilder builder)
        {
            // When remains are off, nothing from this module is registered, so resolving any of
            // these services fails.
            if (!Program.StartupParameters.Remains)
                return;

            // A new configuration object is built and loaded on every resolve because it is
            // registered per dependency.
            builder.Register(context =>
                {
                    var configuration = new AppConfigRabbitConfiguration(SlaveRemainsRabbitConfiguration);
                    configuration.Load();
                    return configuration;
                })
                .Named<IRabbitConfiguration>(SlaveRemainsRabbitConfiguration)
                .InstancePerDependency();
            // For example, a NodeType with both Master and Slave flags gives true, while Slave
            // alone gives false.
            var collectOnly = Program.StartupParameters.NodeType.HasFlag(Parameters.NodeType.Master) &&
                              Program.StartupParameters.NodeType.HasFlag(Parameters.NodeType.Slave);

            builder.RegisterType<RemainsQueue>()
                .Named<ralraRex.Messaging.Interfaces.Infrastructure.IObservable<RemainsMessage>>(CommonModule.Slave)
                .OnActivated(args =>
                {
                    // Each activation gets a Slave-prefixed id with a fresh Guid, so instances can
                    // be told apart.
                    args.Instance.Id = $"{CommonModule.Slave}-{Guid.NewGuid()}";
                    //Slave может выступать как Master для отправки остатков. В обычном случае это не нужно.
                    args.Instance.CollectOnly = collectOnly;
                })
                .SingleInstance();

            // This exit comes after the RemainsQueue registration, so the observable is still
            // available in collect-only mode.
            if (collectOnly)
            {
                Logger.Warn("Служба запущена как Master и Slave - отправка остатков со Slave'а отключена.");
                return;
            }

            // Only constructor parameters of type IRabbitConfiguration are redirected to the named
            // remains configuration; other parameters resolve normally.
            builder.RegisterType<RabbitQueue<RemainsMessage>>().As<IQueue<RemainsMessage>>()
                .WithParameter(new ResolvedParameter((info, context) => info.ParameterType == typeof(IRabbitConfiguration),
                    (info, context) => context.ResolveNamed<IRabbitConfiguration>(SlaveRemainsRabbitConfiguration)))
                .OnActivated(args =>
                {
                    args.Instance.Id = $"{CommonModule.Slave}-{Guid.NewGuid()}";
                })
                .SingleInstance();

            // Per-dependency lifetime means every resolve creates a new handler with its own id.
            builder.RegisterType<SlaveRemainsHandler>()
                .Named<ISubscriber<RemainsMessage>>(CommonModule.Slave)
                .OnActivated(args =>
                {
                    args.Instance.Id = $"{CommonModule.Slave}-{Guid.NewGuid()}";
                })
                .InstancePerDependency();
        }
    }
}
