/*
 * Declares a read-only contract that exposes a single nullable date, DATE_ENTER_CIRCULATION, which
 * implementers may leave without a value.
 */
using System;
using ralraRex.Common;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Server;

using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport 
{
    public interface IDigitalInvoiceAddins
    {
        System.Nullable<DateTime> DATE_ENTER_CIRCULATION
        {
            get;
        }
    }
}
