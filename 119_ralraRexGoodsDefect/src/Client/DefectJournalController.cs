using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.GoodsDefect.BusinessObjects;
using ralraRex.GoodsDefect.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.GoodsDefect.Client
{
    // Контроллер объекта учет товара для проверки на брак
    internal class DefectJournalController : BaseObjectController
    {
        DEFECT_JOURNAL_BL bl = new DEFECT_JOURNAL_BL();


        public DefectJournalController(IGridController controller)
            : base(controller)
        {
        }

        // форма проверки на брак
        public override BaseForm EditForm
        {
            get { return new DefectJournalForm(); }
        }

        // объект проверки на брак всегда доступен для изменения
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            // The cast throws for anything other than DEFECT_JOURNAL; the result is always true.
            DEFECT_JOURNAL defectJournal = (DEFECT_JOURNAL) editObject;
            return true;
        }

        // позиция из бизнес-логики или новая позиция(режим- вставка)
        public override IBusinessObject Load(MetaData.Client.DataRowItem dataRowItem, EEditMode editMode)
        {
            // Insert loads with ID 0. The second argument is true only in Copy mode, so the source
            // record is loaded as a copy.
            DEFECT_JOURNAL item = bl.Load((editMode != EEditMode.Insert) ? dataRowItem.Id : 0, editMode == EEditMode.Copy);

            // Insert and Copy fill in the current user when the loaded record has none; Edit keeps
            // the stored user even when it is empty.
            if (string.IsNullOrEmpty(item.ID_USER) && editMode != EEditMode.Edit)
            {
                item.ID_USER = SecurityContextEx.Context.User.Id_user;
                item.USER_NAME = SecurityContextEx.Context.User.Name;
            }

            return item;
        }

        // сохранение товаров проверки на брак
        public override void Save(IBusinessObject item)
        {
            item = bl.Save((DEFECT_JOURNAL) item);
        }

        // блокировка записи для редактирования
        public override bool Lockable
        {
            get
            {
                return true;
            }
        }
        // ресурс для блокировки
        public override string LockResourceCode
        {
            get
            {
                // Resource locked while a journal document is edited, since Lockable is true.
                return "DEFECT_JOURNAL";
            }
        }
        // навигация между записями разрешена
        public override bool CanNavigate
        {
            get
            {
                return true;
            }
        }

        public string GenerateNumber()
        {
            // Always returns an empty string.
            return "";
        }
    }
}
