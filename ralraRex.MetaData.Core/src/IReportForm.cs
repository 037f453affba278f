namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Построенный отчёт: показ, печать и выгрузка в файл.
    /// </summary>
    public interface IReportForm
    {
        void Show();

        /// <summary>
        /// Печать (или просмотр, если так задано в параметрах).
        /// </summary>
        void Print(IReportParams reportParams, short numberOfCopies = 1);

        /// <summary>
        /// Выгрузка в файл fileName в формате exportType (например, "pdf" или "xlsx").
        /// </summary>
        void Export(string exportType, string fileName);
    }
}
