using System;
using System.Linq;

namespace ralraRex.ARMCasherNew.Validation
{
    /// <summary>
    /// Ошибка, проверяющая наличие серии рецепта для товаров, не имеющих серию рецепта но числящихся на складе, привязанному к льготодателю.
    /// </summary>
    class PreventSaleWithoutRecipeFromLgotaStoreValidationError : CommonEx.Base.Validation.BaseSummaryValidationError
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="lgotaStores">Наличии склада в привязках.</param>
        /// <param name="lgotaRecipeSeriaNumber">Серия рецепта.</param>
        /// <param name="idStore">Идентификатор склада.</param>
        public PreventSaleWithoutRecipeFromLgotaStoreValidationError(LgotaStoresCache lgotaStores, string lgotaRecipeSeriaNumber, long idStore) 
        {
            // All three must hold: no prescription series, the benefit prescription service
            // installed and the store in the benefit list; a null series counts as empty.
            if (string.IsNullOrEmpty(lgotaRecipeSeriaNumber) && lgotaStores.IsLgotaRecipeServiceInstalled && lgotaStores.Contains(idStore))
            {
                _summaryMessage = "Некоторые товары подобраны со склада, с которого нельзя продавать без рецепта";
                _message = "Товар с этого склада нельзя продавать без рецепта";
            }
        }
    }
}
