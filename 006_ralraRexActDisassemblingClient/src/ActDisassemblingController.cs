/*
 * Drives the edit form for one disassembling act. An action calls Edit, which records the grid,
 * row and mode, hands a DataRowItem to the base controller, and initialises the lazily created
 * FrmDisassemblingNew. Load reads the act through ACT_DISASSEMBLING_BL2 and attaches a validation
 * delegate only when the act is in state SAVE. When the user closes the form, OnFormClosed reads
 * the recorded fields to release the document lock and refresh the grid. Each controller owns at
 * most one form.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.ActDisassembling.BusinessObjects;
    using ralraRex.ActDisassembling.Server;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Contracts.Client.GosContract.BusinessObject;
    using ralraRex.Contracts.Client.GosContract.Client;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Data;
    using System.Windows.Forms;

    public class ActDisassemblingController : BaseObjectController
    {
        private readonly ACT_DISASSEMBLING_BL2 _bl = new ACT_DISASSEMBLING_BL2();
        private FrmDisassemblingNew _editForm;
        private EEditMode _editMode;
        private IGridController _gridController;
        private DataRow _row;

        public ActDisassemblingController(IGridController gridController) : base(gridController)
        {
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            ACT_DISASSEMBLING actDisassembling = (ACT_DISASSEMBLING)editObject;
            return (actDisassembling.DOCUMENT_STATE == "SAVE");
        }

        public void Edit(IGridController gridController, DataRow row, EEditMode editMode)
        {
            // These fields are set first because OnFormClosed reads them later to choose between a
            // full grid reload and a single-row refresh.
            this._row = row;
            this._editMode = editMode;
            this._gridController = gridController;
            // Insert passes a null row, so no DataRowItem is built; Load treats a null item like
            // Insert and uses id 0.
            base.Edit((row == null) ? null : new DataRowItem(gridController, row), editMode);
            FrmDisassemblingNew editForm = (FrmDisassemblingNew)this.EditForm;
            editForm.InitForm((GridController)gridController, 0L, editMode);
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            FrmDisassemblingNew frmDisassemblingNew = (FrmDisassemblingNew)sender;
            // The lock is released by the global document ID of the item the form held, whether or
            // not the act was saved.
            frmDisassemblingNew.Unlock(frmDisassemblingNew.EditItem.ID_ACT_DISASSEMBLING_GLOBAL);
            // Nothing is refreshed when the grid controller is null or its plugin form is already
            // disposed.
            if (!ralraRex.MetaData.Client.GridController.IsNullOrPluginFormDisposed(_gridController))
            {
                // Only Edit mode has an existing grid row to refresh in place. Insert has a null
                // _row and a copy is a new document, so both reload the whole grid.
                if (_editMode != EEditMode.Edit)
                {
                    _gridController.RefreshData();
                }
                else
                {
                    _gridController.RefreshRow(_gridController.RowId(_row));
                }
            }
        }

        public override IBusinessObject Load(DataRowItem item, EEditMode editMode)
        {
            // Example: Insert gives id 0 and loads id 0. Copy of a row with id 42 loads 42 with
            // the copy flag true. Edit with a null item yields id 0 and returns null.
            long id = (item == null) || (editMode == EEditMode.Insert) ? 0L : item.Id;
            if ((id == 0L) && (editMode != EEditMode.Insert))
            {
                return null;
            }
            ACT_DISASSEMBLING actDisassembling = _bl.Load(id, editMode == EEditMode.Copy);
            // Acts not in state SAVE get no ValidateItem delegate. For the others, the contract
            // and validator are created once and captured, so every later item check reuses them
            // and the same scaling-ratio cache.
            if (CanModifyObject(actDisassembling))
            {
                GOS_CONTRACT gosContract = new GosContractController().Load(actDisassembling.ID_GOS_CONTRACT);
                GosContractDocValidator gosContractDocValidator = new GosContractDocValidator();
                ActDisassemblingValidator validator = new ActDisassemblingValidator(true);
                actDisassembling.ValidateItem = delegate(object sender, ValidationArgs e)
                {
                    validator.ValidateItem(actDisassembling, gosContract, gosContractDocValidator, e);
                };
            }
            return actDisassembling;
        }

        public override void Save(IBusinessObject item)
        {
            // Delegates to the form built by EditForm; _editForm stays null until EditForm has
            // been read.
            _editForm.Save();
        }

        public override BaseForm EditForm
        {
            get
            {
                // Built once per controller, so the FormClosed handler is attached only once.
                if (_editForm == null)
                {
                    _editForm = new FrmDisassemblingNew();
                    _editForm.FormClosed += OnFormClosed;
                }
                return _editForm;
            }
        }

        public override bool Lockable
        {
            get
            {
                return true;
            }
        }

        public override string LockResourceCode
        {
            get
            {
                return "ACT_DISASSEMBLING";
            }
        }

        public override bool CanNavigate
        {
            get
            {
                return true;
            }
        }
    }
}
