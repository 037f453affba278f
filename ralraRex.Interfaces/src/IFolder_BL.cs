namespace ralraRex.Interfaces
{
	/// <summary>
	/// The business logic of the folders (catalogs) of the documents.
	/// </summary>
	public interface IFolder_BL : IServerPluginBase
	{
	}
}
