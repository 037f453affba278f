using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    /// <summary>
    /// Предупреждение о приближении контрольного времени действия ЛС в ТТН
    /// </summary>
    internal class ControlTimeLicenseValidationWarning : BaseValidationWarning
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="invoice">сущность шапки накладной</param>
        public ControlTimeLicenseValidationWarning(INVOICE invoice)
        {
            // The warning is produced only when the system option holds exactly "Да"; any other
            // value, including a missing one, leaves the message unset.
            var messageValue = SysOption.GetValue("INCLUDE_CONTROL_TIME_LICENSE");
            if (messageValue != "Да")
            {
                return;
            }

            //дата с которой учитывается КВЛС
            var dateStart = (invoice.INCOMING_DATE.Date == DateTime.MinValue ? invoice.DOCUMENT_DATE.Date : invoice.INCOMING_DATE.Date);
            // контрольное время завершения срока действия лицензии у поставщика
            var supplierDateLicEnd = invoice.SUPPLIER_DATE_LIC_END.Date;
            
            // Warns when the license ends within three months of the start date, or already has.
            // Example: start 10 Jan, license end 10 Apr gives a warning, 11 Apr does not.
            if (dateStart.AddMonths(3) >= supplierDateLicEnd)
            {
                _message = SysMessage.GetMessage("INVOICE_CONTROL_TIME_LICENSE_VALIDATION", supplierDateLicEnd);
            }
        }
    }
}
