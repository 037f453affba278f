/*
 * Lets the user pick a setting value from a fixed list. The list is rebuilt from the setting's
 * ComboValues2 each time a setting is loaded, and the chosen string goes to both VALUE and
 * DISPLAY_VALUE.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Выбор значения из списка ComboValues свойств настройки.
    /// </summary>
    public class UCSysOptonCombo : UserControl, ISysOptionEditor
    {
        private ComboBox cbValue;

        public UCSysOptonCombo()
        {
            cbValue = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(3, 3), Size = new Size(250, 21), Name = "cbValue" };
            Controls.Add(cbValue);
            Name = "UCSysOptonCombo";
            Size = new Size(300, 30);
        }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Object2Control(SYS_OPTION item)
        {
            // The list is cleared first so that loading another setting doesn't append to the
            // previous list.
            cbValue.Items.Clear();
            foreach (string value in item.Property.ComboValues2)
                cbValue.Items.Add(value);
            // Matching is by string equality. A stored value that is not in the list leaves
            // nothing selected, and Control2Object then keeps the stored value.
            cbValue.SelectedItem = item.VALUE;
        }

        public void Control2Object(SYS_OPTION item)
        {
            // Без выбора значение настройки не меняется.
            if (cbValue.SelectedItem == null)
                return;
            item.VALUE = (string)cbValue.SelectedItem;
            item.DISPLAY_VALUE = item.VALUE;
        }
    }
}
