/*
 * Holds the criteria for a contract list as settable properties, each tagged with an XmlProperty
 * key such as DT_FROM or SHOW_DELETED. Most of them are plain stored values. DoRestrictLotNum is
 * read-only and derived from RestrictLotNum, so it cannot be set on its own. ucGosContract.Filter
 * returns the instance exposed by the form's ucGosContractFilter component.
 */
namespace ralraRex.Contracts.Client.GosContract.Client
{
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Server;
    using System;

    public class GosContractFilter
    {
        private bool _showDeleted;
        private string _filterText;
        private string _filterType;
        private DateTime docDate;
        [XmlProperty("RESTRICT_LOT_NUM")]
        public string RestrictLotNum { get; set; }

        [XmlProperty("DO_RESTRICT_LOT_NUM")]
        public bool DoRestrictLotNum
        {
            get
            {
                // True for any non-null value, even an empty string; setting RestrictLotNum to
                // null is the only way to turn it off.
                return (this.RestrictLotNum != null);
            }
        }
        /// <summary>
        /// An unset DateTime property here holds DateTime.MinValue, its default.
        /// </summary>
        [XmlProperty("DT_FROM")]
        public DateTime FromDate { get; set; }

        [XmlProperty("DT_TO")]
        public DateTime ToDate { get; set; }

        [XmlProperty("SHOW_DELETED")]
        public bool ShowDeleted
        {
            get
            {
                return this._showDeleted;
            }
            set
            {
                this._showDeleted = value;
            }
        }

        [XmlProperty("FILTER_TYPE")]
        public string FilterType
        {
            get
            {
                return this._filterType;
            }
            set
            {
                this._filterType = value;
            }
        }

        [XmlProperty("FILTER_TEXT")]
        public string FilterText
        {
            get
            {
                return this._filterText;
            }
            set
            {
                this._filterText = value;
            }
        }

        [XmlProperty("DOC_DATE")]
        public DateTime DocDate
        {
            get
            {
                return this.docDate;
            }
            set
            {
                this.docDate = value;
            }
        }

        [XmlProperty("IS_LGOTA")]
        public bool IsLgota { get; set; }

        [XmlProperty("SHOW_COLUMNS_OF_INDICATORS")]
        public bool ShowColumnsOfIndicators { get; set; }
    }
}
