namespace ralraRex.Interfaces
{
	/// <summary>
	/// The business logic of the links between forms and roles.
	/// </summary>
	public interface IFormToRole_BL : IServerPluginBase
	{
	}
}
