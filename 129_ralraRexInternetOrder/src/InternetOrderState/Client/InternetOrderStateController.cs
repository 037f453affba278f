using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.InternetOrderState.Client.Validation;
using ralraRex.InternetOrder.InternetOrderState.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.InternetOrderState.Client
{
    /// <summary>
    /// Управление данными стандартных внутренних статусов заказа
    /// </summary>
    public class InternetOrderStateController : BaseObjectController
    {
        private readonly InternetOrderStateBl _bl;

        /// <summary>
        /// Конструктор
        /// </summary>
        public InternetOrderStateController()
            : this(null)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        public InternetOrderStateController(IGridController gridController)
            : base(gridController)
        {
            // The parameterless constructor passes a null grid controller, so only code that needs
            // no grid should use it.
            _bl = new InternetOrderStateBl();
        }
        
        /// <summary>
        /// Форма редактирования
        /// </summary>
        public override BaseForm EditForm
        {
            get { return new InternetOrderStateEditForm(); }
        }

        /// <summary>
        /// Признак возможности навигации
        /// </summary>
        public override bool CanNavigate
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Процедура установки признака возможности модификации
        /// </summary>
        public override bool Lockable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Наименование ресурса для блокировки
        /// </summary>
        public override string LockResourceCode
        {
            get
            {
                // This resource code is the lock name used for edits, deletes and restores.
                return "INTERNET_ORDER_STATE";
            }
        }

        /// <summary>
        /// Функция загрузки данных
        /// </summary>
        /// <param name="dataRowItem">Идентификатор записи</param>
        /// <param name="editMode">Флаг режима состояния объекта</param>
        /// <returns></returns>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Insert always loads with an empty Guid. Other modes take the row's Guid.
            Guid idValue = dataRowItem != null && editMode != EEditMode.Insert ? dataRowItem.Guid : Guid.Empty;
            // Edit or Copy without a row id returns null rather than asking the server.
            if (idValue == Guid.Empty && editMode != EEditMode.Insert)
            {
                return null;
            }

            // Copy mode sets the copy flag. Edit and Insert send false.
            return _bl.Load(idValue, editMode == EEditMode.Copy);
        }

        /// <summary>
        /// Процедура сохранения данных
        /// </summary>
        /// <param name="item">Данные стандартных внутренних статусов заказов</param>
        public override void Save(IBusinessObject item)
        {
            _bl.Save((BusinessObjects.InternetOrderState)item);
        }

        /// <summary>
        /// Процедура определения возможности модификации
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool CanModifyObject(IBusinessObject item)
        {
            var internetOrderStateItem = (BusinessObjects.InternetOrderState)item;
            // Deleted records are read-only until they are restored.
            return internetOrderStateItem.DATE_DELETED == DateTime.MinValue;
        }

        /// <summary>
        /// Функция проверки данных перед сохранением
        /// </summary>
        /// <param name="item">Данные стандартных внутренних статусов заказов</param>
        /// <returns></returns>
        public bool Validate(IBusinessObject item)
        {
            var internetOrderStateItem = (BusinessObjects.InternetOrderState)item;

            var validationArg = new ValidationArgs(item);
            // Only the name check exists. Errors block saving and warnings let the user continue.
            validationArg.AddError(new InvalidNameValidationError(internetOrderStateItem));

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArg);
        }

        /// <summary>
        /// Процедура удаления записи
        /// </summary>
        /// <param name="dataRowItem">Идентификатор записи</param>
        public void Delete(DataRowItem dataRowItem)
        {
            // The delete runs under the record lock, then the grid row is refreshed so its
            // deletion color and actions update.
            LockableObjectOperation(_bl.Delete, dataRowItem);
            RefreshGrid(dataRowItem);
        }

        /// <summary>
        /// Процедура восстановления записи
        /// </summary>
        /// <param name="dataRowItem">Идентификатор записи</param>
        public void Restore(DataRowItem dataRowItem)
        {
            // The restore runs under the same lock, followed by a grid refresh.
            LockableObjectOperation(_bl.Restore, dataRowItem);
            RefreshGrid(dataRowItem);
        }
    }
}
