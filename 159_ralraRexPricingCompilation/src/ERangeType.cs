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
    OutOfRangeOfSupPrice
  }
}
