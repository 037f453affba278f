/*
 * Edits the stock sort setting as raw XML or JSON text, with the markup check inherited from
 * UCSysOptionStructuredValue.
 */
namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Сортировка остатков.
    /// </summary>
    public class UCSysOptionStockSort : UCSysOptionStructuredValue
    {
        public UCSysOptionStockSort()
        {
            Name = "UCSysOptionStockSort";
        }
    }
}
