using ralraRex.MetaData.Client;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// An operation on a row (process, delete, restore ...) that a controller runs while the row is
	/// locked.
	/// </summary>
	public delegate void LockableObjectOperationDelegate(DataRowItem item);
}
