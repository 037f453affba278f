using System;
using ralraRex.Pricing.Compilation;

namespace ralraRex.InvoiceOut.Bill.New.Client
{
    /// <summary>
    /// Класс расчитывающий цены строки накладной на расход.
    /// </summary>
    internal class BillItemCalculator : CachedPricingCalculator
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="modelId">ID модели ценообразования.</param>
        /// <param name="linkedPricingModels">Иерархия связанных моделей ценообразования.</param>
        public BillItemCalculator(long modelId, ILinkedPricingModels linkedPricingModels)
            : base(modelId, linkedPricingModels) { }

        /// <summary>
        /// Получение ID товара.
        /// </summary>
        protected override long IdGoods
        {
            // The cast through object is needed because PricingItem is typed by the base class; a
            // pricing item of any other type throws InvalidCastException here.
            get { return ((BusinessObject.BILL_ITEM)(object)PricingItem).ID_GOODS; }
        }

        /// <summary>
        /// Важно/не важно.
        /// </summary>
        protected override bool Important
        {
            get { return ((BusinessObject.BILL_ITEM)(object)PricingItem).IMPORTANT; }
        }
        
        /// <summary>
        /// Получение ID склада.
        /// </summary>
        protected override long IdStore
        {
            // The store comes from the invoice header, not the line, so every line of one invoice
            // is priced against the same store.
            get { return ((BusinessObject.BILL)(object)Environment).ID_STORE; }
        }

        /// <summary>
        /// Получение ID поставщика.
        /// </summary>
        protected override long IdSupplier
        {
            get { return ((BusinessObject.BILL_ITEM)(object)PricingItem).ID_SUPPLIER; }
        }

        /// <summary>
        /// Получение ID контракта-товара.
        /// </summary>
        protected override Guid IdGosContractGoods
        {
            // Guid.Empty here means the line is bound to no contract item.
            get { return ((BusinessObject.BILL_ITEM)(object)PricingItem).ID_GOS_CONTRACT_GOODS; }
        }
    }
}
