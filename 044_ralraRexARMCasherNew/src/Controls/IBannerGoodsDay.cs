using ralraRex.ARMBusinessLogic;

namespace ralraRex.ARMCasherNew.Controls
{
    /// <summary>
    /// Плитка «товара дня» на экране продажи: товар, который она показывает.
    /// </summary>
    public interface IBannerGoodsDay
    {
        BANNER_GOODS_DAY BANNER_GOODS_DAY { get; }
    }
}
