namespace ralraRex.Interfaces
{
	/// <summary>
	/// The list an edit form was opened from: its current row and the moves to the previous and
	/// next row, and the refresh of a row after the form saved it.
	/// </summary>
	public interface IDocumentsForm
	{
		long CurrentMasterId { get; }

		bool IsFirstMasterRow { get; }

		bool IsLastMasterRow { get; }

		void PrevDocument();

		void NextDocument();

		void MasterRowUpdate(object item);
	}
}
