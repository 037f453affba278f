/*
 * Recalculates pricing on every item of an invoice with a given pricing model and can save the
 * result. PricingModelRecalc builds a calculator and clears its cached remains for the invoice.
 * RecalcItems then builds a fresh calculator and runs it on each item in turn.
 */
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Invoice.Client
{
    public class InvoiceRecalcManager
    {
        public INVOICE Invoice { get; set; }
        public PRICING_PRICING_MODEL PricingModel { get; set; }
        public InvoiceItemCalculator InvoiceItemCalculator { get; set; }

        public InvoiceRecalcManager(INVOICE invoice, PRICING_PRICING_MODEL pricingModel)
        {
            Invoice = invoice;
            PricingModel = pricingModel;
        }

        /// <summary>
        /// Returns false when no model is set or when any step throws. Otherwise it returns true,
        /// even if RecalcItems found no usable calculator and skipped the items.
        /// </summary>
        public bool PricingModelRecalc(bool saveInvoice)
        {
            if (PricingModel == null) return false;

            bool result = false;

            try
            {
                InvoiceItemCalculator = InitCalculator();
                
                // A null result from InitCalculator makes this call throw, so the method ends with
                // false and nothing is saved.
                InvoiceItemCalculator.OptPriceDeleteCachedInvoiceRemains(Invoice.ID_INVOICE_GLOBAL);
                RecalcItems();
                
                if (saveInvoice) (new INVOICE_BL()).Save(Invoice);
                result = true;
            }
            catch 
            {
            }
            return result;
        }

        public InvoiceItemCalculator InitCalculator()
        {
            // The store's flag chooses InvoiceItemCalculatorEx or the plain calculator. Either
            // way, the linked models get a factory that builds a calculator of the same kind for
            // each linked id and initialises it on this invoice.
            bool useLinked = new STORE_BL().IsUsePricingModelSampleParameters(Invoice.ID_STORE);

            if (useLinked)
                InvoiceItemCalculator = new InvoiceItemCalculatorEx(
                    PricingModel.ID_PRICING_PRICING_MODEL,
                    new LinkedPricingModels(
                        PricingModel.ID_PRICING_PRICING_MODEL,
                        id =>
                        {
                            InvoiceItemCalculatorEx calc = new InvoiceItemCalculatorEx(id, null);
                            calc.Init(Invoice);
                            return calc;
                        }));
            else
                InvoiceItemCalculator = new InvoiceItemCalculator(
                    PricingModel.ID_PRICING_PRICING_MODEL,
                    new LinkedPricingModels(
                        PricingModel.ID_PRICING_PRICING_MODEL,
                        id =>
                        {
                            InvoiceItemCalculator calc = new InvoiceItemCalculator(id, null);
                            calc.Init(Invoice);
                            return calc;
                        }));

            // Калькулятор не инициализировался, инициализируем данными вручную
            if (InvoiceItemCalculator.Entries == null)
                InvoiceItemCalculator.Init(Invoice);

            // Калькулятор так и не инициализировался, не трогаем наценки
            if (InvoiceItemCalculator.Entries == null)
                InvoiceItemCalculator = null;

            return InvoiceItemCalculator;
        }

        private void RecalcItems()
        {
            // Builds a new calculator, replacing the one used above to clear cached remains.
            InvoiceItemCalculator = InitCalculator();
            
            if (InvoiceItemCalculator == null)
                return;

            foreach (INVOICE_ITEM item in Invoice.Items)
            {
                // Items carry supplier VAT only when the invoice uses supplier VAT: a VAT of 10
                // stays 10 with the flag set and becomes 0 without it.
                item.SUPPLIER_VAT = Invoice.SUPPLIER_USE_VAT ? item.VAT : 0;

                // The calculator works on the item assigned here, so this must be set before
                // CalcAllEntries.
                InvoiceItemCalculator.PricingItem = item;
                
                InvoiceItemCalculator.CalcAllEntries();
            }
        }
    }
}
