/*
 * A generic modal dialog that edits a copy of a T in a PropertyGrid, so the caller's object stays
 * untouched until the caller takes Value. Init must be called before the form is shown; until then
 * Value is default(T) and the grid is empty.
 */
using System.Reflection;
using System.Windows.Forms;

namespace ralraRex.GenericInvoiceLoader.Controls
{
    /// <summary>
    /// Окно правки настройки поля, блока или коллекции: правится копия (Init), по ОК она - в Value.
    /// </summary>
    public class MappingControl<T> : Form where T : new()
    {
        private readonly PropertyGrid propertyGrid;
        private T value;

        public MappingControl()
        {
            Text = "Настройка";
            Width = 400;
            Height = 300;
            StartPosition = FormStartPosition.CenterParent;
            propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            // RightToLeft flow puts Cancel, added first, at the right edge with OK to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var bOk = new Button { Text = "ОК", DialogResult = DialogResult.OK };
            buttons.Controls.Add(bCancel);
            buttons.Controls.Add(bOk);
            AcceptButton = bOk;
            CancelButton = bCancel;
            Controls.Add(propertyGrid);
            Controls.Add(buttons);
        }

        public T Value
        {
            // Returns the copy whatever the dialog result; the ShowDialog result decides whether
            // the caller uses it.
            get { return value; }
        }

        public void Init(T source)
        {
            // Only public instance properties that have both a getter and a setter and no index
            // are copied. The copy is shallow, so reference-typed values are shared with source. A
            // null source yields a fresh new T.
            value = new T();
            if (source != null)
            {
                foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                        property.SetValue(value, property.GetValue(source, null), null);
                }
            }
            propertyGrid.SelectedObject = value;
        }
    }
}
