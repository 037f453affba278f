/*
 * Cheque kinds, numbered from 0 in order: Sell is 0, All is 4.
 */
namespace ralraRex.Cheque.Interfaces
{
    public enum ChequeType { Sell, Return, Payment, Requisitioning, All }
}
