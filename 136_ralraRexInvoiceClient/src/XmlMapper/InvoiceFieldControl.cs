namespace ralraRex.Invoice.Client.XmlMapper
{
    /// <summary>
    /// Тот же выбор поля, что ralraRex.Invoice.Client.XmlLoader.InvoiceFieldControl, под именем,
    /// которым его называет форма настройки SaratovXmlMapperForm.
    /// </summary>
    public class InvoiceFieldControl : ralraRex.Invoice.Client.XmlLoader.InvoiceFieldControl
    {
    }
}
