/*
 * Recalculates the lines of a revaluation act with a pricing calculator built from the act's
 * pricing model. RecalcActItems first rebuilds the calculator for the act. It then points the
 * calculator at each item in turn and runs either the full model or a single entry seeded from the
 * item's old price. The calculator lives in a field, so each call replaces it, and it reflects
 * only the last act passed in.
 */
using System;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ActRevaluation2.Client.Helpers
{
    /// <summary>
    /// Вспомогательный класс для работы с калькулятором ценообразования
    /// </summary>
    public class CalculatorHelper
    {
        /// <summary>
        /// Set by InitCalculator. It is null when the act has no pricing model or construction
        /// failed, and RecalcActItems then does nothing.
        /// </summary>
        private ActRevaluation2Calculator _calculator;

    /// <summary>
        /// Перерассчет элементов акта акта 
        /// </summary>
        /// <param name="actRevaluation">Акт переоценки</param>
        /// <param name="recalculationType">Тип перерассчета</param>
        public void RecalcActItems(ACT_REVALUATION2 actRevaluation, PricingRecalculationType recalculationType = PricingRecalculationType.Model)
        {
            InitCalculator(actRevaluation);

            if (_calculator == null)
                return;

            foreach (var item in actRevaluation.Items)
            {
                // Must be set before the calculation, because CalcAllEntries takes no item and
                // works on the calculator's current item.
                _calculator.PricingItem = item;
                RecalcActItemInternal(item, recalculationType);
            }
        }

        /// <summary>
        /// Выполнить перерассчет элемента акта
        /// </summary>
        /// <param name="item">Элемент акта</param>
        /// <param name="recalculationType">Тип перерассчета</param>
        private void RecalcActItemInternal(ACT_REVALUATION2_ITEM item, PricingRecalculationType recalculationType)
        {
            switch (recalculationType)
            {
                case PricingRecalculationType.Model:
                    _calculator.CalcAllEntries();
                    break;
                case PricingRecalculationType.OldPrice:
                    // Only the entry named "ЦРсНДС" is calculated here, seeded with the item's
                    // OLD_PRICE rather than derived by the model.
                    _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), item.OLD_PRICE, false, true);
                    break;
                
                default:
                    // Any other recalculation type throws instead of silently leaving items
                    // unchanged.
                    throw new NotImplementedException(string.Format("Задан некорректный тип перерассчета {0}", recalculationType));
            }
        }

        private void InitCalculator(ACT_REVALUATION2 actRevaluation)
        {
            // A zero model id means the act has no model. The field is cleared so that a
            // calculator left from a previous act is not reused.
            if (actRevaluation.ID_PRICING_PRICING_MODEL == 0)
            {
                _calculator = null;
                return;
            }

            try
            {
                // Linked models get their own calculators through this factory, and each is
                // initialised with the same act as the main one.
                _calculator = new ActRevaluation2Calculator(actRevaluation.ID_PRICING_PRICING_MODEL, new LinkedPricingModels(actRevaluation.ID_PRICING_PRICING_MODEL, (id) =>
                {
                    var c = new ActRevaluation2Calculator(id, null);
                    c.Init(actRevaluation);
                    return c;
                }));

                _calculator.Init(actRevaluation);
            }
            catch (Exception e)
            {
                // The error is shown to the user and swallowed. Clearing the field makes
                // RecalcActItems skip all items rather than use a half-built calculator.
                Logger.ShowError(e);
                _calculator = null;
            }
        }
    }
}
