namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    /// <summary>
    /// Запрос ключевых слов поиска у владельца поля ввода.
    /// </summary>
    public delegate void KeywordsNeededHandler(object sender, KeywordsNeededArgs e);
}
