namespace ralraRex.Client.Core.MetaComponents
{
    /// <summary>
    /// Тип операции
    /// </summary>
    public enum ETypeOperation
    {
        /// <summary>
        /// Пустой
        /// </summary>
        Empty = -1,
        /// <summary>
        /// Равно
        /// </summary>
        Equal = 0,
        /// <summary>
        /// Не равно
        /// </summary>
        NotEqual = 1,
        /// <summary>
        /// Больше со знаком равно
        /// </summary>
        GreaterEqual = 2,
        /// <summary>
        /// Больше
        /// </summary>
        Greater = 3,
        /// <summary>
        /// Меньше
        /// </summary>
        Less = 4,
        /// <summary>
        /// Меньше со знаком равно
        /// </summary>
        LessEqual = 5,
        /// <summary>
        /// Между
        /// </summary>
        Between = 6
    }

}
