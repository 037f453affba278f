/*
 * Requires a document date and, only when the Extended module is licensed, requires DOC_DATE to
 * fall in the server's current year. Emptiness is tested on DATE while the year test reads
 * DOC_DATE.
 */
using System;

using ralraRex.CommonEx.Base.Validation;
using ralraRex.BusinessObjects;
using ralraRex.InvoiceOut;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidDocDateValidationError : BaseValidationError
    {
        public InvalidDocDateValidationError(INVOICE_OUT invoice_out)
        {
            if (invoice_out.DATE == DateTime.MinValue)
            {
                _message = "Не заполенена дата документа";
            }

            else if (LicenseChecker.TryModuleLicensed(LicensedModules.Extended))
            {
                var curDateTime = new DataService_BL().GetServerDateTime();

                var loaded = invoice_out.DOC_DATE;
                if (loaded.Year != curDateTime.Year)
                {
                    var start = invoice_out.DOC_DATE;
                    // One month either side of a year boundary is allowed. With the server in
                    // December of year N, a January N+1 document passes; in January of N+1, a
                    // December N document passes. Any other year mismatch sets the error.
                    if (start.Year != curDateTime.Year && !(curDateTime.Month == 12 && curDateTime.Year + 1 == invoice_out.DOC_DATE.Year && invoice_out.DOC_DATE.Month == 1) &&
                        !(curDateTime.Month == 1 && curDateTime.Year - 1 == invoice_out.DOC_DATE.Year && invoice_out.DOC_DATE.Month == 12))
                    {
                        _message = "Дата счет-фактуры должна быть в текущем году";
                    }
                }
            }
        }
    }
}
