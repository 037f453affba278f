/*
 * Payment method of a cheque, numbered implicitly from Cash as 0 to Unknown as 4.
 */
namespace ralraRex.Cheque.BusinessObjects
{
    public enum ChequePaymentType : int
    {
        Cash,
        CreditCard,
        MixedPayment,
        Credit,
        Unknown
    }
}
