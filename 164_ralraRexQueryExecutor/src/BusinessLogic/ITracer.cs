namespace ralraRex.QueryExecutor.BusinessLogic
{
    /// <summary>
    /// Обработчик информации, которая может выполнять некую сложную
    /// и/или длительную операцию (выполнение пакета, запрос и.т.д.)
    /// </summary>
    public interface ITracer
    {
        /// <summary>
        /// Событие выполнения некого этапа операции
        /// </summary>
        /// <param name="message">Описание этапа операции</param>
        void Write(string message);
    }
}
