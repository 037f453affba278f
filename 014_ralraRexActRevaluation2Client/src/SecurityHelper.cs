using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Security;

namespace ralraRex.ActRevaluation2.Client
{
	/// <summary>
	/// Права доступа для акта переоценки.
	/// </summary>
	public static class SecurityHelper
	{
		/// <summary>
		/// Запрет смены НДС: право на действие DisableVATChange сетки документа (по окончанию имени
		/// типа действия); false - нет сетки, форма закрыта или действия нет.
		/// </summary>
		public static bool CheckDisableVATChange(IGridController controller)
		{
			if (GridController.IsNullOrPluginFormDisposed(controller))
				return false;
			foreach (MetaActionPluginGrid action in controller.MetaGrid.MetaActionGrid)
			{
				if (action.NetType != null && action.NetType.TypeName != null && action.NetType.TypeName.EndsWith("DisableVATChange"))
					return ((SqlSecurityContext)SecurityContextEx.Context).TryPermissionActionExact(action.Id);
			}
			return false;
		}
	}
}
