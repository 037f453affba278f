/*
 * Describes one cheque line: a lot identifier, a quantity and a lot price with VAT, plus an
 * optional recipe-issue flag.
 */
using System;

namespace ralraRex.SyvoVex.Interfaces.Entities
{
    public class ERecipeChequeItem
    {
        private Guid lotGlobalId;
        /// <summary>
        /// Nullable, so an unset flag stays distinct from an explicit false.
        /// </summary>
        private bool? isRecipeIssue;
        private decimal quantity;
        private decimal lotPriceVat;

        /// <summary>
        /// Defaults to Guid.Empty until assigned.
        /// </summary>
        public Guid ID_LOT_GLOBAL
        {
            get { return lotGlobalId; }
            set { lotGlobalId = value; }
        }

        public bool? IS_RECIPE_ISSUE
        {
            get { return isRecipeIssue; }
            set { isRecipeIssue = value; }
        }

        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public decimal LOT_PRICE_VAT
        {
            get { return lotPriceVat; }
            set { lotPriceVat = value; }
        }
    }
}
