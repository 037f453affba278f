/*
 * Autofac registrations for the master side of reserve-message failover. Two single-instance
 * queues are registered under the master key: one for reserve responses not yet processed, one for
 * reserve requests not yet sent. Next to them are a single-instance outgoing failover handler for
 * requests and two factories that read those messages from the shared MessageStore. On activation,
 * each queue and the handler gets an Id of the form "Master-<new guid>"; being single instances,
 * each keeps one Id for the container's lifetime.
 */
using Autofac;
using ralraRex.EShop.Core.Handlers;
using ralraRex.EShop.Core.Infrastructure;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Core.Queues;
using ralraRex.Messaging.Infrastructure;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;
using System;
using System.Collections.Generic;

namespace ralraRex.EShop.Service.Ioc
{
    public class MasterFailoverModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Named rather than default, so only components that ask for the master key get this
            // queue.
            builder.RegisterType<UnprocessedMessageQueue<ReserveResponseMessage>>()
                   .Named<Messaging.Interfaces.Infrastructure.IObservable<ReserveResponseMessage>>(CommonModule.Master).OnActivated(args =>
                                                                                            {
                                                                                                args.Instance.Id =
                                                                                                    string.Format(
                                                                                                        "{0}-{1}",
                                                                                                        CommonModule.Master,
                                                                                                        Guid.NewGuid());
                                                                                            })
                   .SingleInstance();

            builder.Register(context =>
                             {
                                 // The outer context cannot be used after this delegate returns,
                                 // so the delegate captures a long-lived IComponentContext for the
                                 // returned function to use later.
                                 IComponentContext ctx = context.Resolve<IComponentContext>();
                                 // Each call resolves MessageStore again (the shared
                                 // CachedMessageStore) and returns its unprocessed responses at
                                 // that moment, not a snapshot taken at registration.
                                 return new Func<IEnumerable<ReserveResponseMessage>>(() =>
                                                                                      {
                                                                                          var messageStore =
                                                                                              ctx.Resolve<MessageStore>();
                                                                                          return
                                                                                              messageStore.
                                                                                                  GetUnprocessedResponses();
                                                                                      });
                             }).As<Func<IEnumerable<ReserveResponseMessage>>>().SingleInstance();

            // Single-instance queue for reserve requests not yet sent, under the master key, with
            // its own "Master-<guid>" Id.
            builder.RegisterType<NotSentMessageQueue<ReserveRequestMessage>>()
                   .Named<Messaging.Interfaces.Infrastructure.IObservable<ReserveRequestMessage>>(CommonModule.Master).OnActivated(args =>
                                                                                           {
                                                                                               args.Instance.Id =
                                                                                                   string.Format(
                                                                                                       "{0}-{1}",
                                                                                                       CommonModule.Master,
                                                                                                       Guid.NewGuid());
                                                                                           }).SingleInstance();

            // Single-instance subscriber for outgoing reserve requests under the master key; its
            // Id is set on first activation.
            builder.RegisterType<OutgoingFailoverHandler<ReserveRequestMessage>>()
                   .Named<ISubscriber<ReserveRequestMessage>>(CommonModule.Master).OnActivated(args =>
                                                                                           {
                                                                                               args.Instance.Id =
                                                                                                   string.Format(
                                                                                                       "{0}-{1}",
                                                                                                       CommonModule.Master,
                                                                                                       Guid.NewGuid());
                                                                                           }).SingleInstance();
            builder.Register(context =>
                             {
                                 IComponentContext ctx = context.Resolve<IComponentContext>();
                                 // Same pattern as the response factory: each call reads the
                                 // current not-sent requests from the shared MessageStore.
                                 return new Func<IEnumerable<ReserveRequestMessage>>(() =>
                                                                                         {
                                                                                             var messageStore =
                                                                                                 ctx.Resolve<MessageStore>();
                                                                                             return
                                                                                                 messageStore.
                                                                                                     GetNotSentRequests();
                                                                                         });
                             }).As<Func<IEnumerable<ReserveRequestMessage>>>().SingleInstance();
        }
    }
}
