using System;

namespace ralraRex.MetaData.Core.MFS
{
    /// <summary>
    /// Изменился признак автоматического выбора вида значения.
    /// </summary>
    public class AllowAutoSelectionItemEventArgs : EventArgs
    {
        private readonly bool value;

        public AllowAutoSelectionItemEventArgs(bool value)
        {
            this.value = value;
        }

        /// <summary>
        /// Новое значение признака.
        /// </summary>
        public bool Value
        {
            get { return value; }
        }
    }
}
