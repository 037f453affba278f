/*
 * Registers the slave-side recovery sources with Autofac, but only when the AutoRecovery startup
 * flag is set. One queue publishes unprocessed reserve requests and another publishes responses
 * that were not sent, and a single failover handler subscribes to those responses. Each source can
 * read a delegate that pulls its backlog from MessageStore on every call.
 */
using System;
namespace ralraRex.EShop.Service.Ioc
{
	using System.Collections.Generic;

	using Autofac;

	using ralraRex.EShop.Core.Handlers;
	using ralraRex.EShop.Core.Infrastructure;
	using ralraRex.EShop.Core.Models.Messages;
	using ralraRex.EShop.Core.Queues;
	using ralraRex.Messaging.Interfaces.Handlers;
	using ralraRex.Messaging.Interfaces.Infrastructure;

	public class SlaveFailoverModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			if (!Program.StartupParameters.AutoRecovery)
			{
				return;
			}

			builder.RegisterType<UnprocessedMessageQueue<ReserveRequestMessage>>().Named<IObservable<ReserveRequestMessage>>(CommonModule.Slave)
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Slave, Guid.NewGuid()); })
				.SingleInstance();

			builder.Register(
				context =>
					{
						// The context passed to a registration lambda is temporary and must not be
						// kept, so a lasting IComponentContext is resolved here for the delegate
						// to capture.
						var ctx = context.Resolve<IComponentContext>();

						Func<IEnumerable<ReserveRequestMessage>>
							func =
								() =>
									{
										// MessageStore is resolved anew on each call of the
										// delegate rather than once when the delegate is built.
										var store = ctx.Resolve<MessageStore>();
										return store.GetUnprocessedRequests();
									};

						return func;
					}).As<Func<IEnumerable<ReserveRequestMessage>>>().SingleInstance();

			builder.RegisterType<NotSentMessageQueue<ReserveResponseMessage>>().Named<IObservable<ReserveResponseMessage>>(CommonModule.Slave)
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Slave, Guid.NewGuid()); })
				.SingleInstance();

			// Unlike the handlers in the master modules, this failover handler is one shared
			// instance.
			builder.RegisterType<OutgoingFailoverHandler<ReserveResponseMessage>>().Named<ISubscriber<ReserveResponseMessage>>(CommonModule.Slave)
				.OnActivated(args => { args.Instance.Id = string.Format("{0}-{1}", CommonModule.Slave, Guid.NewGuid()); })
				.SingleInstance();

			builder.Register(
				context =>
					{
						var ctx = context.Resolve<IComponentContext>();

						Func<IEnumerable<ReserveResponseMessage>>
							func =
								() =>
									{
										var store = ctx.Resolve<MessageStore>();
										return store.GetNotSentResponses();
									};

						return func;
					}).As<Func<IEnumerable<ReserveResponseMessage>>>().SingleInstance();
		}
	}
}
