/*
 * Holds the stock filter settings (a multi-field search value, a use-by-date comparison with two
 * dates, and a substring flag) and turns them into SQL WHERE fragments over goods, lots and
 * barcodes. Property setters and several methods raise StockFilterValueChanged with a mnemocode
 * naming the changed part, so listeners can follow edits. Init gives a MultiFilterString control
 * six searchable items, including this instance's own series item. GetMFSFilterString later
 * matches the chosen item back against those same objects. GetUseByDateFilterString and
 * GetMFSFilterString build separate fragments, both using the private quoting and padding helpers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Windows.Forms;

using ralraRex.MetaData.Core.MFS;
using ralraRex.Interfaces;

namespace ralraRex.Client.Core.MetaComponents
{
    using MetaData = ralraRex.MetaData.Core;
    using Controls = ralraRex.Controls.NewControls;

    /// <summary>
    /// ExpandableObjectConverter lets a property grid show the nested values as an expandable node.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StockFilterValuesType
    {
        #region Значения переменных

        /// <summary>
        /// Empty switches the use-by-date fragment off entirely.
        /// </summary>
        private ETypeOperation mTypeOperation = ETypeOperation.Empty;
        private DateTime mDateFrom = ralraRex.Interfaces.Utils.GetDate(System.DateTime.Now);
        private DateTime mDateTo = ralraRex.Interfaces.Utils.GetDate(System.DateTime.Now);
        /// <summary>
        /// When true, LIKE patterns also get a leading %, so the text may appear anywhere in the
        /// column rather than only at its start.
        /// </summary>
        private bool mIsByEntry = true;
        /// <summary>
        /// Style 112 renders BEST_BEFORE as yyyymmdd text, the same shape GetSQLDateTimeString
        /// produces. The comparisons are therefore between equal-width digit strings, which order
        /// the same way as the dates they encode.
        /// </summary>
        private const string SC_USE_BY_DATE_CONVERT_NAME = " CONVERT(VARCHAR(8), L.[BEST_BEFORE], 112) ";

        /// <summary>
        /// Created here because Clear, which every constructor runs, calls Clear on this object
        /// before anything else could assign it.
        /// </summary>
        private MFSValueType mMFSValue = new MFSValueType();

        #endregion

        /// <summary>
        /// Instance field, not shared: GetMFSFilterString recognises the series type by Equals
        /// against this very object, so the item handed to the control must come from the same
        /// instance.
        /// </summary>
        public MFSItem MFSItemSeries = new MFSItem("MFSItemGoodsSeries", "Серия",
            "Серия товара (Не может использоваться в авто режиме)", new MFSValidateMethod(OnGoodsSeriesValid));

        /// <summary>
        /// Rejects every value, whatever it is.
        /// </summary>
        public static bool OnGoodsSeriesValid(string pValue)
        {
            return false;
        }

        #region StockFilterValueChangedEventHandler

        public delegate void StockFilterValueChangedEventHandler(
            object sender, StockFilterValueChangedEventArgs e);

        /// <summary>
        /// Every raise in this class passes the relevant value and a filter mnemocode, with the
        /// dictionary mnemocode always Empty.
        /// </summary>
        public event StockFilterValueChangedEventHandler
            StockFilterValueChanged = null;

        #endregion

        #region Public Constructors

        public StockFilterValuesType()
        {
            // Nothing can have subscribed yet during construction, so the notification inside
            // Clear does nothing here.
            Clear();
        }

        /// <summary>
        /// Runs the default constructor first, then writes the fields directly. No change events
        /// fire, and the given MFS value object replaces the cleared one rather than being copied
        /// into it.
        /// </summary>
        public StockFilterValuesType(MFSValueType pMFSValue, ETypeOperation pTypeOperation, DateTime pDateFrom,
            DateTime pDateTo, bool pIsByEntry)
            : this()
        {
            mMFSValue = pMFSValue;
            mTypeOperation = pTypeOperation;
            mDateFrom = pDateFrom;
            mDateTo = pDateTo;
            mIsByEntry = pIsByEntry;
        }

        #endregion

        #region Public Properties

        [Browsable(true)]
        [Category("Values"), Description("MFS фильтр")]
        public MFSValueType MFSValue
        {
            get { return mMFSValue; }
            set
            {
                mMFSValue = value;
                if (StockFilterValueChanged != null)
                    StockFilterValueChanged(this, new StockFilterValueChangedEventArgs(value,
                        EStockFilterMnemocode.MFSFilter, EDictValueMnemocode.Empty));
            }
        }

        [Browsable(true)]
        [DefaultValue(EStockFilterMnemocode.TypeOperation)]
        [Category("Values"), Description("Тип операции на срок годности")]
        public ETypeOperation TypeOperation
        {
            get { return mTypeOperation; }
            set
            {
                mTypeOperation = value;
                if (StockFilterValueChanged != null)
                    StockFilterValueChanged(this, new StockFilterValueChangedEventArgs(value,
                        EStockFilterMnemocode.TypeOperation, EDictValueMnemocode.Empty));
            }
        }

        [Browsable(true)]
        [Category("Values")]
        [Description("Дата с")]
        public DateTime DateFrom
        {
            get { return mDateFrom; }
            set
            {
                mDateFrom = value;
                if (StockFilterValueChanged != null)
                    StockFilterValueChanged(this, new StockFilterValueChangedEventArgs(value,
                        EStockFilterMnemocode.DateFrom, EDictValueMnemocode.Empty));
            }
        }

        [Browsable(true)]
        [Category("Values")]
        [Description("Дата по")]
        public DateTime DateTo
        {
            get { return mDateTo; }
            set
            {
                mDateTo = value;
                if (StockFilterValueChanged != null)
                    StockFilterValueChanged(this, new StockFilterValueChangedEventArgs(value,
                        EStockFilterMnemocode.DateTo, EDictValueMnemocode.Empty));
            }
        }

        [Browsable(true)]
        [Category("Values")]
        [DefaultValue(true)]
        [Description("По вхождению?")]
        public bool IsByEntry
        {
            get { return mIsByEntry; }
            set
            {
                mIsByEntry = value;
                if (StockFilterValueChanged != null)
                    StockFilterValueChanged(this, new StockFilterValueChangedEventArgs(value,
                        EStockFilterMnemocode.IsByEntry, EDictValueMnemocode.Empty));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Raises the notification for the cleared MFS value before the other fields are reset, so
        /// a handler running then still reads the old operation type and dates. Those resets raise
        /// no events of their own.
        /// </summary>
        public void Clear()
        {
            mMFSValue.Clear();
            if (StockFilterValueChanged != null)
                StockFilterValueChanged(this, new StockFilterValueChangedEventArgs(mMFSValue,
                    EStockFilterMnemocode.MFSFilter, EDictValueMnemocode.Empty));

            mTypeOperation = ETypeOperation.Empty;
            mDateFrom = ralraRex.Interfaces.Utils.GetDate(System.DateTime.Now);
            mDateTo = ralraRex.Interfaces.Utils.GetDate(System.DateTime.Now);
            mIsByEntry = true;
        }

        /// <summary>
        /// Returns an empty string when the operation is Empty, DateFrom is DateTime.MinValue or
        /// DateTo is DateTime.MaxValue. Every operator except Between compares against DateFrom
        /// alone; Between uses DateFrom and DateTo as inclusive bounds. The fragment keeps goods
        /// having at least one lot whose best-before date passes the test.
        /// </summary>
        public String GetUseByDateFilterString()
        {
            if (mTypeOperation == ETypeOperation.Empty) return String.Empty;
            DateTime tDateFrom = mDateFrom;
            if (tDateFrom == DateTime.MinValue) return String.Empty;
            DateTime tDateTo = mDateTo;
            if (tDateTo == DateTime.MaxValue) return String.Empty;
            String stUseByDateFilter;
            switch (mTypeOperation)
            {
                case ETypeOperation.Equal:
                    stUseByDateFilter = " (ID_GOODS IN (SELECT DISTINCT L.ID_GOODS FROM MV_LOT L WHERE ( " + SC_USE_BY_DATE_CONVERT_NAME + " = " + GetSQLDateTimeString(tDateFrom) + "))) ";
                    break;
                case ETypeOperation.NotEqual:
                    stUseByDateFilter = " (ID_GOODS IN (SELECT DISTINCT L.ID_GOODS FROM MV_LOT L WHERE ( " + SC_USE_BY_DATE_CONVERT_NAME + " <> " + GetSQLDateTimeString(tDateFrom) + "))) ";
                    break;
                case ETypeOperation.Greater:
                    stUseByDateFilter = " (ID_GOODS IN (SELECT DISTINCT L.ID_GOODS FROM MV_LOT L WHERE ( " + SC_USE_BY_DATE_CONVERT_NAME + " > " + GetSQLDateTimeString(tDateFrom) + "))) ";
                    break;
                case ETypeOperation.GreaterEqual:
                    stUseByDateFilter = " (ID_GOODS IN (SELECT DISTINCT L.ID_GOODS FROM MV_LOT L WHERE ( " + SC_USE_BY_DATE_CONVERT_NAME + " >= " + GetSQLDateTimeString(tDateFrom) + "))) ";
                    break;
                case ETypeOperation.Less:
                    stUseByDateFilter = " (ID_GOODS IN (SELECT DISTINCT L.ID_GOODS FROM MV_LOT L WHERE ( " + SC_USE_BY_DATE_CONVERT_NAME + " < " + GetSQLDateTimeString(tDateFrom) + "))) ";
                    break;
                case ETypeOperation.LessEqual:
                    stUseByDateFilter = " (ID_GOODS IN (SELECT DISTINCT L.ID_GOODS FROM MV_LOT L WHERE ( " + SC_USE_BY_DATE_CONVERT_NAME + " <= " + GetSQLDateTimeString(tDateFrom) + "))) ";
                    break;
                case ETypeOperation.Between:
                    stUseByDateFilter = " (ID_GOODS IN (SELECT DISTINCT L.ID_GOODS FROM MV_LOT L WHERE ( " + SC_USE_BY_DATE_CONVERT_NAME + " BETWEEN " +
                        GetSQLDateTimeString(tDateFrom) + " AND " + GetSQLDateTimeString(tDateTo) + "))) ";
                    break;

                // An enum value with no branch here throws rather than yielding an empty filter.
                default:
                    throw new Exception("Неизвестный тип операции для срока годности!");
            }
            return stUseByDateFilter;
        }

        /// <summary>
        /// Returns null when there is no value or when the selected item is none of the six handled
        /// here, so callers must treat null as no filter. Text items are matched with LIKE after
        /// FormatValueForLike and quoted by StringForSQL.
        /// </summary>
        public String GetMFSFilterString()
        {
            if (MFSValue.Value == null) return null;

            if (MFSValue.Type.Equals(Controls.MFS.MFSItemsFactory.MFSItemName))
                return " ([GOODS_NAME] like " + StringForSQL(FormatValueForLike(MFSValue.Value)) + ") ";
            // The first two characters of the entered code are dropped before matching MNEMOCODE;
            // a shorter value leaves nothing to match and so matches every code.
            if (MFSValue.Type.Equals(Controls.MFS.MFSItemsFactory.MFSItemCode))
                return " (ID_GOODS IN (SELECT DISTINCT G.ID_GOODS FROM GOODS G WHERE (G.[MNEMOCODE] like " + StringForSQL(FormatValueForLike(MFSValue.Value.Substring(Math.Min(2, MFSValue.Value.Length)))) + "))) ";
            if (MFSValue.Type.Equals(Controls.MFS.MFSItemsFactory.MFSItemInnerBarcode))
                return " (ID_GOODS IN (SELECT DISTINCT L.ID_GOODS FROM MV_LOT L WHERE (L.[INTERNAL_BARCODE] like " + StringForSQL(FormatValueForLike(MFSValue.Value)) + "))) ";
            if (MFSValue.Type.Equals(Controls.MFS.MFSItemsFactory.MFSItemOuterBarcode))
                return " (ID_GOODS IN (SELECT DISTINCT B.ID_GOODS FROM BAR_CODE B WHERE (B.[CODE] like " + StringForSQL(FormatValueForLike(MFSValue.Value)) + "))) ";
            // Price is not a pure read. The entered text is parsed to decimal and rewritten into
            // MFSValue.Value in the SqlNumber form, with 2 passed as the precision. A change event
            // is then raised, so listeners see the normalised text.
            if (MFSValue.Type.Equals(Controls.MFS.MFSItemsFactory.MFSItemPrice))
            {
                decimal tPrice = MetaData.Utils.GetDecimal(MFSValue.Value);
                String stPrice = MetaData.Utils.SqlNumber(tPrice, 2);
                MFSValue.Value = stPrice;
                if (StockFilterValueChanged != null)
                    StockFilterValueChanged(this, new StockFilterValueChangedEventArgs(MFSValue,
                        EStockFilterMnemocode.MFSFilter, EDictValueMnemocode.Empty));

                // The normalised number is placed in the SQL unquoted and cast to MONEY for
                // comparison with PRICE_SAL.
                return " (ID_GOODS IN (SELECT DISTINCT L.ID_GOODS FROM MV_LOT L WHERE (L.[PRICE_SAL] = CAST(" + stPrice + " AS MONEY)))) ";
            }
            if (MFSValue.Type.Equals(MFSItemSeries))
                return " (ID_GOODS IN (SELECT DISTINCT L.ID_GOODS FROM MV_LOT L WHERE (L.[SERIES_NUMBER] like " + StringForSQL(FormatValueForLike(MFSValue.Value)) + "))) ";
            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds a quoted eight-digit yyyymmdd literal by zero-padding each part; year 7, month 3,
        /// day 5 gives '00070305'. The time of day is ignored.
        /// </summary>
        private String GetSQLDateTimeString(DateTime pDate)
        {
            String stDateTime = "'" + FillString("0", pDate.Year.ToString(), 4, EDirection.Begin) +
                                FillString("0", pDate.Month.ToString(), 2, EDirection.Begin) +
                                FillString("0", pDate.Day.ToString(), 2, EDirection.Begin) + "'";
            return stDateTime;
        }

        /// <summary>
        /// Prepends (Begin) or appends (End) pChars until the length reaches pTotalLength; for
        /// example "0", "3", 2, Begin gives "03". A value already at or past the length, or a
        /// non-positive length, comes back unchanged. A multi-character pChars can overshoot the
        /// length.
        /// </summary>
        private String FillString(String pChars, String pValue, int pTotalLength, EDirection pDirection)
        {
            String stFillString = pValue;
            if (pTotalLength > 0)
                while (stFillString.Length < pTotalLength)
                {
                    switch (pDirection)
                    {
                        case EDirection.Begin:
                            stFillString = pChars + stFillString;
                            break;
                        case EDirection.End:
                            stFillString = stFillString + pChars;
                            break;
                        default:
                            throw new Exception("Неизвестный тип направления!");
                    }
                }
            return stFillString;
        }

        private bool ValueIsNull(Object pValue)
        {
            if (pValue.GetType() == typeof(String))
                return ((String)pValue == null || (String)pValue == String.Empty);
            if (pValue.GetType() == typeof(long))
                return ((long)pValue == 0);
            if (pValue.GetType() == typeof(EStockFilterMnemocode))
                return ((ETypeOperation)pValue == ETypeOperation.Empty);
            return false;
        }

        /// <summary>
        /// Null or empty input becomes "%", which matches any non-null column value. With IsByEntry
        /// on, "abc" becomes "%abc%"; with it off, "abc%", a prefix match. Existing leading or
        /// trailing % signs are not doubled.
        /// </summary>
        private String FormatValueForLike(String pValue)
        {
            if (pValue == null) return "%";
            String stValue = pValue;
            if (stValue == String.Empty) return "%";
            if (IsByEntry)
                if (stValue[0] != '%') stValue = '%' + stValue;
            if (stValue[stValue.Length - 1] != '%') stValue = stValue + '%';
            return stValue;
        }

        /// <summary>
        /// Wraps the text in single quotes and doubles each embedded quote, so it's becomes 'it''s'
        /// and stays one SQL string literal.
        /// </summary>
        private String StringForSQL(String pValue)
        {
            return "'" + pValue.Replace("'", "''") + "'";
        }

        private String GetLogicOperand()
        {
            return String.Empty;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets the filter for a MultiFilterString. The MFS value is cleared without a
        /// notification, while the dates and operation go through their setters, each raising
        /// StockFilterValueChanged. IsByEntry is left as it was, and the control receives the items
        /// in the order added here.
        /// </summary>
        public void Init(ref Controls.MFS.MultiFilterString pMFS)
        {
            mMFSValue.Clear();
            DateFrom = MetaData.Utils.GetDate(System.DateTime.Now);
            DateTo = MetaData.Utils.GetDate(System.DateTime.Now);
            TypeOperation = ETypeOperation.Empty;
            BindingList<MFSItem> items = new BindingList<MFSItem>();
            items.Add(Controls.MFS.MFSItemsFactory.MFSItemCode);
            items.Add(Controls.MFS.MFSItemsFactory.MFSItemPrice);
            items.Add(Controls.MFS.MFSItemsFactory.MFSItemInnerBarcode);
            items.Add(Controls.MFS.MFSItemsFactory.MFSItemOuterBarcode);
            items.Add(Controls.MFS.MFSItemsFactory.MFSItemName);
            items.Add(MFSItemSeries);
            pMFS.Items = items;
        }

        /// <summary>
        /// Maps the enum to the same item objects that Init offers and GetMFSFilterString
        /// recognises; an unmatched value yields MFSItem.Empty.
        /// </summary>
        public MFSItem GetMFSItem(EStockFilterMFSItems pType)
        {
            switch (pType)
            {
                case EStockFilterMFSItems.GoodsName:
                    return Controls.MFS.MFSItemsFactory.MFSItemName;
                case EStockFilterMFSItems.GoodsCode:
                    return Controls.MFS.MFSItemsFactory.MFSItemCode;
                case EStockFilterMFSItems.InnerBarcode:
                    return Controls.MFS.MFSItemsFactory.MFSItemInnerBarcode;
                case EStockFilterMFSItems.OuterBarcode:
                    return Controls.MFS.MFSItemsFactory.MFSItemOuterBarcode;
                case EStockFilterMFSItems.Price:
                    return Controls.MFS.MFSItemsFactory.MFSItemPrice;
                case EStockFilterMFSItems.Series:
                    return MFSItemSeries;
            }
            return MFSItem.Empty;
        }

        /// <summary>
        /// Builds a new MFS value marked as not automatic and assigns it through the MFSValue
        /// setter. That raises one change event and replaces the previous value object rather than
        /// modifying it. An unmatched type calls Clear on the new value after pValue was stored in
        /// it.
        /// </summary>
        public void SetMFSItem(EStockFilterMFSItems pType, String pValue)
        {
            MFSValueType tMFSValue = new MFSValueType();
            tMFSValue.IsAuto = false;
            tMFSValue.Value = pValue;
            switch (pType)
            {
                case EStockFilterMFSItems.GoodsName:
                    tMFSValue.Type = Controls.MFS.MFSItemsFactory.MFSItemName;
                    break;
                case EStockFilterMFSItems.GoodsCode:
                    tMFSValue.Type = Controls.MFS.MFSItemsFactory.MFSItemCode;
                    break;
                case EStockFilterMFSItems.InnerBarcode:
                    tMFSValue.Type = Controls.MFS.MFSItemsFactory.MFSItemInnerBarcode;
                    break;
                case EStockFilterMFSItems.OuterBarcode:
                    tMFSValue.Type = Controls.MFS.MFSItemsFactory.MFSItemOuterBarcode;
                    break;
                case EStockFilterMFSItems.Price:
                    tMFSValue.Type = Controls.MFS.MFSItemsFactory.MFSItemPrice;
                    break;
                case EStockFilterMFSItems.Series:
                    tMFSValue.Type = MFSItemSeries;
                    break;
                default:
                    tMFSValue.Clear();
                    break;
            }
            MFSValue = tMFSValue;
        }
        #endregion
    }
}
