namespace ralraRex.Messaging.Interfaces.Messages
{
	/// <summary>
	/// A message that names the key it is locked by while handled; messages with the same key are
	/// never handled at the same time.
	/// </summary>
	public interface ILockableMessage
	{
		object IdMessage { get; }
	}
}
