namespace ralraRex.Movement.Client.Validation
{
    /// <summary>
    /// Тип отчёта о документе для регистратора выбытия (ReportForDocumentOut.Type): основной
    /// отчёт - 0, как у расходной накладной.
    /// </summary>
    internal static class ReportType
    {
        public const int Main = 0;
    }
}
