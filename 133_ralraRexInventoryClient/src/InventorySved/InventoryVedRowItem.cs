using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySved
{
    /// <summary>
    /// Lightweight reference to one inventory sheet inside a consolidated document, carrying its
    /// identity, text, code and store.
    /// </summary>
    public class InventoryVedRowItem : DataRowItem, IValidatableItem
    {
        #region Поля

        private long idStore;

        private ValidationHandler _validationHandler;

        /// <summary>
        /// Инструменты валидации записи
        /// </summary>
        private readonly ItemValidator _validator;

        #endregion

        #region Конструкторы

        public InventoryVedRowItem()
        {
            _validator = new ItemValidator(this);
        }

        /// <summary>
        /// Copies only identity, text, code and the store read from the source row; other columns
        /// of the row are not kept.
        /// </summary>
        public InventoryVedRowItem(DataRowItem item) : this()
        {
            Id = item.Id;
            Guid = item.Guid;
            Text = item.Text;
            Code = item.Code;
            ID_STORE = Utils.GetLong(item.Row, "ID_STORE");
        }

        #endregion



        public long ID_STORE
        {
            get { return idStore; }
            set { idStore = value; }
        }

        public ValidationHandler ValidationHandler
        {
            get { return _validationHandler; }
            set { _validationHandler = value; }
        }

        /// <summary>
        /// Краткое описание элемента, предназначено для вывода в список ошибок или предупреждений
        /// </summary>
        public string ItemText { get { return Text; } }

        /// <summary>
        /// "Специализированная" структура с функциями проверки и генерации ошибок и предупреждений
        /// </summary>
        public ItemValidator Validator { get { return _validator; } }
    }
}
