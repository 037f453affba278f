using System;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Attributes
{
    /// <summary>
    /// Клавиши и модификаторы сочетания действия (значения - как у Keys).
    /// </summary>
    [Flags]
    public enum Key
    {
        E = Keys.E,
        X = Keys.X,
        Shift = Keys.Shift,
        Control = Keys.Control
    }
}
