using System;

namespace ralraRex.InternetOrder.BusinessObjects
{
  /// <summary>
  /// Позиция запроса для проверки остатков
  /// </summary>
  public class INTERNET_ORDER_VALIDATE_REQUEST
  {
    /// <summary>
    /// Идентификатор запроса (необязательнный параметр)
    /// Если указан, то он вернется в INTERNET_ORDER_VALIDATE_RESULT
    /// </summary>
    public Guid ID_INTERNET_ORDER_REQUEST_ITEM { get; set; }

    /// <summary>
    /// Код товара
    /// </summary>
    public long ID_GOODS { get; set; }

    /// <summary>
    /// Срок годности
    /// </summary>
    public DateTime? BEST_BEFORE { get; set; }

    /// <summary>
    /// Кол-во данного товара в заказе
    /// </summary>
    public int QUANTITY_REQUEST { get; set; }

    /// <summary>
    /// Штриход
    /// </summary>
    public string INTERNAL_BARCODE { get; set; }
  }
}
