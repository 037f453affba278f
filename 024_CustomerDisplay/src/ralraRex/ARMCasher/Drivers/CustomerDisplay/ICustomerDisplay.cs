/*
 * Common contract for every customer display: Init with port, type, rate and parity, then clear or
 * show cheque data, and dispose to release the device.
 */
using System;

namespace ralraRex.ARMCasher.Drivers.CustomerDisplay
{
    public interface ICustomerDisplay : IDisposable
    {
        void Init(int portNumber, int dislpType, int baudRate, int parity);
        void ClearDisplay();       
        void PrintRuningString(string text, int waitingInterval);
        void ShowChequeItem(CustomerDisplayInputData cheque);
        void ShowChequeTotal(CustomerDisplayInputData cheque);
        void PrintDiscount(CustomerDisplayInputData cheque);
    }
}
