using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core.MFS
{
    /// <summary>
    /// Виды значений мульти фильтр строки, показанные в выпадающем списке. В автоматическом
    /// режиме вид выбирается по значению: первый вид, который принимает значение. Выбор вида
    /// вручную выключает автоматический режим.
    /// </summary>
    public class MFSCollection : IDisposable
    {
        private readonly ComboBox comboBox;
        private readonly BindingList<MFSItem> items;
        private bool allowAutoSelectionItem;
        private bool selectingByValue;

        public MFSCollection(ComboBox pComboBox, BindingList<MFSItem> pItems)
        {
            comboBox = pComboBox;
            items = pItems ?? new BindingList<MFSItem>();
            comboBox.Items.Clear();
            foreach (MFSItem item in items)
                comboBox.Items.Add(item);
            if (comboBox.Items.Count > 0)
                comboBox.SelectedIndex = 0;
            comboBox.SelectionChangeCommitted += ComboBox_SelectionChangeCommitted;
        }

        /// <summary>
        /// Включён или выключен автоматический выбор вида.
        /// </summary>
        public event EventHandler<AllowAutoSelectionItemEventArgs> AllowAutoSelectionItemChanged;

        public BindingList<MFSItem> Items
        {
            get { return items; }
        }

        public bool AllowAutoSelectionItem
        {
            get { return allowAutoSelectionItem; }
            set
            {
                if (allowAutoSelectionItem == value)
                    return;
                allowAutoSelectionItem = value;
                if (AllowAutoSelectionItemChanged != null)
                    AllowAutoSelectionItemChanged(this, new AllowAutoSelectionItemEventArgs(value));
            }
        }

        /// <summary>
        /// Проверяет значение. В автоматическом режиме выбирает вид, который его принимает;
        /// иначе проверяет по выбранному виду. Без выбранного вида проверки нет.
        /// </summary>
        public bool Validate(string pValue)
        {
            if (allowAutoSelectionItem)
            {
                foreach (MFSItem item in items)
                {
                    if (item.Validate(pValue))
                    {
                        selectingByValue = true;
                        try
                        {
                            comboBox.SelectedItem = item;
                        }
                        finally
                        {
                            selectingByValue = false;
                        }
                        return true;
                    }
                }
                return false;
            }
            MFSItem selected = comboBox.SelectedItem as MFSItem;
            return selected == null || selected.Validate(pValue);
        }

        private void ComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!selectingByValue)
                AllowAutoSelectionItem = false;
        }

        public void Dispose()
        {
            comboBox.SelectionChangeCommitted -= ComboBox_SelectionChangeCommitted;
        }
    }
}
