using System;
using ralraRex.Rabbit.Interfaces;

namespace ralraRex.Rabbit.Configurations
{
	/// <summary>
	/// Broker settings set in code, starting from RabbitMQ's defaults (localhost:5672, virtual
	/// host "/", guest). Load reads nothing.
	/// </summary>
	public class EmptyRabbitConfiguration : IRabbitConfiguration
	{
		public const int DefaultPort = 5672;

		public EmptyRabbitConfiguration()
		{
			Host = "localhost";
			Port = DefaultPort;
			VirtualHost = "/";
			User = "guest";
			Password = "guest";
			ExchangeName = string.Empty;
			QueueName = string.Empty;
			Source = "Code";
		}

		/// <summary>
		/// A copy of the source's settings that publishes to another exchange.
		/// </summary>
		public EmptyRabbitConfiguration(IRabbitConfiguration source, string exchangeName)
			: this()
		{
			Assign(source);
			ExchangeName = exchangeName;
		}

		public string Source { get; set; }

		public string Host { get; set; }

		public int Port { get; set; }

		public string VirtualHost { get; set; }

		public string User { get; set; }

		public string Password { get; set; }

		public string ExchangeName { get; set; }

		public string QueueName { get; set; }

		/// <summary>
		/// Takes over every setting of the source.
		/// </summary>
		public void Assign(IRabbitConfiguration source)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			Source = source.Source;
			Host = source.Host;
			Port = source.Port;
			VirtualHost = source.VirtualHost;
			User = source.User;
			Password = source.Password;
			ExchangeName = source.ExchangeName;
			QueueName = source.QueueName;
		}

		public virtual void Load()
		{
		}

		public override string ToString()
		{
			return string.Format("{0}@{1}:{2}{3} [{4}]", User, Host, Port, VirtualHost, ExchangeName);
		}
	}
}
