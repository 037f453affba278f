/*
 * Borderless topmost alert for an express online order. Clicking OK, or releasing Escape or Enter,
 * closes the form and then runs the callback passed to the constructor, which must not be null.
 */
using System;

namespace ralraRex.ARMCasherNew.Forms.AP
{
    public partial class FormNotifyExpressOrder : BaseFocusedForm
    {
        private Action _onClose;

        public FormNotifyExpressOrder(Action onClose)
        {
            InitializeComponent();

            _onClose = onClose;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            Close();
            _onClose.Invoke();
        }

        private void FormNotifyExpressOrder_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape || e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                Close();
                _onClose.Invoke();
            }
        }
    }
}
