/*
 * Grid actions for update plans, a dialog that shows a plan's steps, and the controller they all
 * call. Each action's Execute and IsEnabled builds a fresh UpdatePlanController around the grid
 * controller and, usually, a DataRowItem wrapping the selected row. The controller passes the work
 * to UpdatePlan_BL and runs a scalar query through DataService_BL. No state carries over between
 * actions, and every IsEnabled check goes back to the business layer or database.
 * TableDoubleClickAction instead hands the row's Guid to a StepsManager, which loads the plan's
 * steps and shows them in a modal form.
 */
using System;
using System.Data;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.UpdatePlan;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.UpdateManagmentPlan;

namespace ralraRex.UpdateManagmentPlan
{
    /// <summary>
    /// Carries one access point. It is set once by the constructor, and the private setter keeps it
    /// read-only to handlers.
    /// </summary>
    public class AccessPointTestRequestedEventArgs : EventArgs
    {
        public ralraRex.CommonEx.AccessPoint.ACCESS_POINT CurrentAccessPoint { get; private set; }

        public AccessPointTestRequestedEventArgs(ralraRex.CommonEx.AccessPoint.ACCESS_POINT point)
        {
            this.CurrentAccessPoint = point;
        }
    }
}
namespace ralraRex.UpdateManagmentPlan.Actions
{
    /// <summary>
    /// Marks the selected plan as accepted, then refreshes the grid so the row shows its new state.
    /// </summary>
    public class AcceptPlanAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new UpdatePlanController(gridController);
            var item = new DataRowItem(gridController, row);
            controller.AcceptPlan(item);
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            var controller = new UpdatePlanController(gridController);
            var isSelfReplicationConfig = controller.IsReplicationConfigSelfIsCenter();
            // The && chain short-circuits, so the DataRowItem is built and the plan is loaded only
            // when the self-is-center check passed and a row is selected.
            isSelfReplicationConfig = isSelfReplicationConfig && row != null && controller.IsPlanHasStatusNew(new DataRowItem(gridController, row));
            return isSelfReplicationConfig;
        }
    }
    public class ResetPlanAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new UpdatePlanController(gridController);
            var item = new DataRowItem(gridController, row);
            // CanBeReset is checked again at execution time. If it is false, nothing changes and
            // an error box is shown instead of resetting.
            if (controller.CanBeReset(item))
            {
                controller.ResetPlan(item);
                gridController.RefreshData();
            }
            else
            {
                MessageBoxEx.ShowErr("Нельзя отменить принятие в работу Плана Обновлени по которому уже были выполнены действия");
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            var controller = new UpdatePlanController(gridController);
            var isSelfReplicationConfig = controller.IsReplicationConfigSelfIsCenter();
            var item = new DataRowItem(gridController, row);

            // CanBeReset runs only when the self-is-center check passed and a row exists, because
            // && short-circuits.
            return isSelfReplicationConfig && row != null && controller.CanBeReset(item);
        }
    }
    public class TableDoubleClickAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            DataRowItem item = new DataRowItem(gridController, row);
            // A new DataService_BL is built for each double-click. The steps shown are those
            // loaded for the row's Guid.
            StepsManager stepsManager = new StepsManager(new DataService_BL());
            stepsManager.ShowForm(item.Guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
    public class AddUpdatePlanAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            UpdatePlanController controller = new UpdatePlanController(gridController);
            // In Add mode, Load creates a new plan through CreateUpdatePlan and never reads the
            // row item's Guid, so this works even with no row selected.
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            UpdatePlanController controller = new UpdatePlanController(gridController);
            // Adding does not depend on the selection, only on the replication config check.
            return controller.IsReplicationConfigSelfIsCenter();
        }
    }

    public class DeleteUpdatePlanAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            // No controller is built and nothing is deleted unless the user confirms.
            if (RequestForDelete())
            {
                UpdatePlanController controller = new UpdatePlanController(gridController);
                DataRowItem item = new DataRowItem(gridController, row);
                controller.Delete(item);
            }
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            bool result = row != null;
            if (result)
            {
                UpdatePlanController controller = new UpdatePlanController(gridController);
                result = controller.IsReplicationConfigSelfIsCenter();
            }
            return result;
        }

        private bool RequestForDelete()
        {
            System.Windows.Forms.DialogResult result = Logger.Ask("Вы действительно хотите удалить данные?");
            // Only a Yes answer counts as confirmation; any other DialogResult cancels the delete.
            return (result == System.Windows.Forms.DialogResult.Yes);
        }
    }
    public class EditUpdatePlanAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            UpdatePlanController controller = new UpdatePlanController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            bool result = row != null;
            if (result)
            {
                UpdatePlanController controller = new UpdatePlanController(gridController);
                result = controller.IsReplicationConfigSelfIsCenter();
                DataRowItem item = new DataRowItem(gridController, row);
                // Editing needs all three conditions: self-is-center, LAST_STATUS equal to 5, and
                // no self contractor in the plan. Each check is a separate business-layer call,
                // and later calls are skipped once one fails.
                result = result && controller.IsPlanHasStatusNew(item) && !controller.IsPlanContainsSelfContractor(item);
            }
            return result;
        }
    }
}
namespace ralraRex.UpdateManagmentPlan
{
    class DrugstoreGuidsSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// The private setter fixes which list instance is exposed, but handlers can still add
        /// Guids to it. It starts empty.
        /// </summary>
        public List<Guid> DrugstoreGuids { get; private set; }
        public DrugstoreGuidsSelectedEventArgs()
        {
            DrugstoreGuids = new List<Guid>();
        }
    }
    public class StepsManager
    {
        #region Private fields

        private readonly UpdateStepsForm _form;
        private readonly IDataService _dataService;

        #endregion

        #region Public methods and constructors

        public StepsManager(IDataService dataService)
        {
            // Fails fast on a null service so the manager never exists without one.
            if (dataService == null)
            {
                throw new ArgumentNullException("dataService");
            }

            // One form is created per manager and reused on every ShowForm call.
            _form = new UpdateStepsForm();
            _dataService = dataService;
        }

        public void ShowForm(Guid id)
        {
            // Steps are loaded through the UpdateStep_BL singleton for the given plan id, then
            // shown modally.
            List<UpdateStep> list = UpdateStep_BL.Instance.UpdateStepLoadItems(id);
            _form.ShowAsDialog(list);
        }

        #endregion
    }
    /// <summary>
    /// Adapts the base object controller to update plans. Load and Save go through UpdatePlan_BL,
    /// and locking uses the "UPDATE_PLAN" resource code.
    /// </summary>
    public class UpdatePlanController : BaseObjectController
    {
        #region Private fields

        private readonly UpdatePlan_BL _updatePlanBl;
        private readonly IDataService _dataService;

        #endregion

        #region Public overrides

        public override BaseForm EditForm
        {
            get
            {
                // Each read returns a new, separate form instance.
                return new UpdatePlanEditForm();
            }
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override bool Lockable
        {
            // With Lockable true, the base class can lock the object under LockResourceCode before
            // operations such as Delete.
            get { return true; }
        }

        public override string LockResourceCode
        {
            get { return "UPDATE_PLAN"; }
        }

        #endregion
        #region Constructor

        public UpdatePlanController(ralraRex.MetaData.Core.IGridController gridController)
            : base(gridController)
        {
            _updatePlanBl = new UpdatePlan_BL();
            _dataService = new DataService_BL();
        }

        #endregion

        #region Public methods

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        #endregion

        #region Protected overrides

        /// <summary>
        /// Copy mode throws. Add mode creates a blank plan. Any other mode loads the existing plan
        /// by the row item's Guid, so dataRowItem must be non-null there.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            if (editMode == EEditMode.Copy)
            {
                throw new InvalidOperationException("копирование плана обновления не поддерживается!");
            }

            UpdatePlan_BL bl = new UpdatePlan_BL();

            UpdatePlan result = (editMode == EEditMode.Add)
                ? bl.CreateUpdatePlan()
                : bl.LoadUpdatePlan(dataRowItem.Guid);

            return result;
        }

        public override void Save(IBusinessObject item)
        {
            // An item that is not an UpdatePlan is skipped without saving or raising an error.
            UpdatePlan updatePlan = item as UpdatePlan;
            if (updatePlan != null)
            {
                _updatePlanBl.SaveUpdatePlan(updatePlan);
            }
        }

        #endregion

        #region Public methods

        public void AcceptPlan(DataRowItem item)
        {
            // Sets the plan as accepted by its Guid, then shows an info message.
            _updatePlanBl.SetPlanAcceped(item.Guid);
            Logger.ShowInfo("План обновления принят в работу");
        }

        public void ResetPlan(DataRowItem item)
        {
            _updatePlanBl.CancelAcceptionOfUpdatePlan(item.Guid);
            Logger.ShowInfo("Принятие плана в работу отменено");
        }

        public bool IsPlanHasStatusNew(DataRowItem item)
        {
            // The plan is reloaded from the business layer on every call. True only when
            // LAST_STATUS equals 5.
            var plan = _updatePlanBl.LoadUpdatePlan(item.Guid);
            return plan.LAST_STATUS == 5;
        }

        public bool CanBeReset(DataRowItem item)
        {
            return _updatePlanBl.CanBeCancelled(item.Guid);
        }

        public bool IsPlanContainsSelfContractor(DataRowItem item)
        {
            return _updatePlanBl.IsPlanContainsSelfContractor(item.Guid);
        }

        public void Delete(DataRowItem item)
        {
            // A null item makes this a no-op, so no lock is attempted and no refresh happens.
            if (item != null)
            {
                // The delete method is passed as a delegate so the base class runs it under the
                // object lock. The grid is refreshed after it returns.
                LockableObjectOperation(_updatePlanBl.DeleteUpdatePlan, item);
                RefreshGrid(item);
            }
        }

        public bool IsReplicationConfigSelfIsCenter()
        {
            // Calls a scalar SQL function and casts the result directly to bool. A NULL or
            // non-boolean result makes the cast throw.
            return (bool)_dataService.ExecuteScalar("SELECT [dbo].[REPL_REPL_CONFIG_SELF_IS_CENTER] ()");
        }

        #endregion
    }
}
