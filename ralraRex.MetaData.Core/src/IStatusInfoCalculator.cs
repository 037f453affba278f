using System.Data;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Значение строки состояния списка, рассчитанное по строкам его таблицы (итог, среднее ...),
    /// в формате элемента строки состояния.
    /// </summary>
    public interface IStatusInfoCalculator
    {
        string Execute(DataTable table, StatusInfoItem item);
    }
}
