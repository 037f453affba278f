using System;
using System.Windows.Forms;
using ralraRex.LabelPrinting.BusinessObjects;

namespace ralraRex.LabelPrinting.Client
{
    public class LabelPrintEventArgs : EventArgs
    {
        private LABEL_PRINT_ITEM label;
        private LABEL_PRINT_ACT action;
        private int quantity;

        /// <summary>
        /// Ссылка на строку с товаром для печати
        /// </summary>
        public LABEL_PRINT_ITEM Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// По какому действию генерили печать
        /// </summary>
        public LABEL_PRINT_ACT Action
        {
            get { return action; }
            set { action = value; }
        }

        /// <summary>
        /// Кол-во (если 0 - печатаем столько, сколько до этого стоит в Combo)
        /// </summary>
        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Пуст ли аргумент аргументов - свойства не заполнены
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Empty when the label is missing. The action check depends on LABEL_PRINT_ACT
                // being a reference type.
                return (label == null || action == null);
            }
        }
    }
}
