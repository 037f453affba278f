/*
 * Company records in the grid are keyed by integer Id and edited through FrmSCompany. Add, edit
 * and copy wrap the grid in an SCompanyController and call its inherited Edit, whose Load maps the
 * mode to an Id and a copy flag for SCOMPANY_BL. Delete and restore call SCOMPANY_BL with the
 * grid's RowId, then refresh the grid. The row's DEL_DATE column decides which of the two is
 * enabled.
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
    public class SCompanyAddAction : IPluginGridAction
    {
        #region IPluginGridAction Members
        public void Execute(IGridController gridController, DataRow row)
        {
            SCompanyController controller = new SCompanyController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
        #endregion
    }

    public class SCompanyEditAction : IPluginGridAction
    {
        #region IPluginGridAction Members
        public void Execute(IGridController gridController, DataRow row)
        {
            SCompanyController controller = new SCompanyController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
        #endregion
    }

    public class SCompanyCopyAction : IPluginGridAction
    {
        #region IPluginGridAction Members
        public void Execute(IGridController gridController, DataRow row)
        {
            SCompanyController controller = new SCompanyController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Copy);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
        #endregion
    }

    public class SCompanyDelAction : IPluginGridAction
    {
        #region IPluginGridAction Members
        public void Execute(IGridController gridController, DataRow row)
        {
            SCOMPANY_BL bl = new SCOMPANY_BL();
            bl.Delete(gridController.RowId());
            // Reloading the grid brings in the row's new DEL_DATE, so the enabled states of delete
            // and restore flip for that row.
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A DBNull DEL_DATE marks a live row, so only those can be deleted. The row must have
            // a DEL_DATE column, or the indexer throws ArgumentException.
            return row != null && row["DEL_DATE"] == DBNull.Value;

        }
        #endregion
    }

    public class SCompanyRestoreAction : IPluginGridAction
    {
        #region IPluginGridAction Members
        public void Execute(IGridController gridController, DataRow row)
        {
            SCOMPANY_BL bl = new SCOMPANY_BL();
            bl.Restore(gridController.RowId());
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // This is the exact complement of the delete check, so for any selected row exactly
            // one of delete and restore is enabled.
            return row != null && row["DEL_DATE"] != DBNull.Value;
        }
        #endregion
    }

    public class SCompanyController : BaseObjectController
    {
        private SCOMPANY_BL bl = new SCOMPANY_BL();

        public SCompanyController(IGridController gridController) : base(gridController) { }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override BaseForm EditForm
        {
            // Every read of this property constructs a new FrmSCompany, so no form instance is
            // reused between edits.
            get { return new FrmSCompany(); }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // For Add the row's Id is never read, which lets Add run with no row selected. Given
            // row Id 42: Edit calls Load(42, false), Copy calls Load(42, true), and Add calls
            // Load(0, false).
            return bl.Load(editMode == EEditMode.Add ? 0 : dataRowItem.Id, editMode == EEditMode.Copy);
        }

        public override string LockResourceCode
        {
            get { return "SCOMPANY"; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        public override void Save(IBusinessObject item)
        {
            // The item is cast to SCOMPANY, so passing any other IBusinessObject type throws
            // InvalidCastException.
            bl.Save((SCOMPANY)item);
        }

        /// <summary>
        /// Unlike SCompanyDelAction, this deletes by an Id supplied by the caller and does not
        /// refresh the grid.
        /// </summary>
        public void Del(int id)
        {
            bl.Delete(id);
        }

    }
}
