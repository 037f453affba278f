/*
 * Edit controller for attribute records whose behaviour follows the business-logic object it is
 * given. ATTRIBUTE_BL selects the ATTRIBUTE lock code, any other object selects ATTRIBUTE_4_ITEM,
 * and ATTRIBUTE_4_ITEM_BL switches the form to item mode. The overrides supply load, save and
 * locking settings to the base controller. Delete and Restore run a business-logic call under the
 * row lock and then refresh the grid row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Attribute.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Server.Attribute;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.Attribute
{
	class AttributeController : BaseObjectController
	{
        public const string AttributeResourceCode = "ATTRIBUTE";
        public const string Attribute4ItemResourceCode = "ATTRIBUTE_4_ITEM";

	    /// <summary>
	    /// Fixed in the constructor and returned as the lock resource code.
	    /// </summary>
	    private readonly string _resourceCode;
	    private readonly IATTRIBUTE_BL _bl;

	    public AttributeController(IGridController gridController, IATTRIBUTE_BL _bl)
            : base(gridController)
		{
            // Decided by runtime type: an ATTRIBUTE_BL gives ATTRIBUTE, and every other
            // implementation, ATTRIBUTE_4_ITEM_BL included, gives ATTRIBUTE_4_ITEM.
            _resourceCode = _bl is ATTRIBUTE_BL ? AttributeResourceCode : Attribute4ItemResourceCode;
		    this._bl = _bl;
		}

	    #region Переопределенные свойства

		public override bool CanNavigate
		{
			get { return true; }
		}

		/// <summary>
		/// Форма для редактирования записи.
		/// </summary>
		public override BaseForm EditForm
		{
			// Each read builds a new form.
			get { return new AttributeForm {IsForItems = _bl is ATTRIBUTE_4_ITEM_BL}; }
		}

		/// <summary>
		/// Класс блокируемого ресурса.
		/// </summary>
		public override string LockResourceCode
		{
            get { return _resourceCode; }
		}

		/// <summary>
		/// Блокируемый ресурс?
		/// </summary>
		public override bool Lockable
		{
			get { return true; }
		}

		#endregion
		#region Работа с объектом бизнес-логики

		/// <summary>
		/// Загрузить объект.
		/// </summary>
		private ATTRIBUTE Load(System.Guid id, bool isCopy)
		{
			return _bl.Load(id, isCopy);
		}

		#endregion
		#region Переопределенные методы

		/// <summary>
		/// Загрузить объект.
		/// </summary>
		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			// Add ignores the row and loads Guid.Empty, so a null dataRowItem is accepted, as
			// AddAction passes. Copy loads the row's Guid with isCopy true, and Edit loads it with
			// false.
			return Load(editMode == EEditMode.Add ? Guid.Empty : dataRowItem.Guid, editMode == EEditMode.Copy);
		}

        /// <summary>
        /// Сохранить объект.
        /// </summary>
        public override void Save(IBusinessObject item)
        {
            _bl.Save((ATTRIBUTE)item);
        }

		/// <summary>
		/// Доступен для редактирования?
		/// </summary>
		public override bool CanModifyObject(IBusinessObject item)
		{
			// A record whose DATE_DELETED is set to anything but MinValue is read-only.
			return ((ATTRIBUTE)item).DATE_DELETED == System.DateTime.MinValue;
		}

		/// <summary>
		/// Провести проверку перед использованием.
		/// </summary>
		public bool Validate(IBusinessObject item)
		{
			var attr = (ATTRIBUTE) item;
			var args = new ValidationArgs(attr);

			args.AddError(new InvalidNameValidationError(attr));

			args.AddError(new DuplicateNameValidationError(_bl, attr));

			args.AddError(new InvalidEnumValuesValidationError(attr));

			// All three checks are collected first, and the shared utility then decides from the
			// errors and warnings whether to proceed.
			return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args);
		}

		/// <summary>
		/// Удалить свойство (под блокировкой строки) и обновить строку грида.
		/// </summary>
		public void Delete(DataRowItem item)
		{
			// Delete is passed as a method group so the base runs it under the row lock; the row
			// is then refreshed so the DATE_DELETED-based action states update.
			LockableObjectOperation(_bl.Delete, item);
			RefreshGrid(item);
		}

		/// <summary>
		/// Восстановить удалённое свойство и обновить строку грида.
		/// </summary>
		public void Restore(DataRowItem item)
		{
			// Follows the same lock-then-refresh order as Delete.
			LockableObjectOperation(_bl.Restore, item);
			RefreshGrid(item);
		}

		#endregion
	}
}
