using System;
using System.Windows.Forms;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    /// <summary>
    /// Кнопка-переключатель: нажатие утапливает или отпускает её (Pushed), смена состояния - PushedChanged.
    /// </summary>
    public class PushButton : CheckBox
    {
        public event EventHandler PushedChanged;

        public PushButton()
        {
            Appearance = Appearance.Button;
            AutoSize = true;
        }

        public bool Pushed
        {
            get { return Checked; }
            set { Checked = value; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            var handler = PushedChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
