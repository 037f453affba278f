namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Параметры вывода отчёта: заголовок и показ предварительного просмотра вместо печати.
    /// </summary>
    public interface IReportParams
    {
        bool IsShowPreview { get; }

        string HeaderText { get; }
    }
}
