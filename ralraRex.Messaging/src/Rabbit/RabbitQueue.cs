/*
 * Moves messages of type T through a RabbitMQ broker. Push and Pop share one lazily opened
 * connection and one publish channel, and both are guarded by the sync lock. Subscribe opens a
 * second, consuming channel once on the same connection, and OnReceived handles each delivery made
 * on it. Bodies travel as the JSON of an EntityContainer: they are written with the Zip serializer
 * and read back with whichever serializer the container names, so Serialize and Deserialize must
 * stay symmetric. Dispose closes all three broker objects and makes later Subscribe calls throw.
 */
using System;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using NLog;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using ralraRex.Messaging.Infrastructure;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.Messaging.Interfaces.Messages;
using ralraRex.Messaging.Rabbit.Interfaces.Messages;
using ralraRex.Rabbit;
using ralraRex.Rabbit.Interfaces;
using ralraRex.Serialization.Interfaces;
using ralraRex.Serialization.Models;

namespace ralraRex.Messaging.Rabbit
{
	/// <summary>
	/// A message queue on RabbitMQ. Push publishes a message (compressed) to the configured exchange
	/// with the message's routing key, or straight to the configured queue when there is no
	/// exchange. Once it has a subscriber it reads the configured queue and hands each message to
	/// the subscribers under the message's lock: a handled message is acknowledged, another one is
	/// returned to the queue, an unreadable one is dropped.
	/// </summary>
	public class RabbitQueue<T> : Messaging.Interfaces.Infrastructure.IObservable<T>, IQueue<T>, IDisposable
		where T : class
	{
		private static readonly Logger Logger = LogManager.GetLogger(typeof(RabbitQueue<T>).ExplainName());
		/// <summary>
		/// Pause before a message the subscribers did not handle is returned to the queue. With a
		/// prefetch of one, this pause also holds back the next delivery on the consuming channel,
		/// so a failing message is not redelivered in a tight loop.
		/// </summary>
		private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(1);

		private readonly IRabbitConfiguration configuration;
		private readonly Func<ContentType, IEntitySerializer> getSerializer;
		private readonly LockManager lockManager;
		private readonly SubscriberList<T> subscribers = new SubscriberList<T>();
		/// <summary>
		/// Guards the connection and both channels. RabbitMQ channels must not be used from several
		/// threads at once, so every publish, get and channel creation runs under this lock.
		/// </summary>
		private readonly object sync = new object();
		private IConnection connection;
		private IModel publishChannel;
		private IModel consumeChannel;
		private bool disposed;

		public RabbitQueue(IRabbitConfiguration configuration, Func<ContentType, IEntitySerializer> getSerializer, LockManager lockManager)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			if (getSerializer == null)
				throw new ArgumentNullException("getSerializer");
			if (lockManager == null)
				throw new ArgumentNullException("lockManager");
			this.configuration = configuration;
			this.getSerializer = getSerializer;
			this.lockManager = lockManager;
		}

		/// <summary>
		/// Passed to the subscribers with each dispatched message and shown by ToString.
		/// </summary>
		public object Id { get; set; }

		/// <summary>
		/// The message body as sent: the JSON of the message's container.
		/// </summary>
		private byte[] Serialize(T message)
		{
			// Always writes with the Zip serializer. The container records its content type, and
			// Deserialize uses that type to pick the reader.
			EntityContainer container = getSerializer(ContentType.Zip).Serialize(message);
			return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(container));
		}

		private T Deserialize(byte[] body)
		{
			EntityContainer container = JsonConvert.DeserializeObject<EntityContainer>(Encoding.UTF8.GetString(body));
			// A body holding the JSON literal null deserializes to a null container. Treating it
			// as a format error makes Pop drop it and OnReceived reject it without requeue.
			if (container == null)
				throw new FormatException("Пустое сообщение");
			return getSerializer(container.ContentType).Deserialize<T>(container);
		}

		public void Push(T message)
		{
			if (message == null)
				throw new ArgumentNullException("message");
			byte[] body = Serialize(message);
			IHasRoutingKey routed = message as IHasRoutingKey;
			string exchange = configuration.ExchangeName ?? string.Empty;
			// Without an exchange, the message goes to the default exchange with the queue name as
			// key, which RabbitMQ routes straight to that queue. With exchange "orders", a message
			// whose RoutingKey is "a.b" is sent with "a.b", and one without IHasRoutingKey or with
			// a null key is sent with an empty key.
			string routingKey = exchange.Length == 0 ? configuration.QueueName : (routed == null ? string.Empty : routed.RoutingKey ?? string.Empty);
			lock (sync)
			{
				IModel channel = GetPublishChannel();
				IBasicProperties properties = channel.CreateBasicProperties();
				// Sets persistent delivery mode, the content type and the CLR type name of T.
				// Message and correlation ids are copied only for IMessage values.
				properties.Persistent = true;
				properties.ContentType = "application/json";
				properties.Type = typeof(T).FullName;
				IMessage idMessage = message as IMessage;
				if (idMessage != null)
				{
					properties.MessageId = idMessage.IdMessage.ToString();
					if (idMessage.CorrelationId != null)
						properties.CorrelationId = idMessage.CorrelationId;
				}
				channel.BasicPublish(exchange, routingKey, properties, body);
			}
		}

		public T Pop()
		{
			lock (sync)
			{
				// Gets with manual acknowledgement on the publish channel, so the message stays
				// unacknowledged until it has been read. An empty queue gives null.
				BasicGetResult result = GetPublishChannel().BasicGet(configuration.QueueName, false);
				if (result == null)
					return null;
				try
				{
					T message = Deserialize(result.Body.ToArray());
					publishChannel.BasicAck(result.DeliveryTag, false);
					return message;
				}
				catch
				{
					// An unreadable message is rejected without requeue and the error is rethrown,
					// so the caller sees the failure but the message is not returned to the queue.
					publishChannel.BasicNack(result.DeliveryTag, false, false);
					throw;
				}
			}
		}

		public void Subscribe(ISubscriber<T> subscriber)
		{
			// The subscriber is listed before the disposed check. Every later subscriber only
			// joins the list, because the consumer below is created once, for the first subscriber
			// on a non-empty queue name.
			subscribers.Add(subscriber);
			lock (sync)
			{
				if (disposed)
					throw new ObjectDisposedException(ToString());
				if (consumeChannel != null || string.IsNullOrEmpty(configuration.QueueName))
					return;
				consumeChannel = GetConnection().CreateModel();
				// Prefetch of one: the broker hands this channel one unacknowledged message at a
				// time, so deliveries are handled strictly one after another.
				consumeChannel.BasicQos(0, 1, false);
				EventingBasicConsumer consumer = new EventingBasicConsumer(consumeChannel);
				consumer.Received += OnReceived;
				// Manual acknowledgement lets OnReceived decide for each message whether to ack,
				// requeue or drop it.
				consumeChannel.BasicConsume(configuration.QueueName, false, consumer);
				Logger.Info("Очередь {0} слушает {1} на {2}", this, configuration.QueueName, configuration.Host);
			}
		}

		private void OnReceived(object sender, BasicDeliverEventArgs args)
		{
			// Acks and nacks must go to the channel that delivered the message, so the channel is
			// taken from the consumer rather than from the field.
			IModel channel = ((EventingBasicConsumer)sender).Model;
			T message;
			try
			{
				message = Deserialize(args.Body.ToArray());
			}
			catch (Exception e)
			{
				Logger.Error(e, "Сообщение очереди {0} не прочитано и отброшено", this);
				// Not requeued, because an unreadable body would fail the same way on every
				// redelivery.
				channel.BasicNack(args.DeliveryTag, false, false);
				return;
			}

			bool handled;
			// Dispatch runs while holding the lock that LockManager returns for the message's key,
			// and it reports whether a subscriber handled the message.
			using (lockManager.Lock(LockManager.GetKey(message)))
				handled = subscribers.Dispatch(message, Id);
			if (handled)
				channel.BasicAck(args.DeliveryTag, false);
			else
			{
				Thread.Sleep(RetryDelay);
				// Requeue true puts the message back in the queue for another attempt.
				channel.BasicNack(args.DeliveryTag, false, true);
			}
		}

		private IConnection GetConnection()
		{
			// Reopens the connection when the previous one is closed. Callers hold sync, so only
			// one connection is created at a time.
			if (connection == null || !connection.IsOpen)
				connection = BaseRabbitClient.CreateFactory(configuration).CreateConnection(GetType().ExplainName(false));
			return connection;
		}

		private IModel GetPublishChannel()
		{
			// A closed publish channel is replaced by a new one on the current connection.
			if (publishChannel == null || !publishChannel.IsOpen)
				publishChannel = GetConnection().CreateModel();
			return publishChannel;
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", GetType().ExplainName(false), Id);
		}

		public void Dispose()
		{
			// Sets disposed under the same lock that Subscribe checks, then disposes the channels
			// before their connection and clears the fields.
			lock (sync)
			{
				disposed = true;
				if (consumeChannel != null)
					consumeChannel.Dispose();
				if (publishChannel != null)
					publishChannel.Dispose();
				if (connection != null)
					connection.Dispose();
				consumeChannel = null;
				publishChannel = null;
				connection = null;
			}
		}
	}
}
