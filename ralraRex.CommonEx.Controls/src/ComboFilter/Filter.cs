using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.CommonEx.ComboFilter
{
    /// <summary>
    /// Условие составного фильтра (ComboFilter, SwitchFilterHost): элемент, который даёт часть
    /// WHERE запроса журнала (null - без условия) и сообщает о своих изменениях.
    /// </summary>
    public class Filter : UserControl
    {
        public event EventHandler FilterChanged;

        /// <summary>Подпись условия.</summary>
        public string Caption { get; set; }

        /// <summary>Условие SQL (без WHERE); null - условие не задано.</summary>
        [Browsable(false)]
        public virtual string WhereSection
        {
            get { return null; }
        }

        /// <summary>Сбрасывает условие в "без условия".</summary>
        public virtual void Reset()
        {
        }

        /// <summary>Состояние условия для сохранения в настройках.</summary>
        public virtual string ToXML()
        {
            return string.Empty;
        }

        public virtual void FromXML(string xml)
        {
        }

        protected void DoFilterChanged()
        {
            if (FilterChanged != null)
                FilterChanged(this, EventArgs.Empty);
        }
    }
}
