/*
 * Declares a refresh callback two ways, as an interface method and a matching delegate, both
 * taking a controller and row event arguments.
 */
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.RegReestr.Client
{
	public interface IListController
	{
		void Refresh(BaseObjectController controller, DataRowItemEventArgs e);
	}

    public delegate void RefreshDataDelegate(BaseObjectController sender, DataRowItemEventArgs e);
}
