using System.Windows.Forms;

namespace ralraRex.GenericInvoiceLoader.Panel
{
    /// <summary>
    /// Шаг мастера настройки загрузчика: Init готовит панель к показу, IsValid - можно ли идти
    /// дальше, ClearValid сбрасывает введённое.
    /// </summary>
    public class BasePanel : UserControl
    {
        protected bool isValid;

        /// <summary>
        /// Заголовок шага мастера.
        /// </summary>
        public string HeaderText { get; set; }

        public virtual bool IsValid()
        {
            return isValid;
        }

        public virtual void ClearValid()
        {
            isValid = false;
        }

        public virtual void Init()
        {
        }
    }
}
