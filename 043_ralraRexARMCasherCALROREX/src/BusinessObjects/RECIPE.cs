/*
 * Holds one recipe document with its patient data and line items, and writes it to XML for export.
 * ToXml writes the header fields, then the patient block from Peoples when it is set, then one
 * DOC_ITEM node per RECIPE_ITEM, and each of those nodes is filled by the item's own ToXml. Two
 * totals, SUM_ALL and SUM_DISCONT_APT, are worked out from Items when read rather than only
 * stored. Clone copies the header fields and clones the item list line by line. RECIPE_GOODS,
 * declared alongside, is a flat goods row for a table editor.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.ARMCasher_CALROREX.BusinessObjects
{
    /// <summary>
    /// Рецепт
    /// </summary>
    public class RECIPE : IBusinessObject, IExportItem, ICloneable, ITableEditorItem
    {
        /// <summary>
        /// A new recipe starts as WaitingToSent, while a new RECIPE_ITEM starts as UNLOADED in its
        /// own constructor.
        /// </summary>
        public RECIPE()
        {
            _unloadState = UnloadState.WaitingToSent;
        }

        /// <summary>
        /// Read-only text form of the unload state, taken from the description of the enum value
        /// through Utils.GetEnumDescription.
        /// </summary>
        public string UnloadStateText
        {
            get { return Utils.GetEnumDescription(_unloadState); }
        }


        private UnloadState _unloadState;
        public UnloadState UnloadState
        {
            get { return _unloadState; }
            set { _unloadState = value; }
        }

        /// <summary>
        /// Appends child nodes to root in a fixed order. SUM_DISCONT_APT is read through its
        /// getter, so the exported value already includes the discount of every item.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_RECIPE", ID_RECIPE);
            Utils.AddNode(root, "ID_RECIPE_GLOBAL", ID_RECIPE_GLOBAL);
            Utils.AddNode(root, "DATE_SOLD", DATE_SOLD);
            Utils.AddNode(root, "DATE_ISSUED", DATE_ISSUED);
            Utils.AddNode(root, "NUMBER_BLANK", NUMBER_BLANK);
            Utils.AddNode(root, "SERIA_BLANK", SERIA_BLANK);
            Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
            Utils.AddNode(root, "ID_SCOMPANY", ID_SCOMPANY);
            Utils.AddNode(root, "ID_LPU", ID_LPU);
            Utils.AddNode(root, "ID_DOCTOR", ID_DOCTOR);
            Utils.AddNode(root, "SUM_SK", SUM_SK);
            Utils.AddNode(root, "SUM_PAY", SUM_PAY);
            Utils.AddNode(root, "SUM_DISCONT_APT", SUM_DISCONT_APT);
            // REGNUMBER is written only when it has text, and null or empty leaves the element
            // out. Every other header field is always written.
            if (!string.IsNullOrEmpty(REGNUMBER))
            {
                Utils.AddNode(root, "REGNUMBER", REGNUMBER);
            }
            Utils.AddNode(root, "DOC_NUM", DOC_NUM);
            Utils.AddNode(root, "NUMBER_KASSA_CHECK", NUMBER_KASSA_CHECK);
            Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
            Utils.AddNode(root, "FILE_NAME", FILE_NAME);
            Utils.AddNode(root, "PPL_NUM", PPL_NUM);
            Utils.AddNode(root, "PPL_SERIES", PPL_SERIES);
            Utils.AddNode(root, "PPL_NAME", PPL_NAME);
            Utils.AddNode(root, "REMAIN_SUM", REMAIN_SUM);

            // The patient elements, ID_PATIENT included, come from Peoples and not from this
            // recipe's own ID_PATIENT property. When Peoples is null the whole block is skipped.
            if (Peoples != null)
            {
                Utils.AddNode(root, "S_POL", Peoples.S_POL);
                Utils.AddNode(root, "N_POL", Peoples.N_POL);
                Utils.AddNode(root, "PPL_FAM", Peoples.PPL_FAM);
                Utils.AddNode(root, "PPL_IM", Peoples.PPL_IM);
                Utils.AddNode(root, "PPL_OT", Peoples.PPL_OT);
                Utils.AddNode(root, "PPL_DR", Peoples.PPL_DR);
                Utils.AddNode(root, "ID_PATIENT", Peoples.ID_PATIENT);
            }

            // Container node for the lines. Each DOC_ITEM child is passed to RECIPE_ITEM.ToXml,
            // which writes the item fields into it, so an empty list gives an empty ITEMS element.
            XmlNode items = Utils.AddNode(root, "ITEMS", null);
            foreach(var item in Items)
            {
                XmlNode itemNode = Utils.AddNode(items, "DOC_ITEM", null);
                item.ToXml(itemNode);
            }
        }

        PEOPLES peoples;
        public PEOPLES Peoples
        {
            get { return peoples; }
            set { peoples = value; }
        }

        long id_recipe;
        public long ID_RECIPE
        {
            get { return id_recipe; }
            set { id_recipe = value; }
        }

        string regnumber;
        public string REGNUMBER
        {
            get { return regnumber; }
            set { regnumber = value; }
        }

        string number_kassa_check;
        public string NUMBER_KASSA_CHECK
        {
            get { return number_kassa_check; }
            set { number_kassa_check = value; }
        }

        Guid id_recipe_global;
        public Guid ID_RECIPE_GLOBAL
        {
            get { return id_recipe_global; }
            set { id_recipe_global = value; }
        }

        DateTime date_sold;
        public DateTime DATE_SOLD
        {
            get { return date_sold; }
            set { date_sold = value; }
        }

        DateTime date_issued;
        public DateTime DATE_ISSUED
        {
            get { return date_issued; }
            set { date_issued = value; }
        }

        string number_blank;
        public string NUMBER_BLANK
        {
            get { return number_blank; }
            set { number_blank = value; }
        }

        string series_blank;
        public string SERIA_BLANK
        {
            get { return series_blank; }
            set { series_blank = value; }
        }

        long id_contractor;
        public long ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }

        long id_scompany;
        public long ID_SCOMPANY
        {
            get { return id_scompany; }
            set { id_scompany = value; }
        }

        long id_patient;
        public long ID_PATIENT
        {
            get { return id_patient; }
            set { id_patient = value; }
        }

        string ppl_num;
        public string PPL_NUM
        {
            get { return ppl_num; }
            set { ppl_num = value; }
        }

        string ppl_series;
        public string PPL_SERIES
        {
            get { return ppl_series; }
            set { ppl_series = value; }
        }

        string ppl_name;
        public string PPL_NAME
        {
            get { return ppl_name; }
            set { ppl_name = value; }
        }

        long id_lpu;
        public long ID_LPU
        {
            get { return id_lpu; }
            set { id_lpu = value; }
        }

        long id_doctor;
        public long ID_DOCTOR
        {
            get { return id_doctor; }
            set { id_doctor = value; }
        }

        decimal remain_sum;
        public decimal REMAIN_SUM
        {
            get { return remain_sum; }
            set { remain_sum = value; }
        }

        decimal sum_sk;
        public decimal SUM_SK
        {
            get { return sum_sk; }
            set { sum_sk = value; }
        }

        decimal sum_pay;
        public decimal SUM_PAY
        {
            get { return sum_pay; }
            set { sum_pay = value; }
        }

        decimal sum_discont_apt;
        /// <summary>
        /// The getter adds each item's discount, QUANTITY × (PRICE − PRICE_WITH_DISCOUNT_APT), to
        /// the stored base. Example: base 5 and one item of 2 at 100 discounted to 90 give 5 + 2 ×
        /// 10 = 25. The setter changes only the base, and with Items null the base is returned
        /// alone.
        /// </summary>
        public decimal SUM_DISCONT_APT
        {
            get
            {
                if(Items == null)
                    return sum_discont_apt;
                decimal _sumDicountApt = sum_discont_apt;
                foreach(RECIPE_ITEM item in Items)
                {
                    _sumDicountApt += (decimal)item.QUANTITY * (item.PRICE - item.PRICE_WITH_DISCOUNT_APT);
                }
                return _sumDicountApt;
            }
            set { sum_discont_apt = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a new recipe can be iterated at once. The setter accepts
        /// null, and the two total getters and Clone check for it.
        /// </summary>
        List<RECIPE_ITEM> items = new List<RECIPE_ITEM>();
        public List<RECIPE_ITEM> Items
        {
            get { return items; }
            set { items = value; }
        }

        string document_state;
        public string DOCUMENT_STATE
        {
            get { return document_state; }
            set { document_state = value; }
        }

        decimal sum_all;
        /// <summary>
        /// When Items has entries, the getter overwrites the backing field with the sum of the
        /// items' SUM_ALL values, so a value set earlier is lost on the next read. A set value
        /// comes back only when there are no items or Items is null. Example: items 2 × 50 and 1 ×
        /// 30 give 130.
        /// </summary>
        public decimal SUM_ALL
        {
            get
            {
                if (Items != null && Items.Count > 0)
                {
                    sum_all = 0;
                    foreach (var item in items)
                        sum_all += item.SUM_ALL;
                }
                return sum_all;
            }
            set { sum_all = value; }
        }

        string file_name;
        public string FILE_NAME
        {
            get { return file_name; }
            set { file_name = value; }
        }

        public string DOC_NUM { get; set; }

        string document_state_str;

        public string DOCUMENT_STATE_STR
        {
            get { return document_state_str; }
            set { document_state_str = value; }
        }




        #region IBusinessObject Members

        /// <summary>
        /// RowGuid is always Guid.Empty, so rows are told apart by RowId, which is ID_RECIPE.
        /// </summary>
        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return this.id_recipe; }
        }

        /// <summary>
        /// Row caption is the PPL_NAME value.
        /// </summary>
        public string RowText
        {
            get { return ppl_name; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds a fresh RECIPE, whose constructor sets WaitingToSent, and copies the listed
        /// fields. sum_discont_apt is copied from the field, so the clone adds the same item
        /// discounts when read. Peoples is assigned as is and not cloned. Items are cloned one by
        /// one into a new list, so edits to the clone's lines don't reach the original. When the
        /// source list is null, the clone keeps the empty list it was created with.
        /// </summary>
        public object Clone()
        {
            RECIPE retVal = new RECIPE();

            retVal.id_recipe = this.id_recipe;
            retVal.id_recipe_global = this.id_recipe_global;
            retVal.date_sold = this.date_sold;
            retVal.date_issued = this.date_issued;
            retVal.number_blank = this.number_blank;
            retVal.series_blank = this.series_blank;
            retVal.id_contractor = this.id_contractor;
            retVal.id_scompany = this.id_scompany;
            retVal.id_patient = this.id_patient;
            retVal.ppl_num = this.ppl_num;
            retVal.ppl_series = this.ppl_series;
            retVal.ppl_name = this.ppl_name;
            retVal.id_lpu = this.id_lpu;
            retVal.id_doctor = this.id_doctor;
            retVal.remain_sum = this.remain_sum;
            retVal.sum_sk = this.sum_sk;
            retVal.sum_pay = this.sum_pay;
            retVal.sum_discont_apt = this.sum_discont_apt;
            retVal.regnumber = this.regnumber;
            retVal.number_kassa_check = this.number_kassa_check;
            retVal.peoples = this.peoples;
            retVal.document_state = this.document_state;
            retVal.peoples = this.peoples;
            retVal.file_name = this.file_name;
            retVal.DOC_NUM = this.DOC_NUM;

            if (items != null)
            {
                retVal.items = new List<RECIPE_ITEM>();
                foreach (RECIPE_ITEM item in items)
                    retVal.items.Add((RECIPE_ITEM)item.Clone());
            }

            return retVal;
        }

        #endregion
    }

    /// <summary>
    /// Flat goods row for table display. Each property is marked TableField and holds only its
    /// backing field.
    /// </summary>
    public class RECIPE_GOODS : ITableEditorItem
    {
        private long id_goods;
        [ralraRex.MetaData.Core.TableField]
        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }
        private string goods_name;
        [ralraRex.MetaData.Core.TableField]
        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }
        private string producer_name;
        [ralraRex.MetaData.Core.TableField]
        public string PRODUCER_NAME
        {
            get { return producer_name; }
            set { producer_name = value; }
        }
        private string code;
        [ralraRex.MetaData.Core.TableField]
        public string CODE
        {
            get { return code; }
            set { code = value; }
        }
        private string c_mnn;
        [ralraRex.MetaData.Core.TableField]
        public string C_MNN
        {
            get { return c_mnn; }
            set { c_mnn = value; }
        }
        private string mnn_name;
        [ralraRex.MetaData.Core.TableField]
        public string MNN_NAME
        {
            get { return mnn_name; }
            set { mnn_name = value; }
        }
    }
}
