using ralraRex.MetaData.Client;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Внешняя печатная форма документа: строит отчёт по ссылке на документ.
    /// </summary>
    public interface IDocumentPrintForm
    {
        IReportForm GetReportForm(DataRowItem document);
    }
}
