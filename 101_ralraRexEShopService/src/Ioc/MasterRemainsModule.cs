/*
 * Registers the master side of remains messaging with Autofac, but only when the Remains startup
 * flag is set. A handler subscribes to RemainsMessage, and one shared Rabbit queue publishes
 * RemainsMessage, taking its settings from a named app-config section.
 */
using System;
namespace ralraRex.EShop.Service.Ioc
{

	using ralraRex.EShop.Core.Handlers;
	using ralraRex.EShop.Core.Models.Messages;
	using ralraRex.Messaging.Interfaces.Handlers;
	using ralraRex.Messaging.Interfaces.Infrastructure;
	using ralraRex.Messaging.Rabbit;
	using ralraRex.Rabbit.Configurations;
	using ralraRex.Rabbit.Interfaces;

	using Autofac;

	public class MasterRemainsModule : Module
	{
		public static string MasterRemainsRabbitConfiguration = "MasterRemainsRabbitConfiguration";

		protected override void Load(ContainerBuilder builder)
		{
			if (!Program.StartupParameters.Remains)
			{
				return;
			}

			// A new handler is built on each resolve, and each gets its own Id: the Master name, a
			// dash and a fresh Guid.
			builder.RegisterType<MasterRemainsHandler>()
				.Named<ISubscriber<RemainsMessage>>(CommonModule.Master)
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid()); })
				.InstancePerDependency();

			builder.Register(
				context =>
					{
						// The section is read in Load before the object is returned, and a new
						// configuration is built on each resolve.
						var result = new AppConfigRabbitConfiguration(MasterRemainsRabbitConfiguration);
						result.Load();
						return result;
					}).Named<IRabbitConfiguration>(MasterRemainsRabbitConfiguration).InstancePerDependency();

			// The queue is a single instance, so its IRabbitConfiguration argument is resolved
			// once, from the named configuration above.
			builder.RegisterType<RabbitQueue<RemainsMessage>>().Named<IObservable<RemainsMessage>>(CommonModule.Master)
				.WithParameter(
					(info, context) => info.ParameterType == typeof(IRabbitConfiguration),
					(info, context) => context.ResolveNamed<IRabbitConfiguration>(MasterRemainsRabbitConfiguration))
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid()); })
				.SingleInstance();
		}
	}
}
