/*
 * Edits the list of values for an "in list" or "not in list" condition. Initialize binds the
 * dictionary selector to the parameter's plugin code and loads the starting values. The Add button
 * moves the selector's current value into the list, and the Remove button deletes the highlighted
 * rows. AddValue is the single entry point for both paths and keeps Guids unique, while GetValues
 * and Validate read the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// Редактор списка значений условия (операторы "в списке" / "не в списке"): значение
    /// выбирается из справочника параметра и добавляется в список; выбранные строки удаляются.
    /// </summary>
    public class MultiValueEditor : UserControl
    {
        private readonly MetaPluginDictionarySelectControl _selector = new MetaPluginDictionarySelectControl();
        private readonly Button _btnAdd = new Button { Text = "Добавить" };
        private readonly Button _btnRemove = new Button { Text = "Удалить" };
        private readonly ListBox _list = new ListBox { SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };

        public MultiValueEditor()
        {
            _btnAdd.Dock = DockStyle.Right;
            _btnRemove.Dock = DockStyle.Right;
            _selector.Dock = DockStyle.Fill;
            // WinForms docks controls in reverse order of adding, so the controls added last take
            // their edge first. The remove button therefore sits at the far right with the add
            // button to its left, and the selector fills what is left. Likewise the top panel
            // claims its strip before the list fills the rest.
            var top = new Panel { Dock = DockStyle.Top, Height = 23 };
            top.Controls.Add(_selector);
            top.Controls.Add(_btnAdd);
            top.Controls.Add(_btnRemove);
            _list.Dock = DockStyle.Fill;
            Controls.Add(_list);
            Controls.Add(top);

            _btnAdd.Click += (sender, e) => AddSelected();
            _btnRemove.Click += (sender, e) => RemoveSelected();
        }

        /// <summary>
        /// Справочник берется из параметра условия; список заполняется переданными значениями.
        /// </summary>
        public void Initialize(PRICING_CONDITION_PARAM parameter, IEnumerable<DataRowItem> values)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }
            // The mnemocode is set before values are loaded, which ties the selector to the
            // parameter's dictionary. Earlier list contents are dropped so the control can be
            // initialized again.
            _selector.PluginMnemocode = parameter.GetPluginCode();
            _list.Items.Clear();
            // Values go through AddValue, so duplicates in the input collapse to the first
            // occurrence.
            foreach (DataRowItem item in values)
            {
                AddValue(item);
            }
        }

        /// <summary>
        /// Добавляет значение, если значения с тем же Guid в списке еще нет.
        /// </summary>
        public bool AddValue(DataRowItem item)
        {
            // Uniqueness is by Guid only. Two items with the same Guid but different text count as
            // one, and so do any two items with an empty Guid.
            if (item == null || GetValues().Any(v => v.Guid == item.Guid))
            {
                return false;
            }
            _list.Items.Add(item);
            return true;
        }

        public IEnumerable<DataRowItem> GetValues()
        {
            // ToList returns a snapshot, so callers can keep or change it without touching the
            // ListBox.
            return _list.Items.Cast<DataRowItem>().ToList();
        }

        /// <summary>
        /// Список должен содержать хотя бы одно значение.
        /// </summary>
        public bool Validate(out string message, out Control control)
        {
            if (_list.Items.Count == 0)
            {
                message = "Не выбрано ни одного значения";
                // The selector is returned as the control to focus, since that is where the user
                // adds a value.
                control = _selector;
                return false;
            }
            message = null;
            control = null;
            return true;
        }

        private void AddSelected()
        {
            if (MetaPluginDictionarySelectControl.ValueIsNullOrEmpty(_selector.Value))
            {
                return;
            }
            AddValue(_selector.Value);
            // The selector is cleared even when AddValue rejects a duplicate.
            _selector.Clear();
        }

        private void RemoveSelected()
        {
            // The selected items are copied first because removing from Items would change
            // SelectedItems while it is being enumerated.
            foreach (DataRowItem item in _list.SelectedItems.Cast<DataRowItem>().ToList())
            {
                _list.Items.Remove(item);
            }
        }
    }
}
