using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// The business logic of objects that are locked while they are changed: the controller runs
	/// its changes of a row (delete, restore ...) through LockableObjectOperation.
	/// </summary>
	public class LockableObjectBl : ServerComponent
	{
	}
}
