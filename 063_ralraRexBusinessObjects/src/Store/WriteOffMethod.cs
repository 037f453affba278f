/*
 * Members take implicit values from zero upward: FIFO 0, LIFO 1, etc 4.
 */
namespace ralraRex.BusinessObjects.Store
{
    public enum WriteOffMethod
    {
        FIFO, // 0                   
        LIFO,
        Custom,
        WeakReserve,
        etc                
    }    
}
