/*
 * Declares an event-argument type that carries no data, and the delegate signature for
 * selected-index-change events.
 */
using System;

namespace ralraRex.GenericInvoiceLoader.Controls
{
    public class SelectedIndexChangedEventArgs : EventArgs
    {

    }

    public delegate void SelectedIndexChangedEventHandler(object sender, SelectedIndexChangedEventArgs e);     
}
