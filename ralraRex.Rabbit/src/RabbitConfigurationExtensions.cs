using RabbitMQ.Client;
using ralraRex.Rabbit.Interfaces;

namespace ralraRex.Rabbit
{
	public static class RabbitConfigurationExtensions
	{
		/// <summary>
		/// A connection factory for the configured broker (as the clients make theirs).
		/// </summary>
		public static ConnectionFactory CreateFactory(this IRabbitConfiguration configuration)
		{
			return BaseRabbitClient.CreateFactory(configuration);
		}
	}
}
