namespace ralraRex.Interfaces
{
	/// <summary>
	/// A document as the exchange between enterprises sees it: its id, code, type (the name of its
	/// business logic), state and the stores it moves goods in.
	/// </summary>
	public interface IDocument
	{
		long ObjectId { get; set; }

		object Code { get; }

		string DocumentType { get; }

		EDocumentState State { get; set; }

		long[] storesAffected { get; }
	}
}
