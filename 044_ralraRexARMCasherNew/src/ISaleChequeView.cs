namespace ralraRex.ARMCasherNew
{
    /// <summary>Список чеков продажи смены (возврат, копия чека).</summary>
    public interface ISaleChequeView : IChequeListView
    {
    }
}
