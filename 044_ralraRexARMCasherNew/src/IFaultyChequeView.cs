namespace ralraRex.ARMCasherNew
{
    /// <summary>Список сбойных чеков (печать на ККМ не подтверждена).</summary>
    public interface IFaultyChequeView : IChequeListView
    {
    }
}
