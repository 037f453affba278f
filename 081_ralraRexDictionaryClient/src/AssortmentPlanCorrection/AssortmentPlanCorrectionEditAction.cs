/*
 * Edit action for assortment plan corrections; it opens AssortmentPlanCorrectionForm in Update
 * mode through the generic edit steps.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.AssortmentPlanCorrection
{
    internal class AssortmentPlanCorrectionEditAction : DictionaryEditAction
    {
        public AssortmentPlanCorrectionEditAction() : base(new AssortmentPlanCorrectionDictionaryConfiguration()) { }
    }
}
