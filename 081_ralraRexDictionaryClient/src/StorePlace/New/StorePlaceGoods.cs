/*
 * Holds one goods row tied to a store place, either read with an existing store place or fetched
 * for adding. A per-item ItemValidator answers IDataErrorInfo queries by column name, and the
 * Deleted flag travels with the row.
 */
using System;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
    internal class StorePlaceGoods : IValidatableItem
        , IDataErrorInfo, ITableEditorItem
    {
        [XmlPropertyAttribute("ID_GOODS")]
        [DataProperty("id_goods")]
        public long IdGoods { get; set; }

        [DataProperty("name")]
        public string Name { get; set; }

        [DataProperty("producer")]
        public string Producer { get; set; }

        [DataProperty("id_store_place")]
        public Guid IdStorePlace { get; set; }

        [DataProperty("store_place")]
        public string StorePlace { get; set; }

        [XmlPropertyAttribute("DELETED")]
        public bool Deleted { get; set; }
        /// <summary>
        /// True only for goods read through StorePlaceBl.Load's nested loader; goods returned by
        /// LoadGoods keep false.
        /// </summary>
        public bool Original { get; set; }

        public StorePlaceGoods()
        {
            // The validator is bound to this instance here and is never reassigned in this class.
            Validator = new ItemValidator(this);
        }

        #region IValidatableItem Members

        public ValidationHandler ValidationHandler { get; set; }

        /// <summary>
        /// Текстовое представление объекта. Может не отражать все свойства объекта
        /// </summary>
        public string ItemText { get { return Name; } }

        public ItemValidator Validator { get; private set; }

        #endregion

        #region IDataErrorInfo Members

        public string this[string columnName] { get { return Validator[columnName]; } }
        public string Error { get { return Validator.Error; } }

        #endregion
    }
}
