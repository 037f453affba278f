namespace ralraRex.Pricing.Compilation
{
  /// <summary>
  /// Тип значения строки сведений о последней партии (LOT_INFO.VALUE_TYPE): какое из полей
  /// VALUE_CHAR, VALUE_DATE, VALUE_MONEY заполнено.
  /// </summary>
  public enum ELastLotDataType
  {
    Varchar = 1,
    Datetime = 2,
    Money = 3
  }
}
