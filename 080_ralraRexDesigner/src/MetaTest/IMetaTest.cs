namespace ralraRex.Designer.MetaTest
{
    /// <summary>
    /// Интерфейс фиксации изменений в метаданных
    /// </summary>
    public interface IMetaTest
    {
        /// <summary>
        /// Runs the given check, which receives a message and returns whether it succeeded.
        /// </summary>
        void Execute(MetaTestDelegate func);
    }

    /// <summary>
    /// Делегат вызова тестовых процедур для фиксации изменений в метаданных
    /// </summary>
    /// <param name="message">Сообщение</param>
    /// <returns>Успешен</returns>
    public delegate bool MetaTestDelegate(string message);
}
