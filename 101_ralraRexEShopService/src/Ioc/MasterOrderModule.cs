/*
 * Autofac registrations for master-side order handling: a shared order queue and an order
 * dispatcher, both keyed by the master name and given Ids of the form "Master-<guid>".
 */
using System;
using Autofac;
using ralraRex.EShop.Core.Handlers;
using ralraRex.EShop.Core.Queues;
using ralraRex.EShop.Data.Models;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging.Infrastructure;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;

namespace ralraRex.EShop.Service.Ioc
{
    public class MasterOrderModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // One instance serves both as the named observable of orders and as IQueue<IOrder>.
            // That is the queue BitrixAdapter fills from GetOrders, so downloaded orders reach
            // this observable.
            builder.RegisterType<OrderQueue>()
                .Named<Messaging.Interfaces.Infrastructure.IObservable<ESHOP_ORDER>>(CommonModule.Master)
                .As<IQueue<IOrder>>()
                .OnActivated(args =>
                    {
                        args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid());
                    }).SingleInstance();

            // Per dependency, so each resolve builds a new dispatcher with a new guid in its Id.
            builder.RegisterType<OrderDispatcher>()
                   .Named<ISubscriber<ESHOP_ORDER>>(CommonModule.Master)
                   .OnActivated(args =>
                       {
                           args.Instance.Id = string.Format("{0}-{1}", CommonModule.Master, Guid.NewGuid());
                       }).InstancePerDependency();
        }
    }
}
