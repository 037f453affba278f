/*
 * Summary warning that complements the error class. It sets its own messages when four conditions
 * hold: the supplier module is licensed, the line is not IS_IMPORT_REMAINS, its supplier differs
 * from the document's, and the supplier name matches the same pattern. In every other case both
 * messages stay null.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Text.RegularExpressions;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidLotSupplierValidationWarning : BaseSummaryValidationWarning
    {        
        /// <summary>
        /// These fields back the overridden Message and SummaryMessage below; the warning reports
        /// them, not the base class message fields.
        /// </summary>
        private string summaryMessage = null;
        private string message = null;

        public InvalidLotSupplierValidationWarning(ActReturnToContractor obj, ActReturnToContractorItem item)
        {
            var supplierLicensed = ralraRex.MetaData.LicenseChecker.TryModuleLicensed(LicensedModules.MD_SUPPLIER);
            // The license is checked before the mismatch test, so without it no supplier is
            // loaded.
            if (!supplierLicensed)
                return;

            if (!item.IS_IMPORT_REMAINS && obj.ID_CONTRACTOR_TO != item.ID_SUPPLIER)
            {                
                var spl = new CONTRACTOR2_BL().Load(item.ID_SUPPLIER);                
                var name = spl.NAME;
                bool isHubContr = Regex.IsMatch(name, @"^.*\D7\d\d\d\D*$");
                if(isHubContr)
                {
                    this.message = "Возврат будет осуществлён для поставщика, а не хаба";
                    this.summaryMessage = "Для некоторых строк документа поставщик, возврат будет осуществлён для поставщика, а не хаба";
                }
            }
        }

        public override string SummaryMessage
        {
            get
            {
                return summaryMessage;
            }
        }

        public override string Message
        {
            get
            {
                return message;
            }
        }
    }
}
