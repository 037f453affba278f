using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.GoodsDefect.BusinessObjects;
using ralraRex.GoodsDefect.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.GoodsDefect.Client
{
    /// <summary>
    /// Контроллер для заполнения шаблона для проверки на брак
    /// </summary>
    public class DefectJournalTemplateController : BaseObjectController
    {
        #region Fields

        private DEFECT_JOURNAL_TEMPLATE_BL bl = new DEFECT_JOURNAL_TEMPLATE_BL();

        #endregion

        #region Ctor

        public DefectJournalTemplateController(IGridController gridController)
            : base(gridController)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Возможна ли навигация между записями.
        /// </summary>
        public override bool CanNavigate
        {
            get
            {
                // Template editing opens a single record; moving to other rows is turned off.
                return false;
            }
        }

        /// <summary>
        /// Экземпляр формы для редактирования.
        /// </summary>
        public override BaseForm EditForm
        {
            get { return new DefectJournalFormTemplate(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Можно ли изменить объект.
        /// </summary>
        /// <param name="editObject"></param>
        /// <returns></returns>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;

        }

        /// <summary>
        /// Загрузка объекта.
        /// </summary>
        /// <param name="dataRowItem"></param>
        /// <param name="editMode"></param>
        /// <returns></returns>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Every load returns a fresh template for the current user, dated now. The row and
            // edit mode are ignored and nothing is read from storage.
            return new DEFECT_JOURNAL_TEMPLATE
            {
                Id_user = SecurityContextEx.Context.User.Id_user,
                Name_user = SecurityContextEx.Context.User.Name,
                Doc_date = DateTime.Now
            };
        }

        /// <summary>
        /// Код resource'а для блокировки.
        /// </summary>
        public override string LockResourceCode
        {
            // No lock resource is needed because Lockable is false.
            get { return ""; }
        }

        /// <summary>
        /// Нужно ли блокировать объект при редактировании или нет.
        /// </summary>
        public override bool Lockable
        {
            get { return false; }
        }

        /// <summary>
        /// Сохранение изменений.
        /// </summary>
        /// <param name="item"></param>
        public override void Save(IBusinessObject item)
        {
            // The cast throws for anything other than DEFECT_JOURNAL_TEMPLATE.
            DEFECT_JOURNAL_TEMPLATE defectJournalTempl = (DEFECT_JOURNAL_TEMPLATE)item;
            bl.Save(defectJournalTempl);
        }
        #endregion

    }
}
