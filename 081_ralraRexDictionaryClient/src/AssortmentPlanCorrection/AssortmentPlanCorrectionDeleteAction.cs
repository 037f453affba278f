/*
 * Delete action for assortment plan corrections. After the base deletes the row and refreshes it,
 * the whole grid is reloaded.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.AssortmentPlanCorrection
{
    internal class AssortmentPlanCorrectionDeleteAction : DictionaryDeleteAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            base.Execute(gridController, row);
            // Full reload after the base's single-row RefreshRow.
            gridController.RefreshData();
        }

        public AssortmentPlanCorrectionDeleteAction() : base(new AssortmentPlanCorrectionDictionaryConfiguration()) { }
    }
}
