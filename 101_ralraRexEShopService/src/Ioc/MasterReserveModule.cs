/*
 * Registers the master side of the reserve request and response exchange with Autofac. One loaded
 * Rabbit configuration is shared by the queues. Responses arrive on an observable queue, and a
 * dispatcher passes them to a request handler. Requests go out on a request queue. A dead-request
 * queue feeds a handler that posts responses to a separate queue bound to the dead-request
 * auto-response exchange. Every component gets an Id of the form Master name, dash, new Guid.
 */
using System;
namespace ralraRex.EShop.Service.Ioc
{
	using System.Reflection;
	using Module = Autofac.Module;

	using ralraRex.EShop.Core.Handlers;
	using ralraRex.EShop.Core.Models.Messages;
	using ralraRex.EShop.Core.Queues;
	using ralraRex.EShop.Service.Infrastructure;
	using ralraRex.Messaging.Handlers;
	using ralraRex.Messaging.Interfaces.Handlers;
	using ralraRex.Messaging.Interfaces.Infrastructure;
	using ralraRex.Messaging.Rabbit;
	using ralraRex.Rabbit.Configurations;
	using ralraRex.Rabbit.Interfaces;

	using Autofac;

	public class MasterReserveModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.Register(
							context =>
								{
									var result = new MasterReserveRabbitConfiguration(CommonModule.MasterReserveRabbitConfiguration);
									result.Load();
									return result;
								}).Named<IRabbitConfiguration>(CommonModule.MasterReserveRabbitConfiguration).As<MasterReserveRabbitConfiguration>().SingleInstance();

			builder.RegisterType<RabbitQueue<ReserveResponseMessage>>().Named<IObservable<ReserveResponseMessage>>(CommonModule.Master)
				.WithParameter((info, context) => info.ParameterType == typeof(IRabbitConfiguration), (info, context) => context.ResolveNamed<IRabbitConfiguration>(CommonModule.MasterReserveRabbitConfiguration))
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid()); })
				.SingleInstance();

			builder.RegisterType<RabbitQueue<ReserveRequestMessage>>()
				.Named<IQueue<ReserveRequestMessage>>(CommonModule.Master)
				.WithParameter((info, context) => info.ParameterType == typeof(IRabbitConfiguration), (info, context) => context.ResolveNamed<IRabbitConfiguration>(CommonModule.MasterReserveRabbitConfiguration))
				.As<IQueue<ReserveRequestMessage>>()
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid()); })
				.SingleInstance();

			builder.RegisterType<ResponseHandler>()
				.As<IRequestHandler<ReserveResponseMessage, ReserveRequestMessage>>()
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid()); })
				.InstancePerDependency();

			builder.RegisterType<RequestDispatcher<ReserveResponseMessage, ReserveRequestMessage>>()
				.Named<ISubscriber<ReserveResponseMessage>>(CommonModule.Master)
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid()); })
				.InstancePerDependency();

			builder.RegisterType<DeadRequestQueue>()
				.Named<IObservable<ReserveRequestMessage>>(CommonModule.Master)
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid()); })
				.SingleInstance();

			// This is a second, separate singleton of the same queue class, distinct from the
			// observable response queue above, and it is exposed only as a named IQueue.
			builder.RegisterType<RabbitQueue<ReserveResponseMessage>>()
				.Named<IQueue<ReserveResponseMessage>>(CommonModule.Master)
				.WithParameter(
					(info, context) => info.ParameterType == typeof(IRabbitConfiguration),
					(info, context) =>
						{
							var configuration = context.Resolve<MasterReserveRabbitConfiguration>();
							// The overrides are set on a new EmptyRabbitConfiguration that starts
							// from the shared settings through Assign, so the shared singleton
							// keeps its own exchange and queue name.
							var result = new EmptyRabbitConfiguration();
							result.Assign(configuration);
							result.ExchangeName = configuration.DeadRequestAutoResponseExchange;
							result.QueueName = string.Empty;
							return result;
						})
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid()); })
				.SingleInstance();

			builder.RegisterType<DeadRequestHandler>()
				.Named<ISubscriber<ReserveRequestMessage>>(CommonModule.Master)
				.WithParameter(
					(info, context) => info.ParameterType == typeof(IQueue<ReserveResponseMessage>),
					(info, context) => context.ResolveNamed<IQueue<ReserveResponseMessage>>(CommonModule.Master))
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid()); })
				.InstancePerDependency();
		}
	}
}
