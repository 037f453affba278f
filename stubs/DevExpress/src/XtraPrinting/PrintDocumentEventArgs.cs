// Stand-in for DevExpress.XtraPrinting.PrintDocumentEventArgs: the print job about to start.
using System;
using System.Drawing.Printing;

namespace DevExpress.XtraPrinting
{
    public delegate void PrintDocumentEventHandler(object sender, PrintDocumentEventArgs e);

    public class PrintDocumentEventArgs : EventArgs
    {
        public PrintDocumentEventArgs(PrintDocument printDocument) { PrintDocument = printDocument; }

        public PrintDocument PrintDocument { get; private set; }
    }
}
