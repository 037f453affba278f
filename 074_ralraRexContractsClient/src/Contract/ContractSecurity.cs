/*
 * Decides whether the contract header may be edited by finding the grid action whose type name
 * ends with the AllowEditContractHeader class name and asking the current security context for
 * exact permission on that action's id.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Security;

namespace ralraRex.Contracts.Client.Contract
{
    public class ContractSecurity
    {
        public static bool AllowEditContractHeader(IGridController controller)
        {
            var resultRight = false;

            // The result stays false when the controller is null or its form is disposed, or when
            // no action matches; the first match wins.
            if (!GridController.IsNullOrPluginFormDisposed(controller)) {
                foreach (MetaActionPluginGrid action in controller.MetaGrid.MetaActionGrid) {
                    if (action.NetType != null && action.NetType.TypeName != null && action.NetType.TypeName.EndsWith(typeof(AllowEditContractHeader).Name)) {
                        resultRight = ((SqlSecurityContext)(SecurityContextEx.Context)).TryPermissionActionExact(action.Id);
                        break;
                    }
                }
            }

            return resultRight;
        }
    }
}
