namespace ralraRex.Interfaces
{
	/// <summary>
	/// The business logic of the objects under security control.
	/// </summary>
	public interface ISecurityObject_BL : IServerPluginBase
	{
	}
}
