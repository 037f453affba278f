using System;
using Newtonsoft.Json;
using RabbitMQ.Client;
using ralraRex.Rabbit.Interfaces;

namespace ralraRex.Rabbit
{
	/// <summary>
	/// Base of a program part that talks to a broker: the connection factory made from the
	/// configuration, and the JSON settings its messages are read and written with.
	/// </summary>
	public abstract class BaseRabbitClient
	{
		private readonly IRabbitConfiguration configuration;
		private readonly ConnectionFactory factory;
		private readonly JsonSerializerSettings jsonSettings;

		protected BaseRabbitClient(IRabbitConfiguration configuration)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			this.configuration = configuration;
			factory = CreateFactory(configuration);
			jsonSettings = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind
			};
		}

		protected IRabbitConfiguration Configuration
		{
			get { return configuration; }
		}

		protected ConnectionFactory Factory
		{
			get { return factory; }
		}

		protected JsonSerializerSettings JsonSettings
		{
			get { return jsonSettings; }
		}

		/// <summary>
		/// A connection factory for the configured broker, which reconnects by itself after a
		/// network failure.
		/// </summary>
		public static ConnectionFactory CreateFactory(IRabbitConfiguration configuration)
		{
			return new ConnectionFactory
			{
				HostName = configuration.Host,
				Port = configuration.Port,
				VirtualHost = string.IsNullOrEmpty(configuration.VirtualHost) ? "/" : configuration.VirtualHost,
				UserName = configuration.User,
				Password = configuration.Password,
				AutomaticRecoveryEnabled = true
			};
		}
	}
}
