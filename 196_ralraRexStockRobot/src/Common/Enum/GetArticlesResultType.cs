using System;

namespace ralraRex.StockRobot.Common.Enum
{
    /// <summary>
    /// No explicit values, so the numbers follow declaration order. Inserting a member shifts every
    /// later code.
    /// </summary>
    public enum GetArticlesResultType{
        NotConnected,
        MatrixIsEmpty,
        NothingFind,
        Ok,
        Canceled,
        Timeout,
        StoreOrRobotNotFound,

        // Синонимы (в порядке тех же значений): пустая матрица, ничего не найдено, прервано, робот не
        // отвечает, не найден робот или склад.
        EmptyMatrix = MatrixIsEmpty,
        NotExistArticles = NothingFind,
        Aborted = Canceled,
        Error = Timeout,
        NotExistRobot = StoreOrRobotNotFound
    }
}
