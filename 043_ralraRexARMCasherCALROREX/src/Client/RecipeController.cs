/*
 * Recipe records are added, edited, copied, deleted and restored from grid plug-in actions. Add,
 * edit and copy wrap the grid in a RecipeController and call its inherited Edit with the matching
 * mode. The controller's Load turns that mode into either a fresh RECIPE or a RECIPE_BL load by
 * Guid, and Save hands the edited object back to RECIPE_BL. Delete and restore skip the controller
 * and call RECIPE_BL directly with the grid's current row Guid.
 */
using System;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.ARMCasher_CALROREX.BusinessLogic;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;

namespace ralraRex.ARMCasher_CALROREX.Client
{
    public class RecipeController : BaseObjectController
    {
        /// <summary>
        /// Each controller owns one RECIPE_BL, shared by Load, Save and Del; the delete and restore
        /// actions build their own instances instead.
        /// </summary>
        private RECIPE_BL bl = new RECIPE_BL();
        public RecipeController(IGridController gridController) : base(gridController) { }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override BaseForm EditForm
        {
            get { return null; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return false;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Recipes are keyed by the row's Guid, not its integer Id, so loading goes through the
            // Guid overload; Add starts from a new recipe instead.
            if (editMode == EEditMode.Add)
                return new RECIPE();
            return Load(dataRowItem.Guid,editMode);
        }

        /// <summary>
        /// The copy flag passed to RECIPE_BL.Load is true only for Copy, so Edit and any other mode
        /// reaching this overload load the recipe with the flag false.
        /// </summary>
        public IBusinessObject Load(Guid id_global, EEditMode editMode)
        {
            return bl.Load(id_global, editMode == EEditMode.Copy);
        }

        public override string LockResourceCode
        {
            get { return "Recipe"; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        /// <summary>
        /// The item is cast to RECIPE, so passing any other IBusinessObject type throws
        /// InvalidCastException before RECIPE_BL is reached.
        /// </summary>
        public override void Save(IBusinessObject item)
        {
            bl.Save((RECIPE)item);
        }

        public void Del(Guid id)
        {
            bl.Delete(id);
        }
    }

    public class RecipeAddAction : IPluginGridAction
    {
        #region IPluginGridAction Members
        public void Execute(IGridController gridController, DataRow row)
        {
            RecipeController controller = new RecipeController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Add);
        }

        /// <summary>
        /// Adding reads nothing from the row, because Load returns a new RECIPE for Add, so this
        /// stays enabled even with no row selected.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
        #endregion
    }

    public class RecipeEditAction : IPluginGridAction
    {
        #region IPluginGridAction Members
        public void Execute(IGridController gridController, DataRow row)
        {
            RecipeController controller = new RecipeController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }
        /// <summary>
        /// Edit needs a row, because Load reads the row item's Guid for every mode except Add.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
        #endregion
    }

    public class RecipeCopyAction : IPluginGridAction
    {
        #region IPluginGridAction Members
        public void Execute(IGridController gridController, DataRow row)
        {
            RecipeController controller = new RecipeController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Copy);
        }

        /// <summary>
        /// Copy loads by the selected row's Guid just like edit, so it also needs a non-null row.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
        #endregion
    }

    public class RecipeDelAction : IPluginGridAction
    {
        #region IPluginGridAction Members
        /// <summary>
        /// The Guid comes from the grid's RowGuid rather than from the row argument, and the delete
        /// goes straight to a new RECIPE_BL with no controller or form.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            RECIPE_BL bl = new RECIPE_BL();
            bl.Delete(gridController.RowGuid());
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;

        }
        #endregion
    }

    public class RecipeRestoreAction : IPluginGridAction
    {
        #region IPluginGridAction Members
        public void Execute(IGridController gridController, DataRow row)
        {
            RECIPE_BL bl = new RECIPE_BL();
            bl.Restore(gridController.RowGuid());
        }

        /// <summary>
        /// This check tests only for a selected row and not its deleted state, so restore is
        /// offered for any row.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
        #endregion
    }
}
