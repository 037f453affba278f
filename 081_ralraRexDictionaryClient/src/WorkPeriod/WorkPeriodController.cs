/*
 * Edits the work period list and decides whether the current period may be closed. The constructor
 * asks the business layer once for three flags, and CanModifyObject combines them with the loaded
 * list. Load returns the whole list from the business layer, whatever row is given. Save either
 * creates a response list for the closing date or closes the period directly.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Client.WorkPeriod.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.WorkPeriod {
    public class WorkPeriodController : BaseObjectController {
        WorkPeriod_BL bl = null;

        /// <summary>
        /// These flags are read once in the constructor and never refreshed, so they reflect the
        /// state when the controller was built.
        /// </summary>
        private readonly bool _selfIsCenter = false;
        private readonly bool _responceListExists = false;
        private readonly bool _replicationIsActive = false;

        public WorkPeriodController() : base((IGridController)null) {
            bl = new WorkPeriod_BL();
            _selfIsCenter = bl.SelfIsCenter();
            _responceListExists = bl.ResponceListExists();
            _replicationIsActive = bl.ReplicationIsActive();
        }

        public bool SelfIsCenter {
            get { return _selfIsCenter; }
        }
        /// <summary>
        /// When replication is off, closing is always allowed. Otherwise this site must be the
        /// center, no response list may exist, the current period must be open, and a current
        /// period, if set, must have DATE_FROM earlier than NEXT.
        /// </summary>
        private bool CanClosePeriod(IBusinessObject editObject) {
            var obj = (WorkPeriodList)editObject;
            WorkPeriod currentPeriod = obj.CurrentOpenPeriod;
            if (_replicationIsActive == false)
                return true;
            return (_selfIsCenter && (_responceListExists == false) && obj.IsCurrentPeriodOpen && (currentPeriod == null || currentPeriod.DATE_FROM < obj.NEXT));
        }
        public override bool CanModifyObject(IBusinessObject editObject) {
            return CanClosePeriod(editObject);
        }
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode) {
            return bl.List();
        }
        public override void Save(IBusinessObject item) {
            var list = (WorkPeriodList)item;
            if (bl.ReplicationIsActive())
                bl.ResponceCreateList(list.DateClose);
            else
                bl.CloseWorkPeriod();
        }

        public override BaseForm EditForm { get { return new WorkPeriodForm(); } }
        public override bool CanNavigate { get { return false; } }

        public override bool Lockable { get { return true; } }
        public override string LockResourceCode { get { return "WORK_PERIOD"; } }
    }
}
