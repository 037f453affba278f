using ralraRex.Client.Core.Constants;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Оформление ячейки товара с истёкшим сроком годности.
    /// </summary>
    public class UCSysOptionBestBeforeExpiredCellStyle : UCSysOptionCellStyle
    {
        public UCSysOptionBestBeforeExpiredCellStyle()
        {
            Name = "UCSysOptionBestBeforeExpiredCellStyle";
        }
    }
}
