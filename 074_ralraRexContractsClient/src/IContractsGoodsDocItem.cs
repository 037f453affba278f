using System;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client
{
    /// <summary>
    /// Строка документа, привязываемая к товару договора поставки.
    /// </summary>
    public interface IContractsGoodsDocItem
    {
        /// <summary>
        /// Id товара договора, к которому привязана строка
        /// </summary>
        Guid ID_CONTRACTS_GOODS_GLOBAL { get; }

        long ID_GOODS { get; }

        string GOODS_NAME { get; }

        decimal QUANTITY { get; }

        decimal PRICE { get; }

        int NUMERATOR { get; }

        int DENOMINATOR { get; }

        /// <summary>
        /// Привязать строку к товару договора (null - отвязать)
        /// </summary>
        void Bind(CONTRACTS_GOODS goods);
    }
}
