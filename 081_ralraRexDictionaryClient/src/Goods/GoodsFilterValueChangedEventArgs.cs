/*
 * Describes one change inside a goods filter for GoodsFilterValuesType's GoodsFilterValueChanged
 * event. It holds the new value, the filter field as an EGoodsFilterMnemocode and, for the
 * dictionary fields, which inner part changed as an EDictValueMnemocode. A direct scalar change
 * carries EDictValueMnemocode.Empty as its third part. A producer name edit arrives as Producer
 * plus Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.Goods
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GoodsFilterValueChangedEventArgs : EventArgs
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
        private EGoodsFilterMnemocode mMnemocode;

        /// <summary>
        /// Мнемокод.
        /// </summary>
        public EGoodsFilterMnemocode Mnemocode
        {
            get { return mMnemocode; }
            set { mMnemocode = value; }
        }

        /// <summary>
        /// Поле.
        /// </summary>
        private EDictValueMnemocode mDictMnemocode;

        /// <summary>
        /// Поле.
        /// </summary>
        public EDictValueMnemocode DictMnemocode
        {
            get { return mDictMnemocode; }
            set { mDictMnemocode = value; }
        }

        /// <summary>
        /// Конструктор с параметрами.
        /// </summary>
        public GoodsFilterValueChangedEventArgs(object pValue, EGoodsFilterMnemocode pMnemocode, EDictValueMnemocode pDictMnemocode)
        {
            // The value keeps the sender's type: a string or bool for scalar fields, or the string
            // or boxed long relayed from a dictionary value.
            mValue = pValue;
            mMnemocode = pMnemocode;
            mDictMnemocode = pDictMnemocode;
        }
    }
}
