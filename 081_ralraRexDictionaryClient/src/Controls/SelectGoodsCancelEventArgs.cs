/*
 * Lets BeforeSelectGoods handlers cancel a barcode lookup or set the store, contractor and
 * store-type filter that the lookup searches with.
 */
using System.ComponentModel;
using ralraRex.CommonEx.StockFilter.New;

namespace ralraRex.Dictionary.Client.Controls
{
  public class SelectGoodsCancelEventArgs : CancelEventArgs
  {
    private long _idStore;
    private long _idContractor;

    public long IdStore
    {
      get => _idStore;
      set => _idStore = value;
    }

    public long IdContractor
    {
      get => _idContractor;
      set => _idContractor = value;
    }

    public StoreTypeFilter StoreTypeFilter { get; set; }
  }
}
