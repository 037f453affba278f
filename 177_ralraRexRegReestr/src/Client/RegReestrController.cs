/*
 * Connects the REG_REESTR business layer to the shared object-controller framework. One
 * REG_REESTR_BL instance handles loading, saving and deleting entries. The controller also
 * supplies the edit form and lock resource code, and asks the optional list controller to refresh
 * a row after changes.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.RegReestr.BusinessObjects;
using ralraRex.RegReestr.Server;

namespace ralraRex.RegReestr.Client
{
    public class RegReestrController : BaseObjectController
    {
        private readonly REG_REESTR_BL bl;
        private readonly IListController listController;

        public RegReestrController(IListController listController)
            : base(null)
        {
            this.listController = listController;
            bl = new REG_REESTR_BL();
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // A new entry is loaded with an empty Guid so the business layer creates it; Copy
            // is passed on as the copy flag.
            return bl.Load(editMode == EEditMode.New ? System.Guid.Empty : dataRowItem.Guid, editMode == EEditMode.Copy);
        }

        /// <summary>
        /// The item must be a REG_REESTR; any other IBusinessObject makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override void Save(IBusinessObject item)
        {
            bl.Save((REG_REESTR)item);
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        /// <summary>
        /// Grid refresh is routed through RefreshItem, so it goes to the list controller passed in
        /// the constructor.
        /// </summary>
        protected override void RefreshGrid(DataRowItem item)
        {
            RefreshItem(item);
        }

        /// <summary>
        /// Each access builds a new form instance rather than reusing one.
        /// </summary>
        public override BaseForm EditForm
        {
            get
            {
                return new RegReestrEditForm();
            }
        }

        public override bool CanNavigate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Lockable together with LockResourceCode declares that entries take part in locking under
        /// the code REG_REESTR.
        /// </summary>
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
                return "REG_REESTR";
            }
        }

        /// <summary>
        /// The business-layer delete for the row's Guid runs inside the base controller's
        /// LockableObjectOperation instead of calling bl.Delete directly.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            LockableObjectOperation(delegate(DataRowItem r) { bl.Delete(r.Guid); }, item);
        }

        /// <summary>
        /// When the constructor received a null list controller, refreshing does nothing.
        /// </summary>
        public void RefreshItem(DataRowItem item)
        {
            if (listController != null)
                listController.Refresh(this, new DataRowItemEventArgs(item));
        }
    }
}
