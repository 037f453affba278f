namespace ralraRex.MetaData
{
    /// <summary>
    /// Идёт ли загрузка снимка данных репликации.
    /// </summary>
    public enum EStatusSnapShotLoading
    {
        snapFalse = 0,
        snapTrue = 1
    }
}
