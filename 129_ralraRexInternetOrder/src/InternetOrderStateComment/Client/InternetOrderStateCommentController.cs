using System;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.InternetOrder.InternetOrderStateComment.BusinessObjects;
using ralraRex.InternetOrder.InternetOrderStateComment.Client.Validation;
using ralraRex.InternetOrder.InternetOrderStateComment.Server;
namespace ralraRex.InternetOrder.InternetOrderStateComment.Client
{
	/// <summary>
	/// Контроллер для формы просмотра списка комментариев к состояниям заказа.
	/// </summary>
	public class InternetOrderStateCommentController : BaseObjectController
	{
		private readonly InternetOrderStateCommentBl _bl;
		public InternetOrderStateCommentController()
			: this(null)
		{
		}
		public InternetOrderStateCommentController(IGridController gridController)
			: base(gridController)
		{
			_bl = new InternetOrderStateCommentBl();
		}
		/// <summary>
		/// Форма редактирования объекта
		/// </summary>
		public override BaseForm EditForm
		{
			get
			{
				return new InternetOrderStateCommentEditForm();
			}
		}
		/// <summary>
		/// Возможность операции "Перейти"
		/// </summary>
		public override bool CanNavigate
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Блокируем объект на время редактирования.
		/// </summary>
		public override bool Lockable
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Код ресурса, по которому блокируем объект на время редактирования.
		/// </summary>
		public override string LockResourceCode
		{
			get
			{
				return "INTERNET_ORDER_STATE_COMMENT"; 
			}
		}
		/// <summary>
		/// Загружает по Guid объект.
		/// </summary>
		/// <param name="dataRowItem">Объект.</param>
		/// <param name="editMode">Способ отображения объекта.</param>
		/// <returns>Объект.</returns>
		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			// получаем guid из динамической строки dataRowItem
			Guid objectId = (dataRowItem == null || editMode == EEditMode.Insert) ? Guid.Empty : dataRowItem.Guid;
			if (objectId == Guid.Empty && editMode != EEditMode.Insert)
			{
				return null;
			}
			// The copy flag is true only in Copy mode.
			return _bl.Load(objectId, editMode == EEditMode.Copy);
		}
		/// <summary>
		/// Сохранение объекта комментария.
		/// </summary>
		/// <param name="item">Объект комментария.</param>
		public override void Save(IBusinessObject item)
		{
			_bl.Save((BusinessObjects.InternetOrderStateComment)item);
		}
		/// <summary>
		/// Разрешено изменять объект?
		/// </summary>
		/// <param name="item">Комментарий.</param>
		/// <returns>да - нет.</returns>
		public override bool CanModifyObject(IBusinessObject item)
		{
			BusinessObjects.InternetOrderStateComment diagnosis = (BusinessObjects.InternetOrderStateComment)item;
			// Нельзя редактировать удаленный комментарий
			return diagnosis.DATE_DELETED == DateTime.MinValue;
		}
		/// <summary>
		/// Проверка комментария.
		/// </summary>
		/// <param name="item">Комментарий.</param>
		/// <returns>false - Не прошел проверку, true - Прошел.</returns>
		public bool Validate(IBusinessObject item)
		{
			BusinessObjects.InternetOrderStateComment diagnosis = (BusinessObjects.InternetOrderStateComment)item;
			ValidationArgs validationArgs = new ValidationArgs(item);
			// The name check is always added; whether an error object with no message stops the
			// save is decided by ValidationUtils.
			validationArgs.AddError(new InvalidNameValidationError(diagnosis));
			return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs);
		}
		/// <summary>
		/// Удаление комментария из списка комментариев.
		/// </summary>
		/// <param name="dataRowItem">Комментарий.</param>
		public void Delete(DataRowItem dataRowItem)
		{
			// The operation runs under the record lock named by LockResourceCode, so another
			// editor holding the lock stops the delete.
			LockableObjectOperation(_bl.Delete, dataRowItem);
			// The grid is refreshed so the row shows its new deleted state and colour.
			RefreshGrid(dataRowItem);
		}
		/// <summary>
		/// Восстановление комментария, помеченного к удалению из списка комментариев.
		/// </summary>
		/// <param name="dataRowItem">Комментарий.</param>
		public void Restore(DataRowItem dataRowItem)
		{
			LockableObjectOperation(_bl.Restore, dataRowItem);
			RefreshGrid(dataRowItem);
		}
	}
}
