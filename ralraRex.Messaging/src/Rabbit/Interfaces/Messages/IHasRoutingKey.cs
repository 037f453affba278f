namespace ralraRex.Messaging.Rabbit.Interfaces.Messages
{
	/// <summary>
	/// A message that names the routing key it is published with (empty for a broadcast).
	/// </summary>
	public interface IHasRoutingKey
	{
		string RoutingKey { get; }
	}
}
