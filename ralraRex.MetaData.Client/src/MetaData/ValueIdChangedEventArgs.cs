/*
 * Carries the new identifier of an event raised when the selected value changes; the value is set
 * once in the constructor.
 */
using System;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Выбранный идентификатор сменился.
    /// </summary>
    public class ValueIdChangedEventArgs : EventArgs
    {
        public ValueIdChangedEventArgs(long valueId)
        {
            ValueId = valueId;
        }

        public long ValueId { get; private set; }
    }
}
