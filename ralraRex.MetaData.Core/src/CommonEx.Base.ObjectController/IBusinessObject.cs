using System;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// A business object as a row of its list: its numeric and global keys and its text.
	/// </summary>
	public interface IBusinessObject
	{
		long RowId { get; }

		Guid RowGuid { get; }

		string RowText { get; }
	}
}
