using System;
using System.Linq;

namespace ralraRex.ARMCasherNew.Validation
{
    /// <summary>
    /// Ошибка, проверяющая наличии признака госконтракта для товаров числящихся на складе/не привязанного к льготодателю.
    /// </summary>
    class PreventSaleWithBindingToGovernmentContractsFromNotLgotaStoreValidationError : CommonEx.Base.Validation.BaseSummaryValidationError
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="lgotaStores">Наличии склада в привязках.</param>
        /// <param name="idStore">Идентификатор склада.</param>
        /// <param name="lotGosContractGoods">Id лота лекарственного средства по контракту.</param>
        public PreventSaleWithBindingToGovernmentContractsFromNotLgotaStoreValidationError(LgotaStoresCache lgotaStores, long idStore, Guid lotGosContractGoods)
        {
            // No message is set, so no error, when the lot has no contract or the store is a
            // benefit store and the benefit prescription service is installed; otherwise the sale
            // is flagged.
            if (lotGosContractGoods == Guid.Empty || lgotaStores.IsLgotaRecipeServiceInstalled && lgotaStores.Contains(idStore)) 
                return;

            _summaryMessage = "Некоторые товары, привязанные к госконтракту, запрещено отпускать со склада";
            _message = "Товар, привязанный к госконтракту, нельзя отпускать с данного склада";
        }
    }
}
