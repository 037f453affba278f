/*
 * Declares the RabbitMQ exchanges, queues and bindings for a reserve flow and a remains flow, each
 * in a master and a slave variant. The constructor fixes the set of node names: the given list
 * plus the local node id. The reserve master setup builds one queue per name from that set. Each
 * configure method takes an open channel and a configuration and checks both for null before
 * declaring anything.
 */
using System;
using System.Collections.Generic;
using ralraRex.EShop.Data.Models;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Rabbit.Interfaces;
using RabbitMQ.Client;

namespace ralraRex.EShop.Service.Infrastructure
{
    public class RabbitConfigurator
    {
        private readonly ShopProjection _shop;
        /// <summary>
        /// Node names with duplicates collapsed. The local IdNode is always added, so the set is
        /// never empty even when nodes is.
        /// </summary>
        private readonly HashSet<string> _nodes;

        public RabbitConfigurator(ShopProjection shop, IEnumerable<string> nodes, INodeConfiguration nodeConfiguration)
        {
            if (shop == null)
            {
                throw new ArgumentNullException("shop");
            }
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }
            if (nodeConfiguration == null)
            {
                throw new ArgumentNullException("nodeConfiguration");
            }

            _shop = shop;
            _nodes = new HashSet<string>(nodes) {nodeConfiguration.IdNode};
        }

        /// <summary>
        /// Routes by node: a message published to the direct exchange with a node name as routing
        /// key reaches only that node's queue. One published with an empty key passes through the
        /// exchange-to-exchange binding into the fanout and reaches every node queue.
        /// </summary>
        public void ConfugureReserveMaster(IModel channel, IRabbitConfiguration configuration)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            var exchangeName = configuration.ExchangeName;
            // With ExchangeName "reserve" and nodes {"n1","n2"}, this yields "reserve.broadcast",
            // and the loop below declares "reserve.n1" and "reserve.n2".
            var exchangeNameNotifier = string.Format("{0}.broadcast", configuration.ExchangeName);
            channel.ExchangeDeclare(exchangeName, "direct", true);
            channel.ExchangeDeclare(exchangeNameNotifier, "fanout", true);
            channel.ExchangeBind(exchangeNameNotifier, exchangeName, string.Empty);

            foreach (var node in _nodes)
            {
                var queue = string.Format("{0}.{1}", configuration.ExchangeName, node);
                // Durable, not exclusive, not auto-deleted, so the queue outlives consumer
                // disconnects.
                channel.QueueDeclare(queue, true, false, false);
                channel.QueueBind(queue, exchangeName, node);
                channel.QueueBind(queue, exchangeNameNotifier, string.Empty);
            }

            channel.QueueDeclare(configuration.QueueName, true, false, false);
        }

        public void ConfugureReserveSlave(IModel channel, IRabbitConfiguration configuration)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            channel.QueueDeclare(configuration.QueueName, true, false, false);

            // This two-argument overload declares a non-durable exchange. The empty-key binding
            // below matches only messages published with an empty routing key.
            channel.ExchangeDeclare(configuration.ExchangeName, "direct");
            channel.QueueDeclare(configuration.ExchangeName, true, false, false);
            channel.QueueBind(configuration.ExchangeName, configuration.ExchangeName, string.Empty);
        }

        public void ConfugureRemainsMaster(IModel channel, IRabbitConfiguration configuration)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            channel.QueueDeclare(configuration.QueueName, true, false, false);
        }
        
        public void ConfugureRemainsSlave(IModel channel, IRabbitConfiguration configuration)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            // Messages published to this exchange with an empty routing key land in QueueName.
            channel.ExchangeDeclare(configuration.ExchangeName, "direct");
            channel.QueueDeclare(configuration.QueueName, true, false, false);
            channel.QueueBind(configuration.QueueName, configuration.ExchangeName, string.Empty);
        }
    }
}
