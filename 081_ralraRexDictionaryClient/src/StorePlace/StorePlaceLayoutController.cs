using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.StorePlace.Validation;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Контроллер схем вариантов разметки ячейки
    /// </summary>
    internal class StorePlaceLayoutController : BaseObjectController
    {
        private readonly StorePlaceLayoutBl _bl;

        private readonly IGridController _gridController;

        /// <summary>
        /// One controller is created per grid action and reads the filter panel of that grid's
        /// form.
        /// </summary>
        public StorePlaceLayoutController(IGridController gridController)
            : base(gridController)
        {
            _gridController = gridController;

            _bl = new StorePlaceLayoutBl();
        }

        /// <summary>
        /// Реализует интерфейс для отображения формы редактора объекта
        /// </summary>
        public override BaseForm EditForm
        {
            get { return new StorePlaceLayoutForm(); }
        }

        /// <summary>
        /// Индиктор того, можно ли делать навигацию по объектам (переход вперед, назад)
        /// </summary>
        public override bool CanNavigate
        {
            get { return true; }
        }

        /// <summary>
        /// Блокируемый объект?
        /// </summary>
        public override bool Lockable
        {
            get { return true; }
        }

        /// <summary>
        /// Идентификатор блокируемого ресурса
        /// </summary>
        public override string LockResourceCode
        {
            // Lock key shared by every layout record, used while editing, deleting and restoring.
            get { return "STORE_PLACE_LAYOUT"; }
        }

        /// <summary>
        /// Индикатор того, можно ли редактировать объект
        /// </summary>
        /// <param name="editObject">Объект для проверки</param>
        /// <returns></returns>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            // Records with a deletion date are read-only until restored.
            var schema = (StorePlaceLayout)editObject;

            // Запрет на изменение удаленного объекта
            return schema.DateDeleted == System.DateTime.MinValue;
        }

        /// <summary>
        /// Загрузка объекта коллекции по строке грида
        /// </summary>
        /// <param name="dataRowItem">Строка грида</param>
        /// <param name="editMode">Режим редактирования</param>
        /// <returns></returns>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Add always loads identifier 0; edit and copy take it from the grid row.
            long id = dataRowItem != null && editMode != EEditMode.Add ? dataRowItem.Id : 0;

            // Edit or copy without a usable row returns null instead of silently creating a blank
            // object.
            if (id == 0 && editMode != EEditMode.Add)
                return null;

            var schema = _bl.Load(id, editMode == EEditMode.Copy);
            string name;
            // A non-empty name typed in the filter panel prefills the name of a new record.
            if (editMode == EEditMode.Add && TryGetFilterValue(out name))
            {
                schema.Name = name;
            }
            
            return schema;
        }

        private bool TryGetFilterValue(out string value)
        {
            value = null;
            // The form may already be closed when the dialog runs; then no filter is applied.
            if (ralraRex.MetaData.Client.GridController.IsNullOrPluginFormDisposed(_gridController))
                return false;

            var c = (StorePlaceLayoutFilterComponent)((PluginFormView)_gridController.PluginForm).FindControl(typeof(StorePlaceLayoutFilterComponent));
            if (c == null)
                return false;

            value = c.StorePlaceLayoutName;
            // An empty filter value counts as absent, so the loaded name is kept.
            return !string.IsNullOrEmpty(value);
        }


        public override void Save(IBusinessObject item)
        {
            _bl.Save((StorePlaceLayout)item);
        }

        /// <summary>
        /// Errors stop saving while warnings let the user continue.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            StorePlaceLayout storePlaceLayout = (StorePlaceLayout)editObject;

            var errors = new ValidationArgs(storePlaceLayout);
            
            errors.AddError(
                       new InvalidStorePlaceLayoutNameValidationError(storePlaceLayout));
            

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(errors);
        }

        /// <summary>
        /// Пометка объекта на удаление
        /// </summary>
        /// <param name="dataRowItem"></param>
        public void Delete(DataRowItem dataRowItem)
        {
            // Runs under the record lock so nobody can delete an entry that is open for editing.
            LockableObjectOperation(_bl.Delete, dataRowItem);
            RefreshGrid(dataRowItem);
        }

        public void Restore(DataRowItem dataRowItem)
        {
            LockableObjectOperation(_bl.Restore, dataRowItem);
            // The grid is refreshed so the row's colour and enabled actions follow the new state.
            RefreshGrid(dataRowItem);
        }
    }

}
