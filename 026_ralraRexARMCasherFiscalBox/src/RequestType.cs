namespace ralraRex.ARMCasher.FiscalBox
{
  /// <summary>
  /// Типы запросов
  /// </summary>
  public struct RequestType
  {

    /// <summary>
    /// Получить данные о фискальном накопителе и ОФД
    /// </summary>
    public const string Info = "info";
    

    /// <summary>
    /// Печать последнего чека
    /// </summary>
    public const string Print = "print";

    /// <summary>
    /// Печать документов
    /// </summary>
    public const string Order = "order";

    /// <summary>
    /// Закрытие Z-отчета
    /// </summary>
    public const string Close = "close";

    /// <summary>
    /// Печать чека
    /// </summary>
    public const string Create = "create";

    /// <summary>
    /// Печать возвратного чека
    /// </summary>
    public const string Refuse = "refuse";

    /// <summary>
    /// Печать Z-отчета
    /// </summary>
    public const string ZReport = "zreport";

  }
  
}
