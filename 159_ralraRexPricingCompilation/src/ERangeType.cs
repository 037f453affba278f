namespace ralraRex.Pricing.Compilation
{
  /// <summary>
  /// Tells whether a price lies inside or outside the sale or supply price range; None means no
  /// range applies.
  /// </summary>
  public enum ERangeType
  {
    None,
    InRangeOfSalPrice,
    InRangeOfSupPrice,
    OutOfRangeOfSalPrice,
    OutOfRangeOfSupPrice,

    /// <summary>
    /// Выше верхней границы диапазона. Расчет цены не отличает его от выхода ниже нижней границы
    /// (оба - OutOfRangeOfSupPrice), поэтому это значение он не ставит.
    /// </summary>
    OverUpper,

    // Синонимы, которыми значения называют строка накладной и ее расчет.
    InRange = InRangeOfSupPrice,
    NoCheck = None,
    BelowLower = OutOfRangeOfSupPrice
  }
}
