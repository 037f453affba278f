namespace ralraRex.Pricing.Compilation
{
  /// <summary>
  /// Общие данные входящие в окружение расчета.
  /// </summary>
  public interface IPricingEnvironment
  {
    /// <summary>
    /// Тип ценового цикла.
    /// </summary>
    PricingSourceType PricingSource
    {
      // Tells which document cycle the calculation runs for.
      get;
    }
  }
}
