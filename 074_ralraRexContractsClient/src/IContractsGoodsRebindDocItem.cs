using System;

namespace ralraRex.Contracts.Client
{
    /// <summary>
    /// Строка документа перепривязки: часть её количества и суммы уже погашается по договору.
    /// </summary>
    public interface IContractsGoodsRebindDocItem
    {
        decimal GetSubQuantity(Guid id_contract);

        decimal GetSubSum(Guid id_contract);
    }
}
