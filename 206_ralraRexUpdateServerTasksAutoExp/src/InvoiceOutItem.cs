/*
 * Turns one DataRow into a typed record: MakeItem wraps the invoice id, global id and source row
 * in a DataRowItem, then copies the pack, route, round, consignee and contractor columns.
 */
namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
  using ralraRex.MetaData.Client;
  using ralraRex.MetaData.Core;
  using System;
  using System.Data;

  internal class InvoiceOutItem
  {
    public DataRowItem RowItem { get; set; }

    public string Pack { get; set; }

    public string DocNumber { get; set; }

    public string RouteName { get; set; }

    public string RoundCode { get; set; }

    public string Consignee { get; set; }

    public Guid RoundId { get; set; }

    public long ContractorToId { get; set; }

    public static InvoiceOutItem MakeItem(DataRow row)
    {
      InvoiceOutItem item = new InvoiceOutItem();

      // Direct casts throw when a column holds DBNull or another type, so these columns must be
      // present and non-null.
      item.RowItem = new DataRowItem { Id = (long)row["ID_INVOICE_OUT"], Guid = (Guid)row["ID_INVOICE_OUT_GLOBAL"], Row = row };

      item.Pack = (string)row["PACK"];
      item.DocNumber = Utils.GetString(row, "DOC_NUM");
      item.RouteName = (string)row["ROUTE_NAME"];
      item.RoundCode = (string)row["ROUND_MNEMOCODE"];
      item.Consignee = (string)row["CONSIGNEE"];
      item.RoundId = (Guid)row["ID_TYPAL_ROUTE_ROUND_GLOBAL"];
      item.ContractorToId = (long)row["ID_CONTRACTOR_TO"];

      // A null or empty DOC_NUM falls back to MNEMOCODE, so the item still gets a document number.
      if (string.IsNullOrEmpty(item.DocNumber))
      {
        item.DocNumber = Utils.GetString(row, "MNEMOCODE");
      }

      return item;
    }
  }
}
