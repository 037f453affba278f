/*
 * A text box that takes bar codes from two sources and reports each through BarCodeScanned before
 * showing it. Init registers CodeScanned with the shared serial-port provider. Those callbacks
 * arrive on the receive thread and are marshalled to the UI thread with Invoke. Init also hooks
 * the parent form's KeyPress, with KeyPreview on, to collect typed input. Both paths end in
 * OnSetBarCodeText, which raises the event and sets Text unless a handler cancels. Init needs a
 * form: closing that form closes the port and restores the input language Init switched away from.
 */
namespace ralraRex.Common.BarCodes
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    public class BarCodeTextBox : TextBox
    {
        private DateTime _lastClick = DateTime.Now;
        /// <summary>
        /// Keys more than one second apart start a new code. After a 1.5 s pause, the buffer is
        /// cleared before the next key is added.
        /// </summary>
        private TimeSpan _delay = new TimeSpan(0, 0, 0, 1);
        private string _barCode = string.Empty;
        private Form _form;
        private int _minBarCodeLength = 4;
        private ISerialPortProvider _provider;
        private CultureInfo _oldCulture;
        private bool _portOpen;
        
        public BarCodeTextBox()
        {
            this._provider = Factory.Instance.Provider;
        }

        public event BarCodeScannedDelegate BarCodeScanned;

        private void _form_Closed(object sender, EventArgs e)
        {
            if (this._portOpen)
            {
                this._portOpen = false;
                this._provider.Close();
            }
            if (this._oldCulture != null)
            {
                InputLanguage.CurrentInputLanguage = InputLanguage.FromCulture(this._oldCulture);
            }
        }

        private void _form_KeyPress(object sender, KeyPressEventArgs e)
        {
            DateTime now = DateTime.Now;
            if ((now - this._lastClick) > this._delay)
            {
                this._barCode = "";
            }
            // Enter delivers the buffer only when it holds at least _minBarCodeLength characters.
            // A shorter buffer is kept, and Enter itself is never stored.
            if (e.KeyChar != '\r')
            {
                BarCodeTextBox self = this;
                self._barCode += e.KeyChar;
            }
            else if (this._barCode.Length >= this._minBarCodeLength)
            {
                this.OnSetBarCodeText(this._barCode);
                this._barCode = string.Empty;
            }
            this._lastClick = now;
        }

        private void CodeScanned(string code)
        {
            SetTextDelegateInternal method = new SetTextDelegateInternal(this.OnSetBarCodeText);
            base.Invoke(method, new object[] { code });
        }

        public void Init(Form form)
        {
            // Open returns true when the port is already open, so each control that calls Init
            // adds its own subscriber, and only the latest one receives codes.
            if (this._provider.Open() && !this._portOpen)
            {
                this._portOpen = true;
                this._provider.Start(new CSerialPort.BarCodeScannedDelegate(this.CodeScanned));
            }
            this._form = form;
            this._form.KeyPreview = true;
            this._form.KeyPress += new KeyPressEventHandler(this._form_KeyPress);
            this._form.Closed += new EventHandler(this._form_Closed);
            this._oldCulture = InputLanguage.CurrentInputLanguage.Culture;
            InputLanguage.CurrentInputLanguage = InputLanguage.FromCulture(new CultureInfo("en-US", false));
        }

        public void Init(UserControl uc)
        {
            this.Init(uc.ParentForm);
        }

        protected void OnBarCodeScanned(BarCodeScannedEventArgs e)
        {
            if (this.BarCodeScanned != null)
            {
                this.BarCodeScanned(this, e);
            }
        }

        protected void OnSetBarCodeText(string code)
        {
            if (code == null)
            {
                code = string.Empty;
            }
            BarCodeScannedEventArgs e = new BarCodeScannedEventArgs(code);
            this.OnBarCodeScanned(e);
            if (!e.Cancel)
            {
                this.Text = code;
            }
        }

        public delegate void SetTextDelegateInternal(string code);
    }
}
