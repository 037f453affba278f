/*
 * Checks for unprocessed expired documents and shows them in a modal list with the days left
 * before the workstation is banned. It then reports whether that ban is already due. The presenter
 * owns the form and disposes it.
 */
using System;
using System.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms;

namespace ralraRex.ARMCasherNew.Presenter
{
    public class UnprocExpiredDocumentListPresenter : IDisposable
    {
        private const int DateOffset = 5;
        private FrmUnprocExpiredDocumentList View { get; set; }

        public UnprocExpiredDocumentListPresenter(FrmUnprocExpiredDocumentList view)
        {           
            View = view;
        }

        public bool IsARMAppNeedToBan()
        {
            AUDIT_BL auditBL = new AUDIT_BL();
            var unprocDocs = auditBL.GetUnprocExpiredDocuments();
            var alarmOfUnprocDocumentsSettings = auditBL.GetAlarmOfUnprocDocumentsSettings();
            if (unprocDocs.Count > 0)
            {
                var minDate = unprocDocs.Min(d => d.DOC_DATE);
                                 
                // The deadline is the earliest document date plus the configured ban period plus
                // DateOffset. For example, a ban period of 10 puts it 15 days after the oldest
                // document.
                var shutTime = minDate.AddDays(alarmOfUnprocDocumentsSettings.BanPeriod + DateOffset);//плюс 5 дней, чтобы соответствовать консолидированному аудиту
                var isBan = shutTime < DateTime.Now;
                // Rounded to the nearest whole day, with ties going to the even number, so 2.5
                // days gives 2. The value is negative once the deadline has passed.
                var daysToShut = Convert.ToInt32((shutTime - DateTime.Now).TotalDays);
                View.Bind(unprocDocs, minDate, daysToShut, isBan);
                // Blocks until the cashier closes the list; the ban result is returned only
                // afterwards.
                View.ShowDialog();
                return isBan;
            }

            // With no such documents the form is never shown.
            return false;
        }

        public void Dispose()
        {
            if(View != null)
            {
                View.Dispose();
            }
        }
    }
}
