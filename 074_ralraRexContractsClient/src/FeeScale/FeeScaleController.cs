/*
 * Supplies the edit form and rules for fee scale rows under a fee scale type: prefilling inserts,
 * blocking edits once deleted, and detecting repeated priorities.
 */
namespace ralraRex.Contracts.Client.FeeScale
{
    using System;
    using System.Data;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.Contracts.BusinessObjects;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// FeeScaleController
    /// </summary>
    public class FeeScaleController : TemplateController<FEE_SCALE>
    {
        public override BaseForm EditForm
        {
            get { return new FeeScaleForm(); }
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            FEE_SCALE feeScale = (FEE_SCALE)base.Load(dataRowItem, editMode);
            if (editMode == EEditMode.INSERT)
            {
                // Only inserts are prefilled: the parent type id comes from MasterId and the
                // condition starts as "EQUAL".
                feeScale.ID_FEE_SCALE_TYPE_GLOBAL = MasterId;
                feeScale.CONDITION = "EQUAL";
            }

            return feeScale;
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            FEE_SCALE feeScale = (FEE_SCALE)editObject;
            // DateTime.MinValue in DATE_DELETED marks an undeleted row; a deleted master also
            // blocks edits.
            return (feeScale.DATE_DELETED == DateTime.MinValue) && !IsMasterDeleted;
        }

        public bool IsDuplicatePriority(FEE_SCALE feeScale)
        {
            foreach (DataRow row in _gridController.DataSource.Rows)
            {
                // Scans only rows already in the grid, and the id check skips the row itself, so a
                // row may keep its own priority; another row of the same type with it returns
                // true.
                if (row.GetGuid("ID_FEE_SCALE_TYPE_GLOBAL") == feeScale.ID_FEE_SCALE_TYPE_GLOBAL
                    && row.GetInt("PRIORITY") == feeScale.PRIORITY
                    && row.GetGuid("ID_FEE_SCALE_GLOBAL") != feeScale.ID_FEE_SCALE_GLOBAL)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
