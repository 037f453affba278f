/*
 * Answers permission questions for the invoice client by asking the current security context, cast
 * to SqlSecurityContext, whether a permission action is granted. The property checks one fixed
 * action id and keeps the first answer in a static field. The two methods find the first grid
 * action whose .NET type name ends with a given class name, then check that action's id. They
 * return false when the controller is null or its form is disposed, or when no such action exists.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Security;

namespace ralraRex.Invoice.Client
{
  public class InvoiceSecurity
  {
    /// <summary>
    /// Null until the first read of the property; after that the first answer is reused, since
    /// nothing in this class resets it.
    /// </summary>
    private static bool? _disableUseSupplierGoodsInfo;
    public static bool DisableUseSupplierGoodsInfo
    {
      get {
        if (_disableUseSupplierGoodsInfo == null)
          _disableUseSupplierGoodsInfo = ((SqlSecurityContext)SecurityContextEx.Context).TryPermissionActionExact("5f2e6bab-6c51-4112-8811-1bfc0424d6cb");
        return _disableUseSupplierGoodsInfo.Value;
      }
    } 

    public static bool DisableVATChange(IGridController controller)
    {
      if (!GridController.IsNullOrPluginFormDisposed(controller))
      {
        // Only the first matching action decides the result; EndsWith lets a namespace-qualified
        // type name match the bare class name.
        foreach (MetaActionPluginGrid action in controller.MetaGrid.MetaActionGrid)
          if (action.NetType != null && action.NetType.TypeName != null && action.NetType.TypeName.EndsWith(typeof(DisableVATChange).Name))
            return ((SqlSecurityContext)SecurityContextEx.Context).TryPermissionActionExact(action.Id);
      }
      return false;
    }

    public static bool CanChangeMarkingInfo(IGridController controller)
    {
      if (!GridController.IsNullOrPluginFormDisposed(controller))
      {
        foreach (MetaActionPluginGrid action in controller.MetaGrid.MetaActionGrid)
          if (action.NetType != null && action.NetType.TypeName != null
                && action.NetType.TypeName.EndsWith(typeof(Kiz.ChangeMarkingInfoAction).Name))
            return ((SqlSecurityContext)SecurityContextEx.Context).TryPermissionActionExact(action.Id);
      }
      return false;
    }
    
  }
}
