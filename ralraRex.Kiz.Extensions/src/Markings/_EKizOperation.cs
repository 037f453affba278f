namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Сравнение операций <see cref="EKizOperation"/> с номером схемы документа.
    /// </summary>
    public static class _EKizOperation
    {
        /// <summary>
        /// Номер схемы документа операции: модуль значения.
        /// </summary>
        public static int Code(EKizOperation operation)
        {
            var value = (int)operation;
            return value < 0 ? -value : value;
        }

        /// <summary>
        /// Номер схемы документа совпадает с номером схемы операции (знак значения не учитывается).
        /// </summary>
        public static bool AreEquals(int docType, EKizOperation operation)
        {
            return (docType < 0 ? -docType : docType) == Code(operation);
        }
    }
}
