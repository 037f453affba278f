using System;

namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Код репликации контрагента (узла обмена) по его идентификатору и обратно.
    /// </summary>
    public interface IContractorCodeProvider
    {
        Guid GetId(string replicationCode);
        string GetCode(Guid id);
    }
}
