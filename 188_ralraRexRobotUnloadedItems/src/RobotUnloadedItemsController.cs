/*
 * Grid controller for ROBOT_UNLOADED documents that hands save, delete and movement creation to
 * RobotUnloadedItemsBL and opens FrmRobotUnloadedItem for adding and editing. Objects are not
 * lockable and may always be modified, and Load returns a new empty ROBOT_UNLOADED whatever row
 * and mode it gets. Validation hooks ValidateItem onto the object's ValidateItem delegate and
 * decides from the items' summary warnings.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.RobotUnloadedItems.Validation;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.RobotUnloadedItems
{
    class RobotUnloadedItemsController : BaseObjectController
    {
        private readonly RobotUnloadedItemsBL _bl;       
       
        public RobotUnloadedItemsController(IGridController controller)
            : base(controller)
        {
            _bl = new RobotUnloadedItemsBL();  
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override BaseForm EditForm
        {
            get 
            {
                return new FrmRobotUnloadedItem();
            }
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            return new ROBOT_UNLOADED();
        }

        public override string LockResourceCode
        {
            get { return "RobotUnloadedItems"; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        public override void Save(IBusinessObject item)
        {
            // The as cast passes null on to the BL when the item is some other type.
            _bl.Save(item as ROBOT_UNLOADED);
        }

        internal void Delete(DataRowItem item)
        {
            // The delete runs through the base class's LockableObjectOperation, and the grid is
            // refreshed for the item afterwards.
            base.LockableObjectOperation(_bl.Delete, item);
            RefreshGrid(item);
        }

        public void Add()
        {
            var form = new FrmRobotUnloadedItem();
            form.ShowDialog();
        }

        public void CreateMovement(ROBOT_UNLOADED obj)
        {
            _bl.CreateMovement(obj);
        }

        /// <summary>
        /// At error level, every check of UNLOAD_QUANTITY adds an InvalidQtyValidationError; that
        /// error's constructor sets a message only for a negative or excessive quantity.
        /// </summary>
        public static void ValidateItem(ROBOT_UNLOADED obj, ValidationArgs e)
        {
            var item = e.Item as ROBOT_UNLOADED_ITEM;
            var level = e.Level;
            if (level == ValidationLevel.Error)
            {
                if (e.FieldName == "UNLOAD_QUANTITY")
                {
                    e.AddError(new InvalidQtyValidationError(item));
                }
            }
        }

        /// <summary>
        /// Validates the edited field, re-hooks the delegate and returns true only when the items'
        /// summary produces no errors.
        /// </summary>
        public Boolean ValidateItemOnEdit(ROBOT_UNLOADED obj, ValidationArgs e)
        {
            ValidateItem(obj, e);
            ValidateItems(obj);

            var summaryErrors = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(summaryErrors, obj.Items);
            return (summaryErrors.Errors.Length == 0);
        }

        public void ValidateItems(IBusinessObject item)
        {
            var obj = item as ROBOT_UNLOADED;
            if (CanModifyObject(obj))
            {
                // Plain assignment replaces any earlier handler, and the lambda captures this obj.
                obj.ValidateItem = (sender, e) => ValidateItem(obj, e);
            }
        }

        public bool Validate(IBusinessObject item)
        {
            var obj = item as ROBOT_UNLOADED;
            ValidateItems(obj);
            // errors stays empty, so the result depends only on the items' summary warnings.
            var errors = new ValidationArgs(obj);

            var summaryErrors = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(summaryErrors, obj.Items);
            return (ValidationUtils.ContinueWithWarningsAndBreakOnErrors(errors, summaryErrors));
        }

        public void Edit(List<DataRow> drList, EEditMode editMode)
        {
            var form = new FrmRobotUnloadedItem();
            form.ShowDialog();
        }
    }
}
