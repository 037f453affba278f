/*
 * Finds the first grid action whose .NET type name ends with the DisableVATChange class name and
 * returns the security context's exact permission for that action's id. It returns false when the
 * controller check fails or no such action exists.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Security;

namespace ralraRex.ImportRemains.Client
{
	/// <summary>
	/// Права доступа для документов "Ввод остатков"
	/// </summary>
	public class ImportRemainsSecurity
	{
		public static bool DisableVATChange(IGridController controller)
		{
			if (controller.IsNullOrPluginFormDisposed()) return false;
			foreach (MetaActionPluginGrid action in controller.MetaGrid.MetaActionGrid)
			{
				if (action.NetType != null && action.NetType.TypeName != null && action.NetType.TypeName.EndsWith(typeof(DisableVATChange).Name))
				{
					SqlSecurityContext context = (SqlSecurityContext)SecurityContextEx.Context;
					return context.TryPermissionActionExact(action.Id);
				}
			}
			return false;
		}

	}
}
