/*
 * Ten payment kinds numbered implicitly from Cash = 0 to Extend5 = 9. The member order fixes each
 * integer value.
 */
namespace ralraRex.AtolOnline.API
{
    public enum EPayments
    {
        Cash,
        Сashless,
        Prepayment,
        Credit,
        Another,
        Extend1,
        Extend2,
        Extend3,
        Extend4,
        Extend5
    }
}
