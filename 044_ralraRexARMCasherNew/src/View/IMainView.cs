/*
 * Handler delegates for main-view requests to erase or print a cheque, or to act on a cheque item
 * or a digital cheque. Each takes the sender and its own event arguments type.
 */
using System.Windows;
using System.Windows.Forms;

using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms.AP;
using ralraRex.ARMCommon;

namespace ralraRex.ARMCasherNew.View
{
    public delegate void EraseChequeRequestEventHandler(object sender, EraseChequeRequestEventArgs e);
    public delegate void ChequeItemEventHandler(object sender, ChequeItemEventArgs e);
    public delegate void DigitalChequeEventHandler(object sender, DigitalChequeEventArgs e);
    public delegate void PrintChequeRequestEventHandler(object sender, PrintChequeRequestEventArgs e);
}
