namespace ralraRex.ExpandedRangeImport.BusinessObjects
{
    /// <summary>
    /// Объект, связываемый при синхронизации справочников по своему идентификатору.
    /// </summary>
    public interface ISynchronizeBusinessObject
    {
        long Id { get; }
    }
}
