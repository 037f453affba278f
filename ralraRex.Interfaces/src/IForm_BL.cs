namespace ralraRex.Interfaces
{
	/// <summary>
	/// The business logic of the managed forms.
	/// </summary>
	public interface IForm_BL : IServerPluginBase
	{
	}
}
