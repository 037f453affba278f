namespace ralraRex.InternetOrder.BusinessObjects
{
  public class InternetOrderSearchInfo
  {
    /// <summary>
    /// Для поиска по штрих-коду доставки (18 цифр)
    /// </summary>
    public string QrCode { set; get; }

    /// <summary>
    /// Поиск по штрих-коду интернет заказа (18 цифр)
    /// </summary>
    public long? RecipeOrderId { set; get; }
  }
}
