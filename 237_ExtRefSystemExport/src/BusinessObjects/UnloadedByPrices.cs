/*
 * Lists the choices for unloading by prices: MinLot or Lot.
 */
namespace ExtRefSystemExport.BusinessObjects
{
    public enum UnloadedByPrices
    {
        MinLot, Lot
    }
}
