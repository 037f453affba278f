using System.ComponentModel;

namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views
{
    /// <summary>
    /// Контейнер полос формы объединения товаров: тот же контейнер, что у исполнителя запросов
    /// (164); в конструкторе форм его панель правится через HorizontalTileContainerDesigner.
    /// </summary>
    [Designer(typeof(HorizontalTileContainerDesigner))]
    public class HorizontalTileContainer : ralraRex.QueryExecutor.Client.HorizontalTileContainer
    {
    }
}
