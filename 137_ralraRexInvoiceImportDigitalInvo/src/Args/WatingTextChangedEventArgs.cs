/*
 * Event data for a change in the waiting text: either the text alone, or the text with an
 * exception and the invoice file it concerns.
 */
using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Args
{
   public class WatingTextChangedEventArgs : EventArgs
   {
       /// <summary>
       /// This overload leaves Ex and InvoiceFile null.
       /// </summary>
       public WatingTextChangedEventArgs(string waitingText)
       {
           WaitingText = waitingText;
       }

       public string WaitingText;

        public WatingTextChangedEventArgs(string aWaitingText, Exception aEx, Import.DigitalInvoiceFile aInvoiceFile)
        {
            WaitingText = aWaitingText;
            Ex = aEx;
            InvoiceFile = aInvoiceFile;
        }

        public Exception Ex;

        public Import.DigitalInvoiceFile InvoiceFile;
   }
}
