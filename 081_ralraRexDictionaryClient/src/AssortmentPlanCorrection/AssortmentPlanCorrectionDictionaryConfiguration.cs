/*
 * Connects the generic dictionary actions to assortment plan corrections. Each call to
 * CreateNewEditForm returns a new AssortmentPlanCorrectionForm, and the business logic object is
 * fetched from BLProvider once per configuration instance.
 */
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.AssortmentPlanCorrection
{
    public class AssortmentPlanCorrectionDictionaryConfiguration : DictionaryActionConfiguration
    {
        private ASSORT_PLAN_SUP_CORR_BL businessLogicInterface;
        public override DialogBase CreateNewEditForm()
        {
            return new AssortmentPlanCorrectionForm();
        }

        public override IDictionaryBL BusinessLogicInterface
        {
            get
            {
                // Every action builds its own configuration, so each action keeps its own cached
                // instance.
                if (businessLogicInterface == null)
                {
                    businessLogicInterface = (ASSORT_PLAN_SUP_CORR_BL) BLProvider.Instance.GetBL(typeof(ASSORT_PLAN_SUP_CORR_BL));
                }
                return businessLogicInterface;
            }
        }
    }
}
