/*
 * Restore action for assortment plan corrections. After the base calls Delete with false and
 * refreshes the row, the whole grid is reloaded.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.AssortmentPlanCorrection
{
    internal class AssortmentPlanCorrectionRestoreAction : DictionaryRestoreAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            base.Execute(gridController, row);
            // Full reload after the base's RefreshRow.
            gridController.RefreshData();
        }

        public AssortmentPlanCorrectionRestoreAction() : base(new AssortmentPlanCorrectionDictionaryConfiguration()) { }
    }
}
