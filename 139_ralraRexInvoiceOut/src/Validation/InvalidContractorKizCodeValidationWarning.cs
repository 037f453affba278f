/*
 * Warns when at least one item of the outgoing invoice has IS_KIZ and the receiving contractor,
 * loaded by ID_CONTRACTOR_TO, has a null, empty or whitespace KIZ_CODE. No message is set when no
 * item is marked or the contractor does not load.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidContractorKizCodeValidationWarning : BaseValidationWarning
    {
        public InvalidContractorKizCodeValidationWarning(INVOICE_OUT obj)
        {
            if (!obj.Items.Exists(x => x.IS_KIZ)) { return; }

            var contractor = new CONTRACTOR_BL().Load(obj.ID_CONTRACTOR_TO) as CONTRACTOR;
            if (contractor == null) { return; }

            if (string.IsNullOrWhiteSpace(contractor.KIZ_CODE))
            {
                _message = "Не установлен код покупателя в ГИС \"Маркировка\"";
            }
        }
    }
}
