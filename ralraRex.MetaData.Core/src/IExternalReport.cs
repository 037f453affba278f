namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Внешняя печатная форма (отчёт из отдельной сборки).
    /// </summary>
    public interface IExternalReport
    {
        string ReportName { get; }

        /// <summary>
        /// Строит отчёт по базе connectionString; folderPath - папка внешних отчётов.
        /// </summary>
        void Execute(string connectionString, string folderPath);
    }
}
