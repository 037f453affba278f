/*
 * Pairs a nullable cancellation reason id with its display name; nothing else.
 */
using System;

namespace ralraRex.InternetOrder.BusinessObjects
{
  /// <summary>
  /// Причины отмены заказа
  /// </summary>
  public class INTERNET_ORDER_REASON_CANCEL
  {

    public Guid? ID_INTERNET_ORDER_REASON_CANCEL_GLOBAL { set; get; }

    public string NAME { set; get; }
  }
}
