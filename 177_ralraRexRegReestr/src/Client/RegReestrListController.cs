using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.RegReestr.BusinessObjects;
using ralraRex.RegReestr.Server;

namespace ralraRex.RegReestr.Client
{
    /// <summary>
    /// The register's list window: loads every entry; the entries are opened, added and deleted
    /// through RegReestrController, which asks this list to refresh after a change.
    /// </summary>
    public class RegReestrListController : BaseObjectController, IListController
    {
        private readonly REG_REESTR_BL bl = new REG_REESTR_BL();
        private RegReestrListForm form;

        public RegReestrListController()
            : base(null)
        {
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            RegReestrList list = new RegReestrList();
            list.Items.AddRange(bl.List());
            return list;
        }

        public override void Save(IBusinessObject item)
        {
            // Every entry is saved by its own window; the list holds nothing to save.
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        public override BaseForm EditForm
        {
            get
            {
                form = new RegReestrListForm(this);
                return form;
            }
        }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        public override string LockResourceCode
        {
            get { return "REG_REESTR"; }
        }

        /// <summary>
        /// An entry was saved or deleted: the list is read again.
        /// </summary>
        public void Refresh(BaseObjectController controller, DataRowItemEventArgs e)
        {
            if (form == null || form.IsDisposed)
                return;
            form.Reload(bl.List());
        }
    }
}
