using System;
using System.ComponentModel;

namespace ralraRex.MetaData.Core.MFS
{
    /// <summary>
    /// Значение мульти фильтр строки: текст, его вид и признак автоматического выбора вида.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MFSValueType
    {
        private string value;
        private MFSItem type;
        private bool isAuto;

        public MFSValueType()
        {
        }

        public MFSValueType(string pValue, MFSItem pType, bool pIsAuto)
        {
            value = pValue;
            type = pType;
            isAuto = pIsAuto;
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public MFSItem Type
        {
            get { return type; }
            set { type = value; }
        }

        public bool IsAuto
        {
            get { return isAuto; }
            set { isAuto = value; }
        }

        /// <summary>
        /// Сбрасывает значение: без текста и вида, с автоматическим выбором вида.
        /// </summary>
        public void Clear()
        {
            value = null;
            type = null;
            isAuto = true;
        }
    }
}
