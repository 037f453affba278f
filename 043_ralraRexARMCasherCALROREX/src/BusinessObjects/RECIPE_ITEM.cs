/*
 * One line of a recipe: a goods entry with quantity, price, discounted price, store and unload
 * state. Its ToXml fills a DOC_ITEM node that RECIPE.ToXml creates. RECIPE reads QUANTITY, PRICE,
 * PRICE_WITH_DISCOUNT_APT and SUM_ALL to build its totals. Most properties carry the TableField
 * attribute for table editing. SUM_ALL and SUM are computed and have no setter, and the unload
 * state is held as an enum but shown to the table as description text.
 */
using System;

using System.Xml;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.ARMCasher_CALROREX.BusinessObjects
{
    /// <summary>
    /// Позиция в рецепте
    /// </summary>
    public class RECIPE_ITEM : ICloneable, ITableEditorItem
    {
        /// <summary>
        /// Clone also goes through this constructor, so a cloned item is UNLOADED whatever state
        /// its source had.
        /// </summary>
        public RECIPE_ITEM()
        {
            UnloadState = UnloadState.UNLOADED;
        }

        /// <summary>
        /// Writes into the node the caller created. QUANTITY is written twice, under QUANTITY and
        /// under AMOUNT. SUM_ALL is written from the computed product, not from a stored value.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_RECIPE_GLOBAL", ID_RECIPE_GLOBAL);
            Utils.AddNode(root, "ID_RECIPE_ITEM_GLOBAL", ID_RECIPE_ITEM_GLOBAL);
            Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            Utils.AddNode(root, "ID_GOODS_LPU", ID_GOODS_LPU);
            Utils.AddNode(root, "PRICE", PRICE);
            Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            Utils.AddNode(root, "SUM_ALL", SUM_ALL);
            Utils.AddNode(root, "SUM_PAY", SUM_PAY);
            Utils.AddNode(root, "SUM_SK", SUM_SK);
            Utils.AddNode(root, "QUANTITY", QUANTITY);
            Utils.AddNode(root, "AMOUNT", QUANTITY);
            Utils.AddNode(root, "C_MNN", C_MNN);
            Utils.AddNode(root, "STORE", StoreName);
            Utils.AddNode(root, "ID_STORE", IdStore);
            // The discounted price is written only when it differs from PRICE. Example: PRICE 100
            // with discounted price 100 leaves the element out, while 100 with 90 writes 90.
            if (PRICE_WITH_DISCOUNT_APT != PRICE)
            {
                Utils.AddNode(root, "PRICE_WITH_DISCOUNT_APT", PRICE_WITH_DISCOUNT_APT);
            }
        }

        /// <summary>
        /// Per-unit price after discount. RECIPE.SUM_DISCONT_APT counts (PRICE − this) × QUANTITY
        /// as the line's discount, so a value left at 0 while PRICE is set counts the whole price
        /// as discount.
        /// </summary>
        decimal priceWithDiscountApt;
        [ralraRex.MetaData.Core.TableField]
        public decimal PRICE_WITH_DISCOUNT_APT
        {
            get { return priceWithDiscountApt; }
            set { priceWithDiscountApt = value; }
        }

        Guid id_recipe_global;
        [ralraRex.MetaData.Core.TableField]
        public Guid ID_RECIPE_GLOBAL
        {
            get { return id_recipe_global; }
            set { id_recipe_global = value; }
        }

        Guid id_lot_global;
        [ralraRex.MetaData.Core.TableField]
        public Guid ID_LOT_GLOBAL
        {
            get { return id_lot_global; }
            set { id_lot_global = value; }
        }

        Guid id_recipe_item_global;
        [ralraRex.MetaData.Core.TableField]
        public Guid ID_RECIPE_ITEM_GLOBAL
        {
            get { return id_recipe_item_global; }
            set { id_recipe_item_global = value; }
        }

        long id_goods_lpu;
        [ralraRex.MetaData.Core.TableField]
        public long ID_GOODS_LPU
        {
            get { return id_goods_lpu; }
            set { id_goods_lpu = value; }
        }

        long id_goods;
        [ralraRex.MetaData.Core.TableField]
        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }

        int quantity;
        [ralraRex.MetaData.Core.TableField]
        public int QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        decimal q_first;
        [ralraRex.MetaData.Core.TableField]
        public decimal Q_FIRST
        {
            get { return q_first; }
            set { q_first = value; }
        }

        decimal price;
        [ralraRex.MetaData.Core.TableField]
        public decimal PRICE
        {
            get { return price; }
            set { price = value; }
        }

        /// <summary>
        /// Computed as QUANTITY × PRICE, for example 3 × 12.50 = 37.50, and RECIPE.SUM_ALL adds
        /// these up over its items. SUM further down returns the same product.
        /// </summary>
        public decimal SUM_ALL
        {
            get { return (decimal)QUANTITY * PRICE; }
        }

        decimal discount;
        [ralraRex.MetaData.Core.TableField]
        public decimal DISCOUNT
        {
            get { return discount; }
            set { discount = value; }
        }

        decimal sum_sk;
        [ralraRex.MetaData.Core.TableField]
        public decimal SUM_SK
        {
            get { return sum_sk; }
            set { sum_sk = value; }
        }

        decimal sum_pay;
        [ralraRex.MetaData.Core.TableField]
        public decimal SUM_PAY
        {
            get { return sum_pay; }
            set { sum_pay = value; }
        }

        /// <summary>
        /// This backing field and StoreName are named like properties. ToXml and Clone read them
        /// directly instead of going through ID_STORE and STORE.
        /// </summary>
        long IdStore;
        [ralraRex.MetaData.Core.TableField]
        public long ID_STORE
        {
            get { return IdStore; }
            set { IdStore = value; }
        }

        string StoreName;
        [ralraRex.MetaData.Core.TableField]
        public string STORE
        {
            get { return StoreName; }
            set { StoreName = value; }
        }

        string _internalBarcode;
        [ralraRex.MetaData.Core.TableField]
        public string InternalBarcode
        {
            get { return _internalBarcode; }
            set { _internalBarcode = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a new item and copies the listed values. Properties not assigned here, such as
        /// the names, REMAINS, BARCODE, ONLY_VIEW or PICKED_QUANTITY, keep their default values in
        /// the clone.
        /// </summary>
        public object Clone()
        {
            RECIPE_ITEM retVal = new RECIPE_ITEM();

            retVal.ID_RECIPE_GLOBAL = this.ID_RECIPE_GLOBAL;
            retVal.QUANTITY = this.QUANTITY;
            retVal.DISCOUNT = this.DISCOUNT;
            retVal.ID_GOODS = this.ID_GOODS;
            retVal.ID_GOODS_LPU = this.ID_GOODS_LPU;
            retVal.ID_LOT_GLOBAL = this.ID_LOT_GLOBAL;
            retVal.ID_RECIPE_ITEM_GLOBAL = this.ID_RECIPE_ITEM_GLOBAL;
            retVal.PRICE = this.PRICE;
            retVal.Q_FIRST = this.Q_FIRST;
            retVal.SUM_PAY = this.SUM_PAY;
            retVal.SUM_SK = this.SUM_SK;
            retVal.PRICE_WITH_DISCOUNT_APT = this.PRICE_WITH_DISCOUNT_APT;
            retVal.C_MNN = this.C_MNN;
            retVal.StoreName = this.StoreName;
            retVal.IdStore = this.IdStore;
            retVal.HAS_GUARANTEE_LETTER = this.HAS_GUARANTEE_LETTER;

            return retVal;
        }

        #endregion

        string c_mnn;
        [ralraRex.MetaData.Core.TableField]
        public string C_MNN
        {
            get { return c_mnn; }
            set { c_mnn = value; }
        }

        string goods_name_lpu;
        [ralraRex.MetaData.Core.TableField]
        public string GOODS_NAME_LPU
        {
            get { return goods_name_lpu; }
            set { goods_name_lpu = value; }
        }

        string goods_name;
        [ralraRex.MetaData.Core.TableField]
        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }

        public decimal SUM
        {
            get { return this.PRICE * QUANTITY; }
        }

        bool is_synonim;
        [ralraRex.MetaData.Core.TableField]
        public bool IS_SYNONIM
        {
            get { return is_synonim; }
            set { is_synonim = value; }
        }

        decimal remains;
        [ralraRex.MetaData.Core.TableField]
        public decimal REMAINS
        {
            get { return remains; }
            set { remains = value; }
        }

        [ralraRex.MetaData.Core.TableField]
        public decimal ACCESSIBLE { get; set; }

        string producer_name;
        [ralraRex.MetaData.Core.TableField]
        public string PRODUCER_NAME
        {
            get { return producer_name; }
            set { producer_name = value; }
        }

        string barcode;
        [ralraRex.MetaData.Core.TableField]
        public string BARCODE
        {
            get { return barcode; }
            set { barcode = value; }
        }

        bool only_view;
        [ralraRex.MetaData.Core.TableField]
        public bool ONLY_VIEW { get { return only_view; } set { only_view = value; } }

        private bool has_guarantee_letter;

        [ralraRex.MetaData.Core.TableField]
        public bool HAS_GUARANTEE_LETTER
        {
            get { return has_guarantee_letter; }
            set { has_guarantee_letter = value; }
        }

        /// <summary>
        /// Nullable, so having no picked quantity is kept apart from a quantity of zero.
        /// </summary>
        private int? _pickedQuantity;

        [ralraRex.MetaData.Core.TableField]
        public int? PICKED_QUANTITY { get { return _pickedQuantity; } set { _pickedQuantity = value; } }

        /// <summary>
        /// Shared by UNLOAD_STATUS and UnloadState, and set to UNLOADED by the constructor.
        /// </summary>
        private UnloadState _unloadStatus;
        [ralraRex.MetaData.Core.TableField]
        public string UNLOAD_STATUS
        {
            get { return Utils.GetEnumDescription(_unloadStatus); }
            set { }
        }

        public UnloadState UnloadState 
        {
            get { return _unloadStatus; }
            set { _unloadStatus = value; }
        }

    }
}
