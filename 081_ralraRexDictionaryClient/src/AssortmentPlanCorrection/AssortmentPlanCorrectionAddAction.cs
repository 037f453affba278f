/*
 * Add action for assortment plan corrections; a new
 * AssortmentPlanCorrectionDictionaryConfiguration supplies its edit form.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.AssortmentPlanCorrection
{
    internal class AssortmentPlanCorrectionAddAction : DictionaryAddAction
    {
        public AssortmentPlanCorrectionAddAction() : base(new AssortmentPlanCorrectionDictionaryConfiguration()) { }
    }
}
