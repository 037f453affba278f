using System;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    /// <summary>
    /// Строка документа, привязываемая к товару госконтракта.
    /// </summary>
    public interface IGosContractDocItem
    {
        /// <summary>
        /// Id товара госконтракта, к которому привязана строка
        /// </summary>
        Guid ID_GOS_CONTRACT_GOODS { get; }

        long ID_GOODS { get; }

        string GOODS_NAME { get; }

        string MNN { get; }

        string DOSAGE { get; }

        decimal QTY { get; }

        decimal PRICE { get; }

        int NUMERATOR { get; }

        int DENOMINATOR { get; }

        /// <summary>
        /// Привязать строку к товару госконтракта (goods = null - отвязать)
        /// </summary>
        void Bind(GOS_CONTRACT contract, GOS_CONTRACT_GOODS goods);
    }
}
