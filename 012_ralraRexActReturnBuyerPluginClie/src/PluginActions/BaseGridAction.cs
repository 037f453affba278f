/*
 * Base class for document-grid actions. Subclasses implement Execute and IsEnabled and share a
 * business-logic object. That object is fetched from BLProviderEx on first access and cached in a
 * field for later calls.
 */
using System.Data;
using ralraRex.ActReturnBuyerPlugin.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.ActReturnBuyerPlugin.Client.PluginActions
{
  public abstract class BaseGridAction : IPluginGridAction
  {
    protected IGridController gridController;
    private MV_ACT_RETURN_TO_BUYER_BL businessLogicInterface;

    public abstract void Execute(IGridController gridController, DataRow row);
    public abstract bool IsEnabled(IGridController gridController, DataRow row);
    
    
    public MV_ACT_RETURN_TO_BUYER_BL BusinessLogicInterface
    {
      get
      {
        return this.businessLogicInterface ??
              (this.businessLogicInterface = (MV_ACT_RETURN_TO_BUYER_BL)BLProviderEx.Instance.GetBL(typeof(MV_ACT_RETURN_TO_BUYER_BL)));
      }
    }
  }
}
