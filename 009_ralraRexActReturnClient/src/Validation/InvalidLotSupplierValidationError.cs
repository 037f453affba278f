/*
 * Per-line summary error for a supplier mismatch between the document's ID_CONTRACTOR_TO and the
 * line's ID_SUPPLIER; IS_IMPORT_REMAINS lines are skipped.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Text.RegularExpressions;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidLotSupplierValidationError : BaseSummaryValidationError
    {
        public InvalidLotSupplierValidationError(ActReturnToContractor obj, ActReturnToContractorItem item)
        {
            if (!item.IS_IMPORT_REMAINS && obj.ID_CONTRACTOR_TO != item.ID_SUPPLIER)
            {
                // With the supplier module licensed, the supplier is loaded and a name matching
                // the pattern suppresses the error. Without the license, every mismatch is an
                // error.
                var supplierLicensed = ralraRex.MetaData.LicenseChecker.TryModuleLicensed(LicensedModules.MD_SUPPLIER);
                if (supplierLicensed)
                {
                    var spl = new CONTRACTOR2_BL().Load(item.ID_SUPPLIER);
                    var name = spl.NAME;
                    // The pattern needs a non-digit, then 7 and exactly three digits, then only
                    // non-digits to the end: "Alfa 7123" matches, "Alfa 17123" does not.
                    var isHubContr = Regex.IsMatch(name, @"^.*\D7\d\d\d\D*$");
                    if (isHubContr)
                    {
                        return;
                    }
                }

                _message = "Поставщик, указанный в партии не совпадает с поставщиком, указанным в документе";
                _summaryMessage = "Для некоторых строк документа поставщик, указанный в партии, не совпадает с поставщиком, указанным в документе";
            }
        }
    }
}
