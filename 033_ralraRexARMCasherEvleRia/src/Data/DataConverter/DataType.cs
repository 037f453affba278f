namespace ralraRex.ARMCasher.EvleRia.Data.DataConverter
{
    /// <summary>
    /// Тип данных значения в документе обмена с ККТ.
    /// </summary>
    public enum DataType
    {
        String = 1,
        Currency,
        Amount,
        Uint,
        DateTime,
        Array,
        Struct
    }
}
