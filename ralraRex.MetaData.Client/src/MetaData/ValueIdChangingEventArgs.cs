using System.ComponentModel;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Выбранный идентификатор меняется (Cancel - отменить смену).
    /// </summary>
    public class ValueIdChangingEventArgs : CancelEventArgs
    {
        public ValueIdChangingEventArgs(long valueId)
        {
            ValueId = valueId;
        }

        /// <summary>Новый идентификатор.</summary>
        public long ValueId { get; private set; }
    }
}
