using System.Windows;
using System.Windows.Forms;

using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Common.Event;
using ralraRex.ARMCasher.DataSetsTableAdapter.ArmDataSetTableAdapters;
using ralraRex.ARMCasherNew.Classes;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms.AP;
using ralraRex.ARMCommon;
using ralraRex.Asterisk;

namespace ralraRex.ARMCasherNew.View
{
    /// <summary>
    /// Delegate signatures for main-view events; each passes the sender and its own argument type.
    /// </summary>
    public delegate void EraseChequeRequestEventHandler(object sender, EraseChequeRequestEventArgs e);
    public delegate void ChequeItemEventHandler(object sender, ChequeItemEventArgs e);
    public delegate void DigitalChequeEventHandler(object sender, DigitalChequeEventArgs e);
    public delegate void PrintChequeRequestEventHandler(object sender, PrintChequeRequestEventArgs e);
}
