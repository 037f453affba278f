/*
 * Decides whether the current user may edit a contract header. It finds the grid action tied to
 * the AllowEditGosContractHeader type and asks the security context about that action's id.
 */
namespace ralraRex.Contracts.Client.GosContract.Client
{
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Security;
    using System;

    public class GosContractSecurity
    {
        public static bool AllowEditGosContractHeader(IGridController controller)
        {
            if (!GridController.IsNullOrPluginFormDisposed(controller))
            {
                foreach (MetaActionPluginGrid action in controller.MetaGrid.MetaActionGrid)
                {
                    // Only the first action whose type name ends with that simple type name is
                    // checked; if none matches, the method returns false.
                    if (((action.NetType != null) && (action.NetType.TypeName != null)) && action.NetType.TypeName.EndsWith(typeof(AllowEditGosContractHeader).Name))
                    {
                        return ((SqlSecurityContext)SecurityContextEx.Context).TryPermissionActionExact(action.Id);
                    }
                }
            }
            return false;
        }
    }
}
