namespace ralraRex.Interfaces
{
	/// <summary>
	/// The business logic of the permissions of roles on objects.
	/// </summary>
	public interface IPermission_BL : IServerPluginBase
	{
	}
}
