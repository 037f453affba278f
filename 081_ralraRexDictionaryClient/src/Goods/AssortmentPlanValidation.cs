/*
 * Checks a goods item against the assortment plan at the strength set for the document type. None
 * skips the lookup, Warn adds a warning and Deny adds an error, both through AddError.
 */
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.Goods
{
    public static class AssortmentPlanValidation
    {
        public static void Validate(long idGoods, long idContractor, AssortmentPlanCheck apCheck, ValidationArgs e)
        {
            // Reading WarnLevel fetches it from the database on the first call; levels outside the
            // three cases add nothing.
            switch (apCheck.WarnLevel)
            {
                case DocTypeSelectGoodsApCheckWarnLevel.None:
                    break;
                case DocTypeSelectGoodsApCheckWarnLevel.Warn:
                    if (!apCheck.Cache.ExistsInAssortmentPlan(idGoods, idContractor))
                        e.AddError(new Validation.NotExistsInAssortmentPlanValidationWarning());
                    break;
                case DocTypeSelectGoodsApCheckWarnLevel.Deny:
                    if (!apCheck.Cache.ExistsInAssortmentPlan(idGoods, idContractor))
                        e.AddError(new Validation.NotExistsInAssortmentPlanValidationError());
                    break;
            }
        }
    }
}
