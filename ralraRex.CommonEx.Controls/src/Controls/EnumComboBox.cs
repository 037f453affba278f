using System;
using System.Windows.Forms;
using ralraRex.MetaData;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Список значений перечисления: строки показывают текст EnumDescription значения, выбор
    /// возвращается значением перечисления.
    /// </summary>
    public class EnumComboBox : ComboBox
    {
        /// <summary>
        /// Строка списка: значение и его текст.
        /// </summary>
        private class EnumItem
        {
            public EnumItem(Enum value)
            {
                Value = value;
            }

            public Enum Value { get; private set; }

            public override string ToString()
            {
                return EnumDescriptionAttribute.GetEnumDescription(Value);
            }
        }

        public EnumComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Заполняет список всеми значениями перечисления T в порядке их объявления.
        /// </summary>
        public void AddItems<T>() where T : struct
        {
            if (!typeof(T).IsEnum)
                throw new ArgumentException(string.Format("{0} не перечисление", typeof(T).Name));
            BeginUpdate();
            try
            {
                Items.Clear();
                foreach (Enum value in Enum.GetValues(typeof(T)))
                    Items.Add(new EnumItem(value));
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Выбранное значение; null, если ничего не выбрано или выбрана строка другого типа.
        /// </summary>
        public T? GetSelectedItem<T>() where T : struct
        {
            EnumItem item = SelectedItem as EnumItem;
            if (item == null || !(item.Value is T))
                return null;
            return (T)(object)item.Value;
        }

        /// <summary>
        /// Выбирает строку значения; значение, которого нет в списке, снимает выбор.
        /// </summary>
        public void SetSelectedItem<T>(T value) where T : struct
        {
            for (int i = 0; i < Items.Count; i++)
            {
                EnumItem item = Items[i] as EnumItem;
                if (item != null && item.Value.Equals(value))
                {
                    SelectedIndex = i;
                    return;
                }
            }
            SelectedIndex = -1;
        }
    }
}
