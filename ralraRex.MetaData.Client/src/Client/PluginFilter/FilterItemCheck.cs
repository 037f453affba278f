/*
 * A filter condition shown as a check box captioned with the condition text. Applying it writes 1
 * or 0 into the named grid parameter, and clearing it unchecks the box.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client.PluginFilter
{
    /// <summary>
    /// Условие-флажок: параметр получает 1 или 0.
    /// </summary>
    public class FilterItemCheck : IFilterItem
    {
        private readonly CheckBox checkBox = new CheckBox { AutoSize = true };
        private readonly string parameter;

        public FilterItemCheck(string text, string parameter)
        {
            Text = text;
            checkBox.Text = text;
            this.parameter = parameter;
        }

        public string Text { get; private set; }

        public Control Control
        {
            get { return checkBox; }
        }

        public void Apply(IGridController grid)
        {
            // An unchecked box still sends 0, never null, so the parameter is always set.
            grid.SetParameterValue(parameter, checkBox.Checked ? 1 : 0);
        }

        public void Clear()
        {
            checkBox.Checked = false;
        }
    }
}
