using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;

namespace ralraRex.Dictionary.Client.DocumentVed
{
    /// <summary>
    /// Загрузка документов ведомости: поиск журнала документа.
    /// </summary>
    public partial class DocumentVedImport
    {
        /// <summary>
        /// Период журнала (его фильтра); null, если у журнала нет периода.
        /// </summary>
        public static UCSmartPeriod GetPeriodControl(PluginFormView form)
        {
            return form == null ? null : form.FindControl(typeof(UCSmartPeriod)) as UCSmartPeriod;
        }
    }
}
