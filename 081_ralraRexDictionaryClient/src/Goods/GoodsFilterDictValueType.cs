/*
 * Holds one dictionary reference used by a goods filter as a name and a numeric ID, and reports
 * edits to either through GoodsFilterDictValueChanged with a DictValueChangedEventArgs that names
 * the field. Setting Name or ID through its property stores the value first and then raises the
 * event. The constructors and Clear write the fields directly, so they raise nothing.
 * GoodsFilterValuesType subscribes to this event, and in its WHERE building an ID of 0 means no ID
 * is chosen, so the name is used instead.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.Goods
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GoodsFilterDictValueType
    {
        /// <summary>
        /// Событие изменения значений.
        /// </summary>
        public event GoodsFilterDictValueChangedEventHandler GoodsFilterDictValueChanged;
	    /// <summary>
        /// Обработчик событий.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
		public delegate void GoodsFilterDictValueChangedEventHandler(object sender, DictValueChangedEventArgs e);

        /// <summary>
        /// Наименование.
        /// </summary>
        private string mName = string.Empty;

        /// <summary>
        /// Наименование.
        /// </summary>
        [Category("Value")]
        [DefaultValue("")]
        [Browsable(true)]
        [Description("Наименование")]
        public string Name
        {
            get { return mName; }
            set 
            { 
                mName = value;
                // The event fires on every set, even when the value is unchanged; with no
                // subscriber the set only stores the value.
                if (GoodsFilterDictValueChanged != null)
                {
                    GoodsFilterDictValueChanged(this, new DictValueChangedEventArgs (value, EDictValueMnemocode.Name));
                }
            }
        }

        /// <summary>
        /// Код.
        /// </summary>
        private long mID;

        /// <summary>
        /// Идентификатор.
        /// </summary>
        [Category("Value")]
        [Browsable(true)]
        [DefaultValue(0L)]
        [Description("Идентификатор")]
        public long ID
        {
            get { return mID; }
            set 
            {
                mID = value;
                if (GoodsFilterDictValueChanged != null)
                {
                    GoodsFilterDictValueChanged(this, new DictValueChangedEventArgs(value, EDictValueMnemocode.ID));
                }
            }
        }

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public GoodsFilterDictValueType()
        {
            Clear();
        }

        /// <summary>
        /// Конструктор с параметрами.
        /// </summary>
        public GoodsFilterDictValueType(string pName, long pID)
            : this()
        {
            // The fields are assigned directly after this() has cleared them, so building an
            // instance raises no event.
            mName = pName;
            mID = pID;
        }

        /// <summary>
        /// Очистить.
        /// </summary>
        public void Clear()
        {
            // Clear bypasses the setters as well, so resetting to an empty name and ID 0 notifies
            // no subscriber.
            mName = string.Empty;
            mID = 0;
        }
    }
}
