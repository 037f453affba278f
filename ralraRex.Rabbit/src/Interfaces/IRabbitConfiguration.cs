namespace ralraRex.Rabbit.Interfaces
{
	/// <summary>
	/// Where and how to reach a RabbitMQ broker: the server, the credentials, the exchange to
	/// publish to and the queue to read from. Source tells where the settings came from.
	/// </summary>
	public interface IRabbitConfiguration
	{
		string Source { get; }

		string Host { get; }

		int Port { get; }

		string VirtualHost { get; }

		string User { get; }

		string Password { get; }

		string ExchangeName { get; }

		string QueueName { get; }

		/// <summary>
		/// Reads the settings from their source.
		/// </summary>
		void Load();
	}
}
