// Stand-in for DevExpress.Utils.Controls.BaseOptions: the base of the option groups of the controls;
// it tells the owning control when an option changes so that the control applies it.
using System;

namespace DevExpress.Utils.Controls
{
    public class BaseOptions
    {
        internal event EventHandler Changed;

        protected void Set<T>(ref T field, T value)
        {
            if (Equals(field, value)) return;
            field = value;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
