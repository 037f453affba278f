using System;
using System.ComponentModel;
using ralraRex.MetaData.Core.MFS;

namespace ralraRex.Controls.NewControls.MFS
{
    /// <summary>
    /// Параметры события выбора мульти фильтр строки (MFS)
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SelectedMFSItemChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Тип MFS
        /// </summary>
        private MFSValueType mValue;

        /// <summary>
        /// Тип MFS
        /// </summary>
        public MFSValueType Value
        {
            get { return this.mValue; }
            set { this.mValue = value; }
        }
        
        #region Констркутоуры
        
        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="pValue">Значение</param>
        public SelectedMFSItemChangedEventArgs(MFSValueType pValue)
        {
            // Holds the snapshot taken at raise time; later edits to the control do not change it.
            this.mValue = pValue;
        }

        #endregion Конструкторы
    }
}
