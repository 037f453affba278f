namespace ralraRex.Interfaces
{
	/// <summary>
	/// The business logic of a document type: it processes (posts) a document and cancels that.
	/// </summary>
	public interface IDocumentBL : IServerPluginBase
	{
		void Process(long id);

		void CancelProcess(long id);
	}
}
