/*
 * Carries change notifications for dictionary filter values. StockFilterDictValueType holds a name
 * and a numeric identifier and raises StockFilterDictValueChanged from each property setter,
 * passing a DictValueChangedEventArgs that says which field changed.
 * StockFilterValueChangedEventArgs carries a stock filter mnemocode next to the dictionary one.
 * Constructors and Clear write the fields directly, so they never raise the event.
 */
using System;
using System.ComponentModel;

namespace ralraRex.Client.Core.MetaComponents
{
    /// <summary>
    /// Свойства словарного значения из фильтра
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DictValueChangedEventArgs : EventArgs
    {
        #region Fields
        private Object mValue;
        private EDictValueMnemocode mMnemocode;
        #endregion

        #region Properties
        /// <summary>
        /// When raised by StockFilterDictValueType, this holds a string for a Name change and a
        /// boxed long for an ID change. Handlers read it by the mnemocode.
        /// </summary>
        public Object Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public EDictValueMnemocode Mnemocode
        {
            get { return mMnemocode; }
            set { mMnemocode = value; }
        }
        #endregion

        #region Constructors
        public DictValueChangedEventArgs(Object pValue, EDictValueMnemocode pMnemocode)
        {
            mValue = pValue;
            mMnemocode = pMnemocode;
        }
        #endregion
    }

    /// <summary>
    /// Свойства словарного значения (например, Номенклатура - <c>Тетрадь</c>).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StockFilterValueChangedEventArgs : EventArgs
    {
        #region Fields
        private Object mValue;
        private EDictValueMnemocode mDictMnemocode;
        private EStockFilterMnemocode mMnemocode;
        #endregion

        #region Properties
        public Object Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public EStockFilterMnemocode Mnemocode
        {
            get { return mMnemocode; }
            set { mMnemocode = value; }
        }

        public EDictValueMnemocode DictMnemocode
        {
            get { return mDictMnemocode; }
            set { mDictMnemocode = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The filter mnemocode comes before the dictionary mnemocode here, which is the reverse of
        /// the field order, so callers must pass them in this order.
        /// </summary>
        public StockFilterValueChangedEventArgs(Object pValue, EStockFilterMnemocode pMnemocode,
            EDictValueMnemocode pDictMnemocode)
        {
            mValue = pValue;
            mMnemocode = pMnemocode;
            mDictMnemocode = pDictMnemocode;
        }
        #endregion
    }

    /// <summary>
    /// Словарные значения (например, Номенклатура - <c>Тетрадь</c>).
    /// Используется в <see cref="ralraRex.MetaData.Client.StockFilter"/>.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StockFilterDictValueType
    {
        #region Нанестись на события
        /// <summary>
        /// событие, указывающее что один из элементов фильтра изменил свое состояние
        /// </summary>
        public delegate void StockFilterDictValueChangedEventHandler(Object sender, DictValueChangedEventArgs e);
        /// <summary>
        /// Raised after the backing field is updated, so a handler that reads Name or ID sees the
        /// new value.
        /// </summary>
        public event StockFilterDictValueChangedEventHandler StockFilterDictValueChanged;
        #endregion

        #region Fields
        private string mName = string.Empty;
        private long mID;
        #endregion

        #region Properties
        /// <summary>
        /// DefaultValue matches what Clear sets, so a property grid shows a cleared value as
        /// default.
        /// </summary>
        [Browsable(true)]
        [Description("Наименование")]
        [DefaultValue("")]
        [Category("Value")]
        public string Name
        {
            get { return mName; }
            // Fires on every assignment, even when the value is unchanged. The null check skips
            // raising when nothing has subscribed.
            set
            {
                mName = value;
                if (StockFilterDictValueChanged != null)
                    this.StockFilterDictValueChanged(this, new DictValueChangedEventArgs(value,
                        EDictValueMnemocode.Name));
            }
        }

        [Browsable(true)]
        [DefaultValue(0L)]
        [Category("Value")]
        [Description("Идентификатор")]
        public long ID
        {
            get { return mID; }
            // Same pattern as Name: the field is stored first, then the event reports the new long
            // value with the ID mnemocode.
            set
            {
                mID = value;
                if (StockFilterDictValueChanged != null)
                    this.StockFilterDictValueChanged(this, new DictValueChangedEventArgs(value,
                        EDictValueMnemocode.ID));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Resets to an empty name and zero ID. No handler can be attached yet, so no event is
        /// raised.
        /// </summary>
        public StockFilterDictValueType()
        {
            Clear();
        }

        /// <summary>
        /// Chains to the parameterless constructor and then overwrites what Clear set. A null pName
        /// is stored as is, and subscribers are not notified.
        /// </summary>
        public StockFilterDictValueType(string pName, long pID)
            : this()
        {
            mName = pName;
            mID = pID;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Writes the fields directly rather than through the properties, so clearing is silent to
        /// subscribers.
        /// </summary>
        public void Clear()
        {
            mName = string.Empty;
            mID = 0L;
        }
        #endregion
    }
}
