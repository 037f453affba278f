/*
 * Edits which roles hold the work period permission. Load fetches the whole role permission list
 * from the business layer, ignoring the row and edit mode, and Save passes the edited list back as
 * a WorkPeriodRolePermissionList.
 */
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.WorkPeriod.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.WorkPeriod {
    public class WorkPeriodSecurityController : BaseObjectController {
        readonly WorkPeriodSecurity_BL _bl;

        public WorkPeriodSecurityController() : base((IGridController)null) {
            _bl = new WorkPeriodSecurity_BL();
        }

        public override BaseForm EditForm { get { return new WorkPeriodSecurityForm(); } }
        public override bool CanNavigate { get { return false; } }

        public override bool Lockable { get { return true; } }
        public override string LockResourceCode { get { return "WORK_PERIOD_SECURITY"; } }
        /// <summary>
        /// Any object may be modified; no state is checked, unlike the period controller.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject) {
            return true;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode) {
            return _bl.LoadRolesPermissions();
        }

        public override void Save(IBusinessObject item) {
            _bl.SaveRolePermissions((WorkPeriodRolePermissionList)item);
        }

        /// <summary>
        /// Adds a WorkPeriodValidationError for the given object every time it is called, without
        /// inspecting it, so calling it always reports a failure.
        /// </summary>
        public static void Validate(IWorkPeriodValidatable validatable, ValidationArgs e) {
            e.AddError(new WorkPeriodValidationError(validatable));
        }
    }
}
