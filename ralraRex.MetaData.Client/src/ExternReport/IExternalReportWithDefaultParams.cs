using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.ExternReport
{
    /// <summary>
    /// Печатная форма, которую можно сформировать без пользователя (автоматический экспорт).
    /// </summary>
    public interface IExternalReportWithDefaultParams
    {
        /// <summary>Код формы в именах выгружаемых файлов.</summary>
        string CodeName { get; }

        /// <summary>Форма документа item с параметрами по умолчанию.</summary>
        IReportForm GetReportForm(DataRowItem item, ReportDefaultParams defaultParams);
    }
}
