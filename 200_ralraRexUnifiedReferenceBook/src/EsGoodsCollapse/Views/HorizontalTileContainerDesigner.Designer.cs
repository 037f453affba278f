using HorizontalTileContainer = ralraRex.QueryExecutor.Client.HorizontalTileContainer;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views
{
    internal class HorizontalTileContainerDesigner : ControlDesigner
    {
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            HorizontalTileContainer item = (HorizontalTileContainer)component;
            EnableDesignMode(item.PanelContainer, "PanelContainer");
        }
    }
}
