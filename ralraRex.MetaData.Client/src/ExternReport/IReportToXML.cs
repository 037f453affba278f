using ralraRex.MetaData.Client;

namespace ralraRex.MetaData.ExternReport
{
    /// <summary>
    /// Печатная форма, которая выгружает документ в XML-файл.
    /// </summary>
    public interface IReportToXML
    {
        /// <summary>Выгружает документ item в папку folder; возвращает путь файла.</summary>
        string ToXML(DataRowItem item, string folder);
    }
}
