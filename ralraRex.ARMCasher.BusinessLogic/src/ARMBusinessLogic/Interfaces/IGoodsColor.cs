namespace ralraRex.ARMBusinessLogic.Interfaces
{
    /// <summary>
    /// Строка таблицы товара, которую раскрашивают по её признакам (партия, позиция чека, товар с
    /// партиями); признаки дают производные интерфейсы.
    /// </summary>
    public interface IGoodsColor
    {
    }
}
