namespace ralraRex.Interfaces
{
	/// <summary>
	/// State of a document. A document stores it as a mnemocode string (DOCUMENT_STATE column);
	/// DocumentState converts in both directions. Several names stand for one state: the parts name
	/// the states differently (a draft, an open or an unposted document is a saved, not yet
	/// processed one).
	/// </summary>
	public enum EDocumentState
	{
		/// <summary>Not yet saved: no mnemocode.</summary>
		NotSaved = 0,

		/// <summary>Saved, not processed (SAVE).</summary>
		Saved = 1,
		Draft = Saved,
		DRAFT = Saved,
		UNPOSTED = Saved,
		OPEN = Saved,
		Preliminary = Saved,
		dsProjected = Saved,

		/// <summary>Processed (PROC).</summary>
		Processed = 2,
		Committed = Processed,

		/// <summary>Deleted (DEL).</summary>
		Deleted = 3,
		DELETED = Deleted,

		/// <summary>New, created automatically and not yet saved by a user (NEW).</summary>
		New = 4,
		NEW = New,

		/// <summary>Imported from an outside system (IMPORTED).</summary>
		IMPORTED = 5,

		/// <summary>Taken by a running operation (BUSY).</summary>
		Busy = 6,

		/// <summary>Processing failed (PROBLEM).</summary>
		Problem = 7,

		/// <summary>Closed by the distribution matrix (KIL_D).</summary>
		KIL_D = 8
	}
}
