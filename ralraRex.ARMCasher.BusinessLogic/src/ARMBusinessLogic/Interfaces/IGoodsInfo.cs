namespace ralraRex.ARMBusinessLogic.Interfaces
{
    /// <summary>
    /// Строка таблицы с товаром (партия, аналог, позиция чека): признаки, по которым товар
    /// выделяется в таблице.
    /// </summary>
    public interface IGoodsInfo
    {
        /// <summary>Товар маркетинговой акции GarroNex.</summary>
        bool IS_GARRONEX_MARKETING_EVENT_GOODS { get; }

        /// <summary>Товар программы "Моё здоровье".</summary>
        bool IS_MY_HEALTH_ONLY { get; }
    }
}
