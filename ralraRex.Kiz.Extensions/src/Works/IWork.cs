using System;

namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// Шаг работы, выполняемой последовательностью шагов (см. <see cref="WorkExtensions"/>).
    /// </summary>
    public interface IWork
    {
        /// <summary>Ошибка выполнения; null - шаг выполнен успешно.</summary>
        Exception Error { get; }

        /// <summary>
        /// Выполнить шаг. Ошибка передается обработчику Catch, а без обработчика - дальше.
        /// </summary>
        void Run();
    }
}
