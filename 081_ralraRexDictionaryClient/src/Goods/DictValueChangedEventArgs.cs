/*
 * Carries one changed field of a dictionary reference value. It holds the new value as an object
 * and an EDictValueMnemocode that says which field it was. GoodsFilterDictValueType creates it in
 * its setters, and GoodsFilterValuesType reads both properties to pass the change on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.Goods
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DictValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Значение.
        /// </summary>
        private object mValue;

        /// <summary>
        /// Значение.
        /// </summary>
        public object Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        /// <summary>
        /// Мнемокод.
        /// </summary>
        private EDictValueMnemocode mMnemocode;

        /// <summary>
        /// Мнемокод.
        /// </summary>
        public EDictValueMnemocode Mnemocode
        {
            get { return mMnemocode; }
            set { mMnemocode = value; }
        }

        /// <summary>
        /// Конструктор с параметрами.
        /// </summary>
        public DictValueChangedEventArgs(object pValue, EDictValueMnemocode pMnemocode)
        {
            // The value is stored as given: a boxed long for an ID change, or the string, possibly
            // null, for a Name change.
            mValue = pValue;
            mMnemocode = pMnemocode;
        }
    }
}
