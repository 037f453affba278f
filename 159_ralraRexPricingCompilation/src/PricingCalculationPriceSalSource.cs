namespace ralraRex.Pricing.Compilation
{

  /// <summary>
  /// Источник цены продажи (Цена столбца "Реестр")
  /// </summary>
  public enum PricingCalculationPriceSalSource
  {
    /// <summary>
    /// Null (Не определен)
    /// </summary>
    Null = 0,
    /// <summary>
    /// Основной реестр
    /// </summary>
    Default = 1,
    /// <summary>
    /// Ассортиментный план
    /// </summary>
    AssortmentPlan = 2,
    
    /// <summary>
    /// This source has no description in the code.
    /// </summary>
    DrugStore = 3,
    /// <summary>
    /// Сетевая торговая цена, (Сеть)
    /// </summary>
    Network = 4,
    /// <summary>
    ///  Контрактная цена, (госконтракт)
    /// </summary>
    GosContract = 5
  }
}
