using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Request.Client;

namespace ralraRex.Request.Summary.Client
{
    /// <summary>
    /// Сводная заявка: правится той же формой, что и заявка; контроллер сводной заявки загружает
    /// её с признаком сводной.
    /// </summary>
    public class RequestSummaryForm : RequestForm, IBaseFormMethods
    {
        public new string DocumentType
        {
            get { return "Сводная заявка"; }
        }
    }
}
