/*
 * Holds six on/off switches that decide which context-menu items a grid offers: add, edit, copy,
 * mark as deleted, restore and refresh all. The expandable type converter lets a property grid
 * show them as one nested object with a described field per switch. Switches can be set one at a
 * time, all together through SetAll, or in groups through SetValuesByBitMask, which maps each of
 * six low bits to one switch. The class only stores these values and builds no menu itself.
 */
using ralraRex.Controls.NewControls;
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using System.Windows.Forms.Design;
using ralraRex.MetaData.Client;
using ralraRex.MetaData;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace ralraRex.Controls.NewControls
{
    /// <summary>
    /// Элементы контекстного меню
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DataGridViewMenuItems
    {
 
        /// <summary>
        /// Every flag starts true except _refreshAllRow, which defaults to false, so a new instance
        /// offers every item except refresh-all.
        /// </summary>
        private bool _addRow = true;
        private bool _editRow = true;
        private bool _copyRow = true;
        private bool _delRow = true;
        private bool _restoreRow = true;
        private bool _refreshAllRow;

        [Description("Элемент меню - \"Добавить\"")]
        public bool AllowAddRowItem
        {
            get { return _addRow; }
            set { _addRow = value; }
        }

        [Description("Элемент меню - \"Исправить\"")]
        public bool AllowEditRowItem
        {
            get { return _editRow; }
            set { _editRow = value; }
        }

        [Description("Элемент меню - \"Размножить\"")]
        public bool AllowCopyRowItem
        {
            get { return _copyRow; }
            set { _copyRow = value; }
        }

        [Description("Элемент меню - \"Пометить как удалённый\"")]
        public bool AllowDeleteRowItem
        {
            get { return _delRow; }
            set { _delRow = value; }
        }

        [Description("Элемент меню - \"Восстановить\"")]
        public bool AllowRestoreRowItem
        {
            get { return _restoreRow; }
            set { _restoreRow = value; }
        }

        [Description("Элемент меню - \"Обновить все элементы\"")]
        public bool AllowRefreshAllRowItem
        {
            get { return _refreshAllRow; }
            set { _refreshAllRow = value; }
        }

        /// <summary>
        /// Overwrites all six flags with the same value, whatever they held before.
        /// </summary>
        public void SetAll(bool pIsTrue)
        {
            AllowAddRowItem = pIsTrue;
            AllowCopyRowItem = pIsTrue;
            AllowDeleteRowItem = pIsTrue;
            AllowEditRowItem = pIsTrue;
            AllowRefreshAllRowItem = pIsTrue;
            AllowRestoreRowItem = pIsTrue;
        }

        /// <summary>
        /// Установить значения элементов по битовой маске
        /// </summary>
        /// <param name="pMask"></param>
        /// <param name="pIsTrue"></param>
        public void SetValuesByBitMask(long pMask, bool pIsTrue)
        {
            // A negative mask throws before any flag is touched, so a failed call leaves the
            // object unchanged.
            if (pMask < 0)
            {
                throw new Exception("Не верное значение маски!");
            }

            // Each bit selects one flag: 1 add, 2 edit, 4 copy, 8 delete, 16 restore, 32
            // refresh-all. Selected flags take pIsTrue, and flags whose bit is clear keep their
            // value. For example, mask 5 (1+4) with false turns off add and copy only. Bits above
            // 32 are ignored.
            if ((pMask & 1) > 0)
            {
                AllowAddRowItem = pIsTrue;
            }
            if ((pMask & 2) > 0)
            {
                AllowEditRowItem = pIsTrue;
            }
            if ((pMask & 4) > 0)
            {
                AllowCopyRowItem = pIsTrue;
            }
            if ((pMask & 8) > 0)
            {
                AllowDeleteRowItem = pIsTrue;
            }
            if ((pMask & 16) > 0)
            {
                AllowRestoreRowItem = pIsTrue;
            }
            if ((pMask & 32) > 0)
            {
                AllowRefreshAllRowItem = pIsTrue;
            }
        }
        
    }
}
