using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Client.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InterfirmMoving.Client
{
    /// <summary>
    /// Контроллер акта приёмки по перемещению между юр. лицами (AcceptanceActForm). Новый акт
    /// строится по перемещению (строка списка перемещений), существующий загружается по своему
    /// идентификатору. Проверка: склады шапки, склад целевой программы партии и КИЗ строк (при
    /// проведении ошибка, при сохранении предупреждение).
    /// </summary>
    public class AcceptanceActController : BaseObjectController
    {
        private readonly INTERFIRM_MOVING_ACCEPTANCE_ACT_BL _bl = new INTERFIRM_MOVING_ACCEPTANCE_ACT_BL();
        // Создаётся при первой проверке строки (читает системную опцию).
        private LotTaskProgramStoreCache _lotTaskProgramStoreCache;

        public AcceptanceActController(IGridController gridController)
            : base(gridController)
        {
            AddFeature(new OptimisticLockDocumentFeature());
        }

        public override BaseForm EditForm
        {
            get { return new AcceptanceActForm(); }
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override string LockResourceCode
        {
            get { return "INTERFIRM_MOVING_ACCEPTANCE_ACT"; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return ((INTERFIRM_MOVING_ACCEPTANCE_ACT)editObject).DOCUMENT_STATE == "SAVE";
        }

        /// <summary>
        /// Новый акт - по перемещению строки dataRowItem, иначе сам акт строки.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            if (dataRowItem == null || dataRowItem.Guid == Guid.Empty)
                return null;
            return editMode == EEditMode.Add
                ? _bl.Load(Guid.Empty, dataRowItem.Guid)
                : _bl.Load(dataRowItem.Guid, Guid.Empty);
        }

        public override void Save(IBusinessObject item)
        {
            _bl.Save((INTERFIRM_MOVING_ACCEPTANCE_ACT)item);
        }

        /// <summary>
        /// proc - проверка перед проведением: нарушения КИЗ строк - ошибки; иначе - предупреждения.
        /// false при любой ошибке (предупреждения решает пользователь).
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject, bool proc)
        {
            var act = (INTERFIRM_MOVING_ACCEPTANCE_ACT)editObject;
            act.ValidateItem = delegate(object sender, ValidationArgs args)
            {
                if (args.Level != ValidationLevel.Row)
                    return;
                var item = (INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM)args.Item;
                if (_lotTaskProgramStoreCache == null)
                    _lotTaskProgramStoreCache = new LotTaskProgramStoreCache(null);
                args.AddError(new InvalidLotTaskProgramStoreValidationError(_lotTaskProgramStoreCache, act, item));
                if (proc)
                    args.AddError(new InvalidInterfirmMovingAcceptanceActItemKizValidationError(act, item));
                else
                    args.AddError(new InvalidInterfirmMovingAcceptanceActItemKizValidationWarning(act, item));
            };

            var validationArgs = new ValidationArgs(act);
            validationArgs.AddError(new AcceptanceActEmptyStoreValidationError(act));

            var itemsValidationArgs = new ValidationArgs(act);
            ValidationUtils.GetValidationItemSummaryWarnings(itemsValidationArgs, act.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs, itemsValidationArgs);
        }
    }
}
