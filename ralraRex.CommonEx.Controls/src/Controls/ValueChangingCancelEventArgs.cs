using System.ComponentModel;
using ralraRex.MetaData.Client;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Значение поля выбора вот-вот сменится на Value; Cancel оставляет прежнее.
    /// </summary>
    public class ValueChangingCancelEventArgs : CancelEventArgs
    {
        public ValueChangingCancelEventArgs(DataRowItem value)
        {
            Value = value;
        }

        /// <summary>
        /// Новое значение; null - поле очищается.
        /// </summary>
        public DataRowItem Value { get; private set; }
    }

    public delegate void ValueChangingEventHandler(object sender, ValueChangingCancelEventArgs e);
}
