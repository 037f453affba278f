using System;

namespace ralraRex.InternetOrder.BusinessObjects
{
  public class INTERNET_ORDER_VALIDATE_OPTION
  {
    /// <summary>
    /// Forbids adding goods that are not already in the order.
    /// </summary>
    public bool DisableAddNewGoods { get; set; }

    /// <summary>
    /// Запрет увеличения заказанного кол-ва
    /// </summary>
    public bool DisableIncreaseQuantity { get; set; }

    /// <summary>
    /// Для интернет магазина, Зачисление по предоплате в сервисе онлайн оплат
    /// </summary>
    public bool ForOnlinePrepayment { get; set; }

    /// <summary>
    /// Для интернет магазина, обычная поставка
    /// </summary>
    public bool ForWithoutOnlinePrepayment { get; set; }
  }
/// <summary>
/// Pairs a goods id with a group name, unlike INTERNET_ORDER_ENABLE_ADD_ITEM, which holds the goods
/// id alone.
/// </summary>
public class INTERNET_ORDER_ENABLE_ADD
{
    public string GroupName { get; set; }
    public Int64 ID_GOODS { get; set; }
}

  public class INTERNET_ORDER_ENABLE_ADD_ITEM
  {
    public Int64 ID_GOODS { get; set; }
  }
}
