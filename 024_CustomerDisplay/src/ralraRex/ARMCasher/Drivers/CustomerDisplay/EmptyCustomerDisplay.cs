/*
 * Does nothing for every display call. The factory returns it when the display is off or when
 * creating the real one fails, so callers need no null checks.
 */
using ralraRex.ARMCasher.BusinessLogic;

namespace ralraRex.ARMCasher.Drivers.CustomerDisplay
{
    public class EmptyCustomerDisplay : ICustomerDisplay
    {
        public void Dispose()
        {
        }

        public void Init(int portNumber, int dislpType, int baudRate, int parity)
        {
        }

        public void ClearDisplay()
        {
        }

        public void PrintRuningString(string text, int waitingInterval)
        {
        }

        public void ShowChequeItem(CustomerDisplayInputData cheque)
        {
        }

        public void ShowChequeTotal(CustomerDisplayInputData cheque)
        {
        }


        public void PrintDiscount(CustomerDisplayInputData cheque)
        {
        }
    }
}
