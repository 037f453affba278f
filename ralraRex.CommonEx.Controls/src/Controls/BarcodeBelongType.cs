namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Чей штрихкод: производителя (стандартный код товара), напечатанный в аптеке (EAN с
    /// префиксом 2 - внутренний диапазон) или не стандартный.
    /// </summary>
    public enum BarcodeBelongType
    {
        IsNotStandart = 0,
        Standart = 1,
        Printed = 2
    }
}
