namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Результат проверки кода маркировки на ККМ.
    /// </summary>
    public class KizValidationResult
    {
        /// <summary>Результат проверки (тег 2106 ФФД).</summary>
        public uint ValidationResult { get; set; }

        /// <summary>Планируемый статус товара (KMStatus).</summary>
        public int KMStatus { get; set; }

        public KIZ_MARK KizMark { get; set; }

        public ProcessStatus Status { get; set; }
    }
}
