/*
 * Represents a lot tied to a store place together with its marking items, and exposes the same
 * data under the property names of IKizEntity and ISimpleKizEntity. Several interface properties
 * alias ordinary ones: ID_LOT_GLOBAL reads and writes IdLotGlobal, the explicit ID_DOCUMENT_ITEM
 * maps to IdStorePlace, and QUANTITY maps to QuantityRem. Cloning gives the copy its own validator
 * and its own Kiz list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
    internal class StorePlaceLot : IValidatableItem, IDataErrorInfo, ITableEditorItem, ICloneable<StorePlaceLot>
        , IKizEntity, ISimpleKizEntity
    {
        /// <summary>
        /// Filled by StorePlaceBl.Load with the KizItem rows that match this lot; Kiz returns this
        /// same list, not a copy.
        /// </summary>
        private List<KizItem> _kiz;

        public StorePlaceLot()
        {
            Validator = new ItemValidator(this);
            _kiz = new List<KizItem>();
        }
        
        [XmlPropertyAttribute("ID_LOT_GLOBAL")]
        [DataProperty("id_lot_global")]
        public Guid IdLotGlobal { get; set; }

        [DataProperty("internal_barcode")]
        public string InternalBarcode { get; set; }

        [DataProperty("goods")]
        public string Goods { get; set; }

        [DataProperty("producer")]
        public string Producer { get; set; }

        [DataProperty("store")]
        public string Store { get; set; }

        [DataProperty("id_store_place")]
        public Guid IdStorePlace { get; set; }

        [DataProperty("store_place")]
        public string StorePlace { get; set; }

        [DataProperty("quantity_rem")]
        public Decimal QuantityRem { get; set; }
        
        [DataProperty("is_kiz")]
        public Boolean IS_KIZ { get; set; }

        [XmlPropertyAttribute("DELETED")]
        public bool Deleted { get; set; }

        /// <summary>
        /// Set true by the loader for lots read with an existing store place; lots from LoadLots
        /// keep false.
        /// </summary>
        public bool Original { get; set; }


        #region IValidatableItem Members

        public ValidationHandler ValidationHandler { get; set; }

        /// <summary>
        /// Текстовое представление объекта. Может не отражать все свойства объекта
        /// </summary>
        public string ItemText { get { return Goods; } }

        public ItemValidator Validator { get; private set; }

        #endregion

        #region IDataErrorInfo Members

        public string this[string columnName] { get { return Validator[columnName]; } }
        public string Error { get { return Validator.Error; } }

        #endregion

        #region KIZ

        public Boolean IS_KIZ_READY { get; set; }
        public Boolean IS_KIZ_SSCC { get; set; }
        public Int32 KIZ_NUMERATOR { get; set; }
        public Int32 KIZ_DENOMINATOR { get; set; }
        public string KIZ { get; set; }
        public string KIZ_SGTIN { get; set; }
        public Decimal KIZ_REMAIN { get; set; }

        public Guid ID_KIZ_GLOBAL { get; set; }
        public Guid ID_LOT_GLOBAL { get { return IdLotGlobal; } set { IdLotGlobal = value; } }

        #region из ISimpleKizEntity

        public Guid ID_KIZ_LOT_INPUT { get; set; }
        /// <summary>
        /// Implemented explicitly, so ID_DOCUMENT_ITEM is reachable only through ISimpleKizEntity,
        /// and writes to it go straight into IdStorePlace.
        /// </summary>
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM { get { return IdStorePlace; } set { IdStorePlace = value; } }

        public decimal QUANTITY { get { return QuantityRem; } set { QuantityRem = value; } }

        #endregion

        #endregion

        /// <summary>
        /// List of kiz
        /// </summary>
        [XmlPropertyAttribute("KIZ_ITEMS")]
        public IList<KizItem> Kiz
        {
            get
            {
                return _kiz;
            }
        }

        #region Copy

        StorePlaceLot ICloneable<StorePlaceLot>.Clone()
        {
            var result = Kz.Ext.MemberwiseCopy(this);
            // The clone gets a validator bound to itself rather than one tied to this lot.
            result.Validator = new ItemValidator(result);
            // A new list holding the same KizItem references: adding or removing items on the
            // clone leaves this lot's list unchanged, but the items themselves are shared.
            result._kiz = new List<KizItem>(_kiz);

            return result;
        }

        #endregion
    }
}
