/*
 * Base edit controller that routes loading, saving, deletion and restore of one record type
 * through TEMPLATE_BL<T>. Navigation and refresh go through an attached grid controller. Setting
 * GridController must come before navigation, Delete or Restore, because it stores the grid and
 * captures the master row's Guid and deleted state. Delete and Restore run through the base
 * class's lock handling under the resource code bl.Name, then refresh the grid.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Contracts.Client
{
    public abstract class TemplateController<T> : BaseObjectController where T: class, IBusinessObject, IContractsXML, new()
    {
        private readonly TEMPLATE_BL<T> bl = new TEMPLATE_BL<T>();
        
        protected IGridController _gridController;
        private bool _isMasterDeleted;
        private Guid _masterId;

        protected TemplateController()
            : base(null)
        {
        }

        /// <summary>
        /// Master Guid and deleted flag are captured once, at assignment. Later selection changes
        /// in grid 0 are not seen until the grid is set again.
        /// </summary>
        public virtual IGridController GridController
        {
            set
            {
                _gridController = value;
                var gridMaster = _gridController.PluginForm.Grid(0);
                _masterId = gridMaster.RowGuid();
                _isMasterDeleted = gridMaster.SelectedRow().GetDate("DATE_DELETED") != DateTime.MinValue;
            }
        }

        protected override void RefreshGrid(DataRowItem item)
        {
            _gridController.RefreshGrid(item);
        }

        public override bool HasNext 
        {
            get { return _gridController.HasNext(); }
        }

        public override bool HasPrev
        {
            get { return _gridController.HasPrev(); }
        }

        protected override DataRowItem MoveNext()
        {
            return _gridController.Next();
        }

        protected override DataRowItem MovePrev()
        {
            return _gridController.Prev();
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // New items and a null row load with Guid.Empty. For example, NewData gives Guid.Empty
            // and bl.Load creates an item, while EditDataSimple with an empty Guid returns null
            // before bl.Load is called.
            Guid idContractsGoods = editMode == EEditMode.NewData || dataRowItem == null ? Guid.Empty : dataRowItem.Guid;

            if (idContractsGoods == Guid.Empty && editMode != EEditMode.NewData)
                return null;

            // The second argument is true only in ReadOnlyData mode.
            return bl.Load(idContractsGoods, editMode == EEditMode.ReadOnlyData);
        }

        

        public bool IsMasterDeleted
        {
            get { return _isMasterDeleted; }
        }

        public Guid MasterId
        {
            get { return _masterId; }
        }

        public override void Save(IBusinessObject item)
        {
            bl.Save(item);
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override string LockResourceCode
        {
            get { return bl.Name; }
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public void Delete(DataRowItem item)
        {
            // bl.Delete runs through LockableObjectOperation, and the grid is refreshed for the
            // same item afterwards.
            LockableObjectOperation(new LockableObjectOperationDelegate(bl.Delete), item);
            RefreshGrid(item);
        }

        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(new LockableObjectOperationDelegate(bl.Restore), item);
            RefreshGrid(item);
        }
    }
}
