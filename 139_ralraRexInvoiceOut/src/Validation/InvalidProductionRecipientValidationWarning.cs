/*
 * Warns when the invoice's base document is a production record whose recipient contractor is set
 * and differs from the invoice payer. With no base document it returns before querying. Otherwise
 * the query yields a row only on such a mismatch, and any non-null scalar sets the warning
 * message.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Server;

namespace ralraRex.InvoiceOut.Validation
{
  internal class InvalidProductionRecipientValidationWarning : BaseValidationWarning
  {
    public InvalidProductionRecipientValidationWarning(INVOICE_OUT invoiceOut)
    {
      if(invoiceOut.ID_DOC_BASE_GLOBAL == System.Guid.Empty)
        return;

      var txtResult = CustomDataService.ExecText(
        @"
                select top 1 1
                from production p
                where p.id_production_global = @id
                and p.id_contractor_recipient is not null 
                and p.id_contractor_recipient <> @id_recipient
                ",
        CustomDataService.CreateSqlParameter("@id", System.Data.SqlDbType.UniqueIdentifier, invoiceOut.ID_DOC_BASE_GLOBAL),
        CustomDataService.CreateSqlParameter("@id_recipient", System.Data.SqlDbType.BigInt, invoiceOut.ID_PAYER)).AsScalar();

      if(txtResult != null)
        _message = @"Получатель указанный в документе-основании не совпадает выбранным покупателем";
    }
  }
}
