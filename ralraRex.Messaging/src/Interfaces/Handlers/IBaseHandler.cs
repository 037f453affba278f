namespace ralraRex.Messaging.Interfaces.Handlers
{
	/// <summary>
	/// A message handler; the id tells handler instances apart in the logs.
	/// </summary>
	public interface IBaseHandler
	{
		object Id { get; set; }
	}
}
