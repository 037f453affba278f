/*
 * Copy action for assortment plan corrections; it runs the generic copy steps with this
 * dictionary's form and business logic.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.AssortmentPlanCorrection
{
    internal class AssortmentPlanCorrectionCopyAction : DictionaryCopyAction
    {
        public AssortmentPlanCorrectionCopyAction() : base(new AssortmentPlanCorrectionDictionaryConfiguration()) { }
    }
}
