namespace ralraRex.MetaData.Core.MFS
{
    /// <summary>
    /// Проверка значения мульти фильтр строки на соответствие виду элемента.
    /// </summary>
    public delegate bool MFSValidateMethod(string pValue);
}
