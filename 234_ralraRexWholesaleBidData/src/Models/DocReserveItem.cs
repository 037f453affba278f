/*
 * Plain carrier of a lot's numeric and global ids, a goods id, an item id and an integer quantity,
 * without behavior.
 */
using System;

namespace ralraRex.WholesaleBid.Data.Models
{
  /// <summary>
  /// Компоненты для изменения DOC_RESERVE
  /// </summary>
  public class DocReserveItem {
    public long IdLot { get; set; }

    public Guid IdLotGlobal { get; set; }

    public Guid IdGoodsGlobal { get; set; }

    public Guid IdItem { get; set; }

    public Int32 Quantity { get; set; }
  }
}
