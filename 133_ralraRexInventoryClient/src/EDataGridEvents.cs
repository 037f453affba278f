/*
 * Immutable event-argument types for grid events. One carries a cell value, its row index and the
 * DataGridView error context of a formatting step. The other two carry a stock row's index, its
 * goods, lot and scaling-ratio ids and its remaining quantity. Values are fixed in the
 * constructors and only exposed through getters, so handlers cannot change them. The selecting
 * variant derives from CancelEventArgs, so a handler can set Cancel before the selection is taken,
 * while the selected variant only reports it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ralraRex.Inventory.Client
{
    /// <summary>
    /// Generic class for event args with additional parameters of 
    /// formatting event
    /// </summary>
    public class FormattingEventAgrs : EventArgs
    {        
        /// <summary>
        /// Flags from DataGridViewDataErrorContexts, such as Formatting or Display, telling which
        /// grid step produced the value.
        /// </summary>
        private DataGridViewDataErrorContexts _context;
        
        private int _rowIndex;
        
        private object _value;
        
        /// <summary>
        /// All three values are stored as given, with no range check, so a negative row index
        /// passes through unchanged.
        /// </summary>
        public FormattingEventAgrs(object value, int rowIndex, DataGridViewDataErrorContexts context)
        {
            _value = value;
            _rowIndex = rowIndex;
            _context = context;
        }

        public object Value
        {
            get
            {
                return _value;
            }
        }

        public int RowIndex
        {
            get
            {
                return _rowIndex;
            }
        }

        public DataGridViewDataErrorContexts Context
        {
            get
            {
                return _context;
            }
        }
    }

    /// <summary>
    /// Same payload as StockSelectingEventArgs, but not cancelable.
    /// </summary>
    public class StockSelectedEventArgs : EventArgs
    {
        private long _idGoods;

        private long _idLot;

        private long _idScalingRatio;

        private int _rowIndex;

        private decimal _remains;
        
        /// <summary>
        /// Leaves every field at its default: row index 0, all ids 0 and remains 0, which a handler
        /// cannot tell apart from a real first row.
        /// </summary>
        public StockSelectedEventArgs()
        {
        }

        public StockSelectedEventArgs(int rowIndex, long idGoods, long idLot, long idScalingRatio, decimal remains)
        {
            _rowIndex = rowIndex;
            _idGoods = idGoods;
            _idLot = idLot;
            _idScalingRatio = idScalingRatio;
            _remains = remains;
        }

        public int RowIndex
        {
            get
            {
                return _rowIndex;
            }
        }

        public long IdGoods
        {
            get
            {
                return _idGoods;
            }
        }

        public long IdLot
        {
            get
            {
                return _idLot;
            }
        }

        public long IdScalingRatio
        {
            get
            {
                return _idScalingRatio;
            }
        }

        public decimal Remains
        {
            get
            {
                return _remains;
            }
        }
    }

    /// <summary>
    /// Inherits Cancel from CancelEventArgs, so whoever raises the event can read it after the
    /// handlers run and skip the selection.
    /// </summary>
    public class StockSelectingEventArgs : CancelEventArgs
    {
        private long _idGoods;

        private long _idLot;

        private long _idScalingRatio;

        private int _rowIndex;

        private decimal _remains;

        /// <summary>
        /// Leaves Cancel false and the row index, all ids and the remains at zero.
        /// </summary>
        public StockSelectingEventArgs()
        {
        }

        public StockSelectingEventArgs(int rowIndex, long idGoods, long idLot, long idScalingRatio, decimal remains)
        {
            _rowIndex = rowIndex;
            _idGoods = idGoods;
            _idLot = idLot;
            _idScalingRatio = idScalingRatio;
            _remains = remains;
        }

        public int RowIndex
        {
            get
            {
                return _rowIndex;
            }
        }

        public long IdGoods
        {
            get
            {
                return _idGoods;
            }
        }

        public long IdLot
        {
            get
            {
                return _idLot;
            }
        }

        public long IdScalingRatio
        {
            get
            {
                return _idScalingRatio;
            }
        }

        public decimal Remains
        {
            get
            {
                return _remains;
            }
        }
    }
}
