namespace ralraRex.MetaData.Core.Enums
{
    /// <summary>
    /// Тип параметра запроса в метаданных.
    /// </summary>
    public enum EDbType
    {
        String = 0,
        Integer = 1,
        Guid = 2,
        Boolean = 3,

        /// <summary>Значение передаётся как есть (Value2).</summary>
        Object = 4
    }
}
