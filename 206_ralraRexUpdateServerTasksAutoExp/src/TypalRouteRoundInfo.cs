/*
 * Holds a route round's id, name and mnemocode plus a list of InvoiceOutItem records; the list
 * starts null.
 */
namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
  using System;
  using System.Collections.Generic;

  internal class TypalRouteRoundInfo
  {
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Mnemocode { get; set; }

    public List<InvoiceOutItem> InvoiceOutList { get; set; }
  }
}
