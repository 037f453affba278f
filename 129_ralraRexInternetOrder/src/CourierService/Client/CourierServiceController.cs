// Written for the build: the controller was missing from the first commit (its select control and
// edit form name it); it follows the controllers of the other internet-order dictionaries.
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.CourierService.BusinessObjects;
using ralraRex.InternetOrder.CourierService.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.CourierService.Client
{
    public class CourierServiceController : BaseObjectController
    {
        #region Fields

        private readonly CourierServiceBl _bl;

        #endregion

        #region Constructors

        public CourierServiceController() : this(null)
        { }

        public CourierServiceController(IGridController gridController) : base(gridController)
        {
            _bl = new CourierServiceBl();
        }

        #endregion

        #region Overridable Methods

        public override BaseForm EditForm
        {
            get
            {
                return new CourierServiceEditForm();
            }
        }


        public override bool CanNavigate
        {
            get
            {
                return true;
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
            get { return "COURIER_SERVICE"; }
        }


        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // In Add mode, or with no row, Guid.Empty is sent so the procedure returns a blank
            // object.
            Guid id = dataRowItem == null || editMode == EEditMode.Add ? Guid.Empty : dataRowItem.Guid;
            // A row with an empty Guid outside Add mode yields null instead of calling the
            // database.
            if (id == Guid.Empty && editMode != EEditMode.Add)
                return null;
            // Copy loads the source row's Guid with the copy flag set, so the procedure decides
            // how the copy differs from the original.
            return _bl.Load(id, editMode == EEditMode.Copy);
        }


        public override void Save(IBusinessObject item)
        {
            _bl.Save((CourierService.BusinessObjects.CourierService)item);
        }


        /// <summary>
        /// Определяет, можно ли удалять или восстанавливать заданный объект 
        /// </summary>

        public override bool CanModifyObject(IBusinessObject item)
        {
            CourierService.BusinessObjects.CourierService currentItem = (CourierService.BusinessObjects.CourierService)item; //Текущий объект
            // Only records with no deletion date may be modified; a record that is already deleted
            // cannot be deleted again.
            return currentItem.DATE_DELETED == DateTime.MinValue; // Нельзя удалять объект, если он удален
        }

        /// <summary>
        /// Проверка заполнения обязательных полей объекта
        /// перед сохранением в базу данных
        /// </summary>
        public bool Validate(IBusinessObject item)
        {
            CourierService.BusinessObjects.CourierService currentItem = (CourierService.BusinessObjects.CourierService)item; //Текущий объект
            ValidationArgs valArgs = new ValidationArgs(item); //Объект для валидации
            // The name error is always added to the list; it counts only if
            // InvalidNameValidationError set a message, which it does when NAME is empty.
            valArgs.AddError(
                new Client.Validation.InvalidNameValidationError(currentItem)
                );
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new [] { valArgs });
        }


        #endregion

        #region Public Methods

        public void Delete(DataRowItem dataRowItem)
        {
            // The delete runs inside the lock for the COURIER_SERVICE resource, so a
            // record being edited elsewhere is handled by LockableObjectOperation. The grid is
            // refreshed only after that call returns.
            LockableObjectOperation(_bl.Delete, dataRowItem);
            RefreshGrid(dataRowItem);
        }


        public void Restore(DataRowItem dataRowItem)
        {
            LockableObjectOperation(_bl.Restore, dataRowItem);
            RefreshGrid(dataRowItem);
        }

        #endregion
    }
}
