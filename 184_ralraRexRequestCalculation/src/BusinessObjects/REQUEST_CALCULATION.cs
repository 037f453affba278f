/*
 * The header of a request calculation document: contractor, date, number, comment, parameters,
 * template flag and store, plus a list of item rows. AddItem builds that list. An item with a
 * classifier gets a group row, created on first use and placed before it, whose ID_GOODS holds the
 * classifier Guid. The item's periods are then merged into that group row. FromDataReader loads
 * the header columns, and ToXml writes the header, taking PARAMETERS from RequestParams rather
 * than from the string read from the database. RowGuid exposes the calculation id to
 * IBusinessObject.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.CommonEx.Base.ObjectController;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using System.Data;
using System.Xml;
using ralraRex.Request.Calculation.Client;

namespace ralraRex.Request.Calculation.BusinessObjects
{
    public class REQUEST_CALCULATION : IBusinessObject
    {
        #region fields
        /// <summary>
        /// A new object gets a fresh id at construction. FromDataReader or the setter replaces it
        /// when an existing document is loaded.
        /// </summary>
        private Guid id_request_calculation = Guid.NewGuid();
        private long id_contractor;
        private Guid id_contractor_global;
        private String contractor_name;
        private DateTime doc_date;
        private String doc_num;
        private String comment;
        private String parameters;
        private DateTime date_deleted;
        private List<REQUEST_CALCULATION_ITEM> items = new List<REQUEST_CALCULATION_ITEM>();
        private List<REQUEST_CALCULATION_ITEM> groupedItems = new List<REQUEST_CALCULATION_ITEM>();
        public List<REQUEST_CALCULATION_ITEM> CurrentList = new List<REQUEST_CALCULATION_ITEM>();
        private Boolean is_template;
        private long request_store;
        /// <summary>
        /// Starts as an instance, so ToXml can call requestParams.ToXml() without a null check
        /// unless the setter assigns null.
        /// </summary>
        private RequestCalculationParams requestParams = new RequestCalculationParams();
        public RequestCalculationParams RequestParams
        {
            get { return this.requestParams; }
            set { this.requestParams = value; }
        }
        #endregion fields

        #region prorerties

        /// <summary>
        /// Set only from the CYRANIA column in FromDataReader or through the property.
        /// </summary>
        private bool isCyraNia;
        public bool IS_CYRANIA
        {
            get { return this.isCyraNia; }
            set { this.isCyraNia = value; }
        }

        private bool hideZeroNeeds;
        public bool HideZeroNeeds
        {
            get { return this.hideZeroNeeds; }
            set { this.hideZeroNeeds = value; }
        }

        public List<REQUEST_CALCULATION_ITEM> ITEMS
        {
            get { return this.items; }
            set { this.items = value; }
        }

        public DateTime DATE_DELETED
        {
            get { return this.date_deleted; }
            set { this.date_deleted = value; }
        }

        public Guid ID_REQUEST_CALCULATION
        {
            get { return this.id_request_calculation; }
            set { this.id_request_calculation = value; }
        }

        public long ID_CONTRACTOR
        {
            get { return this.id_contractor; }
            set { this.id_contractor = value; }
        }

        public Guid ID_CONTRACTOR_GLOBAL
        {
            get { return this.id_contractor_global; }
            set { this.id_contractor_global = value; }
        }

        public String CONTRACTOR_NAME
        {
            get { return this.contractor_name; }
            set { this.contractor_name = value; }
        }

        public DateTime DOC_DATE
        {
            get { return this.doc_date; }
            set { this.doc_date = value; }
        }

        public String DOC_NUM
        {
            get { return this.doc_num; }
            set { this.doc_num = value; }
        }

        public String COMMENT
        {
            get { return this.comment; }
            set { this.comment = value; }
        }

        public String PARAMETERS
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        public Boolean IS_TEMPLATE
        {
            get { return this.is_template; }
            set { this.is_template = value; }
        }

        public long REQUEST_STORE
        {
            get { return this.request_store; }
            set { this.request_store = value; }
        }

        #endregion prorertiesc

        /// <summary>
        /// Empties the lists in place. Any list obtained earlier through ITEMS or GetInternalLists
        /// is the same object, so it becomes empty as well.
        /// </summary>
        public void ClearInfo()
        {
            this.CurrentList.Clear();
            this.items.Clear();
            groupedItems.Clear();
        }

        /// <summary>
        /// The out group is non-null only when this call created a new group row. It stays null
        /// when the item has no classifier or its group already exists. Example: two items with
        /// classifier C give ITEMS = [G(C), item1, item2], with group set to G on the first call
        /// and null on the second.
        /// </summary>
        public void AddItem( REQUEST_CALCULATION_ITEM item, out REQUEST_CALCULATION_ITEM group )
        {
            REQUEST_CALCULATION_ITEM currGroup;
            group = null;

            // Items with no classifier go straight to the end of ITEMS with no group row.
            if (item.ID_GOODS_CLASSIFIER != Guid.Empty)
            {
                // The whole ITEMS list is searched, so a group row is matched wherever it sits,
                // provided no ordinary item has an ID_GOODS equal to the classifier.
                currGroup = this.items.Find(delegate(REQUEST_CALCULATION_ITEM _item)
                {
                    return _item.ID_GOODS == item.ID_GOODS_CLASSIFIER;
                });

                if (currGroup == null)
                {
                    // The group row copies the classifier's name and clears its own classifier and
                    // supplier fields, so it is never treated as a member of another group.
                    currGroup = new REQUEST_CALCULATION_ITEM();
                    currGroup.ID_GOODS = item.ID_GOODS_CLASSIFIER;
                    currGroup.ID_GOODS_CLASSIFIER = Guid.Empty;
                    currGroup.GOODS_NAME = item.GOODS_CLASSIFIER_NAME;
                    currGroup.GOODS_CLASSIFIER_NAME = String.Empty;
                    currGroup.SUPPLIER_NAME = String.Empty;
                    currGroup.IS_GROUP = true;

                    group = currGroup;

                    // Appending the group row before the item makes it come before its first
                    // member in ITEMS.
                    this.ITEMS.Add(currGroup);
                }
                // Runs for both new and existing groups, so every member adds its periods to the
                // group.
                GroupPeriods(currGroup, item);
            }
            this.ITEMS.Add(item);
        }

        /// <summary>
        /// Adds the item's PERIODS objects to the group by reference, and only when no group period
        /// has the same INTERVAL object and ID_PERIOD. INTERVAL does not override equality, so the
        /// test uses reference identity. Matching periods are neither summed nor replaced. Because
        /// the objects are shared, later changes to an item's period also show in the group.
        /// </summary>
        public void GroupPeriods( REQUEST_CALCULATION_ITEM gr, REQUEST_CALCULATION_ITEM item )
        {
            foreach (PERIODS p in item.PERIODS)
            {
                if (!gr.PERIODS.Exists(delegate(PERIODS _p) { return _p.INTERVAL == p.INTERVAL && _p.ID_PERIOD == p.ID_PERIOD; }))
                {
                    gr.PERIODS.Add( p );
                }
            }
        }
        /// <summary>
        /// Returns false for an empty ITEMS list, but still hands out that same list through the
        /// out parameter.
        /// </summary>
        public Boolean GetInternalLists( out List<REQUEST_CALCULATION_ITEM> items )
        {
            bool returnFlag = true;
            if (this.ITEMS.Count == 0)
                returnFlag = false;

            items = this.ITEMS;
            return returnFlag;
        }

        #region IBusinessObject Members

        /// <summary>
        /// Writes the header only; ITEMS, the contractor's global id and name, and DATE_DELETED are
        /// not written. IS_TEMPLATE is written as 1 or 0, and REQUEST_STORE is written only when it
        /// is greater than 0.
        /// </summary>
        public void ToXml( XmlNode root )
        {
            Utils.AddNode( root, "ID_REQUEST_CALCULATION", this.id_request_calculation );
            Utils.AddNode( root, "ID_CONTRACTOR", this.id_contractor );
            Utils.AddNode( root, "DOC_DATE", this.doc_date );
            Utils.AddNode( root, "DOC_NUM", this.doc_num );
            Utils.AddNode( root, "COMMENT", this.comment );
            // The value comes from serialising RequestParams, not from the PARAMETERS string that
            // FromDataReader loads.
            Utils.AddNode( root, "PARAMETERS", requestParams.ToXml().InnerXml );
            Utils.AddNode(root, "IS_TEMPLATE", (long)(is_template ? 1 : 0));
            if (this.request_store > 0)
                Utils.AddNode(root, "REQUEST_STORE", this.request_store);
        }

        public Guid RowGuid
        {
            get { return id_request_calculation; }
        }

        public long RowId
        {
            // Always 0; this object is identified only through RowGuid.
            get { return 0; }
        }

        public string RowText
        {
            get { return String.Empty; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Reads the header row. The reader must have every column named here, CYRANIA included.
        /// </summary>
        public void FromDataReader( SqlDataReader reader )
        {
            // Only the header fields are filled. ITEMS and RequestParams are left untouched, and
            // the PARAMETERS text is kept as a raw string.
            this.id_request_calculation = Utils.GetGuid( reader["ID_REQUEST_CALCULATION"] );
            this.id_contractor = Utils.GetLong( reader["ID_CONTRACTOR"] );
            this.id_contractor_global = Utils.GetGuid( reader["ID_CONTRACTOR_GLOBAL"] );
            this.contractor_name = Utils.GetString( reader["CONTRACTOR_NAME"] );
            this.doc_date = Utils.GetDate( reader["DOC_DATE"] );
            this.doc_num = Utils.GetString( reader["DOC_NUM"] );
            this.parameters = Utils.GetString( reader["PARAMETERS"] );
            this.comment = Utils.GetString( reader["COMMENT"] );
            this.date_deleted = Utils.GetDate( reader["DATE_DELETED"] );
            this.is_template = Utils.GetBool(reader["IS_TEMPLATE"]);
            this.request_store = ralraRex.MetaData.Core.Utils.GetLong(reader["REQUEST_STORE"]);
            isCyraNia = ralraRex.MetaData.Core.Utils.GetBool(reader["CYRANIA"]);
        }

        #endregion

    }
}
