using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Controls.Controls
{
    /// <summary>
    /// Панель, которую дизайнер создает в контейнере компонентов формы (как ralraRexButton).
    /// </summary>
    public class ralraRexPanel : Panel
    {
        public ralraRexPanel()
        {
        }

        public ralraRexPanel(IContainer container)
            : this()
        {
            container.Add(this);
        }
    }
}
