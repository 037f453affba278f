/*
 * Serializes each log record to UTF-8 JSON, publishes it to the configured RabbitMQ exchange as a
 * persistent message and then blocks until the broker confirms it. All Write overloads and
 * WriteAsync go through one private Write. That method holds a lock around getting the channel,
 * publishing and waiting for the confirm, so every caller shares one connection and one
 * confirm-mode channel. GetChannel opens the channel lazily and again whenever it is found closed,
 * and Dispose releases both.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RabbitMQ.Client;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;
using ralraRex.Rabbit;
using ralraRex.Rabbit.Interfaces;

namespace ralraRex.ChangeLog.Rabbit
{
	/// <summary>
	/// Publishes log records as persistent JSON messages to the configured exchange and waits for
	/// the broker to confirm each one. The connection is opened on the first write and kept until
	/// Dispose.
	/// </summary>
	public class RabbitWriter : IChangeLogWriter
	{
		/// <summary>
		/// Upper bound for WaitForConfirmsOrDie; a broker that neither acks nor nacks within it
		/// makes the write fail.
		/// </summary>
		private static readonly TimeSpan ConfirmTimeout = TimeSpan.FromSeconds(30);

		private readonly IRabbitConfiguration configuration;
		private readonly object sync = new object();
		private IConnection connection;
		private IModel channel;

		public RabbitWriter(IRabbitConfiguration configuration)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			this.configuration = configuration;
		}

		public void Write(LogRecord record)
		{
			Write(record, string.Empty, null, CancellationToken.None);
		}

		public void Write(LogRecord record, string routingKey, CancellationToken cancellationToken)
		{
			Write(record, routingKey, null, cancellationToken);
		}

		public void Write(LogRecord record, byte priority, CancellationToken cancellationToken)
		{
			Write(record, string.Empty, priority, cancellationToken);
		}

		public Task WriteAsync(LogRecord record, CancellationToken cancellationToken)
		{
			// The token also goes to Task.Run, so a token cancelled before the task starts gives a
			// cancelled task without publishing.
			return Task.Run(() => Write(record, string.Empty, null, cancellationToken), cancellationToken);
		}

		private void Write(LogRecord record, string routingKey, byte? priority, CancellationToken cancellationToken)
		{
			if (record == null)
				throw new ArgumentNullException("record");
			byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(record));
			lock (sync)
			{
				// Checked inside the lock, so a caller cancelled while waiting for another write's
				// confirm gives up before publishing.
				cancellationToken.ThrowIfCancellationRequested();
				IModel model = GetChannel();
				IBasicProperties properties = model.CreateBasicProperties();
				properties.Persistent = true;
				properties.ContentType = "application/json";
				properties.ContentEncoding = "utf-8";
				properties.Type = record.TypeName;
				if (priority.HasValue)
					properties.Priority = priority.Value;
				model.BasicPublish(configuration.ExchangeName ?? string.Empty, routingKey ?? string.Empty, properties, body);
				// On a nack or timeout the client closes the channel and throws; the next write
				// then finds the channel closed and GetChannel opens a new one.
				model.WaitForConfirmsOrDie(ConfirmTimeout);
			}
		}

		private IModel GetChannel()
		{
			if (channel == null || !channel.IsOpen)
			{
				if (connection == null || !connection.IsOpen)
					connection = BaseRabbitClient.CreateFactory(configuration).CreateConnection();
				channel = connection.CreateModel();
				// Publisher confirms must be enabled on every new channel, or the confirm wait
				// after publishing could not be used.
				channel.ConfirmSelect();
			}
			return channel;
		}

		public void Dispose()
		{
			lock (sync)
			{
				if (channel != null)
					channel.Dispose();
				if (connection != null)
					connection.Dispose();
				channel = null;
				connection = null;
			}
		}
	}
}
