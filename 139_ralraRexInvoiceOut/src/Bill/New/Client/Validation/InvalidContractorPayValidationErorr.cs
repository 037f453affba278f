/*
 * Validation error that sets its message when ID_CONTRACTOR_PAY is zero or negative, so no paying
 * firm is given.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;

namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class InvalidContractorPayValidationErorr : BaseValidationError
    {
        public InvalidContractorPayValidationErorr(BILL obj)
        {
            if (obj.ID_CONTRACTOR_PAY <= 0)
                _message = "Не указана фирма, на счет которой будет производится оплата";
        }
    }
}
