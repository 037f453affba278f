namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Реквизиты последнего фискального документа: фискальный признак и номер документа.
    /// </summary>
    public class FiscalDocumentData
    {
        /// <summary>Фискальный признак документа.</summary>
        public string FN { get; set; }

        /// <summary>Номер фискального документа.</summary>
        public long FD { get; set; }
    }
}
