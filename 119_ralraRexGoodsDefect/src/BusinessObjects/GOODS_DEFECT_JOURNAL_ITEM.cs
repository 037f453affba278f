/*
 * Models one line of a goods defect journal: a defective drug series with its producer, country,
 * notice letter and permit data. GetDefectItemDataRow loads it from a DataRow and ToXml writes it
 * back as XML. FLG_FALS and FLG_ALLOW have no setters; they are derived from LETTER_DATE and
 * ALLOW_DATE, so they change only through those dates. ToXml leaves out zero ids and dates that
 * are unset or below the SqlDateTime minimum, while it always writes the strings. The
 * IBusinessObject members expose the defect guid, the goods id and the drug text.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using System.Data;
using System.Xml;
using System.Data.Sql;
using System.Data.SqlTypes;

namespace ralraRex.GoodsDefect.BusinessObjects
{
    /// <summary>
    ///  ласс GOODS_DEFECT_JOURNAL_ITEM
    /// </summary>
    [Serializable()]
    public class GOODS_DEFECT_JOURNAL_ITEM : IBusinessObject
    {
        /// <summary>
        /// Kept in step with series_nr by the SERIES_NR setter, but SERIES_NUMBER can still set it
        /// on its own.
        /// </summary>
        string series_number = "";

        string series_nr = "";


        string m_drug_txt = "";

        string lab_nm = "";
        Guid id_goods_defect_global;
        DateTime letter_date;
        string letter_nr = "";


        string uniq_str = "";

        string mnf_nm = "";
        long id_producer;
        long id_country;
        long id_goods;

        string spec_nm = "";
        string argument = "";
        string country_r = "";
        string allow_nr = "";
        DateTime allow_date;
        string type = "";
        DateTime releaseDate;

        /// <summary>
        /// Node names match the DataRow columns read by GetDefectItemDataRow, apart from FLG_FALS
        /// and FLG_ALLOW, which are computed from the dates.
        /// </summary>
        public void ToXml(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "ID_GOODS_DEFECT_GLOBAL", ID_GOODS_DEFECT_GLOBAL);
            // An id of 0 means not set, so the node is skipped; the same rule covers ID_PRODUCER
            // and ID_COUNTRY.
            if (ID_GOODS != 0)
                Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            Utils.AddNode(root, "DRUG_TXT", DRUG_TXT);
            if (ID_PRODUCER != 0)
                Utils.AddNode(root, "ID_PRODUCER", ID_PRODUCER);
            Utils.AddNode(root, "MNF_NM", MNF_NM);
            if (ID_COUNTRY != 0)
                Utils.AddNode(root, "ID_COUNTRY", ID_COUNTRY);
            Utils.AddNode(root, "COUNTRY_R", COUNTRY_R);
            Utils.AddNode(root, "SERIES_NR", SERIES_NR);
            Utils.AddNode(root, "SERIES_NUMBER", SERIES_NUMBER);
            Utils.AddNode(root, "LETTER_NR", LETTER_NR);
            // DateTime.MinValue, the default of an unset date, lies below the SqlDateTime minimum,
            // so such a date is omitted rather than written as a value a SQL datetime column
            // cannot hold.
            if (LETTER_DATE != DateTime.MinValue && LETTER_DATE>SqlDateTime.MinValue)
            Utils.AddNode(root, "LETTER_DATE", LETTER_DATE);
            Utils.AddNode(root, "UNIQ_STR", UNIQ_STR);
            Utils.AddNode(root, "LAB_NM", LAB_NM);
            Utils.AddNode(root, "ALLOW_NR", ALLOW_NR);
            if (ALLOW_DATE != DateTime.MinValue && ALLOW_DATE > SqlDateTime.MinValue)
                Utils.AddNode(root, "ALLOW_DATE", ALLOW_DATE);
            Utils.AddNode(root, "ARGUMENT", ARGUMENT);
            Utils.AddNode(root, "SPEC_NM", SPEC_NM);
            Utils.AddNode(root, "FLG_FALS", (int)FLG_FALS);
            Utils.AddNode(root, "FLG_ALLOW", (int)FLG_ALLOW);
            Utils.AddNode(root, "TYPE", (string)TYPE);
            // Only DateTime.MinValue is excluded here, so a release date below the SqlDateTime
            // minimum is still written.
            if (releaseDate > DateTime.MinValue)
                Utils.AddNode(root, "RELEASE_DATE", releaseDate);
        }
        #region IBusinessObject Members

        public Guid RowGuid
        {
            get { return ID_GOODS_DEFECT_GLOBAL; }
        }

        /// <summary>
        /// Reports the goods id, which GetDefectItemDataRow never reads, so after loading it keeps
        /// whatever was set before, 0 for a fresh object.
        /// </summary>
        public long RowId
        {
            get { return ID_GOODS; }
        }

        public string RowText
        {
            get { return DRUG_TXT; }
        }

        #endregion

        [TableKeyField]
        public Guid ID_GOODS_DEFECT_GLOBAL
        {
            get { return id_goods_defect_global; }
            set { id_goods_defect_global = value; }
        }
        [TableKeyField]
        public string SERIES_NUMBER
        {
            get { return this.series_number; }
            set { this.series_number = value; }
        }
        [TableKeyField]
        public string SERIES_NR
        {
            get
            {
                return this.series_nr;
            }
            // Writing SERIES_NR also overwrites SERIES_NUMBER, so the order of assignments decides
            // which value SERIES_NUMBER ends with.
            set
            {
                this.series_nr = value;
                this.series_number = value;
            }
        }
        [TableKeyField]
        public string DRUG_TXT
        {
            get { return this.m_drug_txt; }
            set { this.m_drug_txt = value; }
        }

        [TableKeyField]
        public string LAB_NM
        {
            get { return this.lab_nm; }
            set { this.lab_nm = value; }
        }
        [TableKeyField]
        public DateTime LETTER_DATE
        {
            get { return letter_date; }
            set { letter_date = value; }
        }
        [TableKeyField]
        public string LETTER_NR
        {
            get { return this.letter_nr; }
            set { this.letter_nr = value; }
        }
        [TableKeyField]
        public string UNIQ_STR
        {
            get { return this.uniq_str; }
            set { this.uniq_str = value; }
        }
        [TableKeyField]
        public string MNF_NM
        {
            get { return this.mnf_nm; }
            set { this.mnf_nm = value; }
        }
        [TableKeyField]
        public long ID_PRODUCER
        {
            get { return id_producer; }
            set { id_producer = value; }
        }
        [TableKeyField]
        public long ID_COUNTRY
        {
            get { return id_country; }
            set { id_country = value; }
        }
        [TableKeyField]
        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }
        [TableKeyField]
        public string SPEC_NM
        {
            get { return this.spec_nm; }
            set { this.spec_nm = value; }
        }
        [TableKeyField]
        public string ARGUMENT
        {
            get { return this.argument; }
            set { this.argument = value; }
        }
        /// <summary>
        /// Returns 1 when LETTER_DATE lies strictly between the SqlDateTime minimum and maximum,
        /// else 0. An unset date, DateTime.MinValue, gives 0, and any date a SQL datetime column
        /// can hold, except its exact limits, gives 1.
        /// </summary>
        [TableKeyField]
         public int FLG_FALS { get 
        {
            if (SqlDateTime.MinValue.Value < LETTER_DATE &&
                LETTER_DATE < SqlDateTime.MaxValue.Value)
                return 1;
            else
                return 0;
        } 
        }
        [TableKeyField]
         
        public string COUNTRY_R
        {
            get { return this.country_r; }
            set { this.country_r = value; }
        }
        /// <summary>
        /// Same rule as FLG_FALS, applied to ALLOW_DATE.
        /// </summary>
        [TableKeyField]
        public int FLG_ALLOW 
        {
            get
            {
                if (SqlDateTime.MinValue.Value < ALLOW_DATE &&
                    ALLOW_DATE < SqlDateTime.MaxValue.Value)
                    return 1;
                else
                    return 0;
            }
        }
        [TableKeyField]
        
        public string ALLOW_NR
        {
            get { return this.allow_nr; }
            set { this.allow_nr = value; }
        }
        [TableKeyField]
        public DateTime ALLOW_DATE
        {
            get { return allow_date; }
            set{allow_date = value;}
        }
        [TableKeyField]
        public string TYPE
        {
            get { return type; }
            set { type = value; }
        }
        public DateTime RELEASE_DATE
        {
            get { return releaseDate; }
            set { releaseDate = value; }
        }
        /// <summary>
        /// Fills the item from a row through the Utils readers; ID_GOODS is not read, and the two
        /// flags follow from the loaded LETTER_DATE and ALLOW_DATE.
        /// </summary>
        public void GetDefectItemDataRow(DataRow dr)
        {
            ID_GOODS_DEFECT_GLOBAL = Utils.GetGuid(dr, "ID_GOODS_DEFECT_GLOBAL");
            SERIES_NR = Utils.GetString(dr, "SERIES_NR");
            DRUG_TXT = Utils.GetString(dr, "DRUG_TXT");

            LAB_NM = Utils.GetString(dr, "LAB_NM");
            LETTER_DATE = Utils.GetDate(dr, "LETTER_DATE");
            LETTER_NR = Utils.GetString(dr, "LETTER_NR");
            UNIQ_STR = Utils.GetString(dr, "UNIQ_STR");

            MNF_NM = Utils.GetString(dr, "MNF_NM");
            ID_PRODUCER = Utils.GetLong(dr, "ID_PRODUCER");
            ID_COUNTRY = Utils.GetLong(dr, "ID_COUNTRY");

            SPEC_NM = Utils.GetString(dr, "SPEC_NM");
            ARGUMENT = Utils.GetString(dr, "ARGUMENT");

            COUNTRY_R = Utils.GetString(dr, "COUNTRY_R");
            ALLOW_NR = Utils.GetString(dr, "ALLOW_NR");
            ALLOW_DATE = Utils.GetDate(dr, "ALLOW_DATE");
            // Read after SERIES_NR, whose setter already wrote series_number, so the SERIES_NUMBER
            // column wins; moving this line above SERIES_NR would let SERIES_NR overwrite it.
            SERIES_NUMBER = Utils.GetString(dr, "SERIES_NUMBER");
            TYPE = Utils.GetString(dr, "TYPE");
            // Assigned to the field directly; the RELEASE_DATE setter would store the same value.
            releaseDate = Utils.GetDate(dr, "RELEASE_DATE");
        }
    }
}
