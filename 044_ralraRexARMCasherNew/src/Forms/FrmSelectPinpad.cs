/*
 * Shows a modal choice of payment terminal or acquiring channel and reports it through PinpadType
 * and SberGiveLife. The constructor turns options on or off from AppConfigurator flags and the
 * prepaymentOnline argument. The result is set in one of two ways: the OK click, which reads the
 * checked radio button, or a function-key shortcut, which sets the result and closes the form at
 * once. The caller shows the dialog and reads both members when the dialog returns OK.
 */
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMPinpad;
using System;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    public partial class FrmSelectPinpad : Form
    {
        /// <summary>
        /// Set together with PinpadType. It is true only when the gift option is picked, by
        /// rbSberGiveLife or F11, and false when plain Sber is picked. Other choices do not assign
        /// it.
        /// </summary>
        public bool SberGiveLife;
        /// <summary>
        /// ingenicoTitle and inpasTitle replace the designer captions of rbtnIngenico and rbtnMKB.
        /// When prepaymentOnline is true, every option gated by AppConfigurator is switched off and
        /// only the internet-order option is enabled.
        /// </summary>
        public FrmSelectPinpad(string ingenicoTitle, string inpasTitle, bool prepaymentOnline)
        {
            InitializeComponent();

            // A chained assignment gives the button's Enabled and its hotkey label's Visible the
            // same value, so a hidden label marks a shortcut that cannot be used. For example,
            // EnableAcquiringSber true and prepaymentOnline false enable Sber and show "(F9)".
            rbtnSber.Enabled = labelHotKeySber.Visible = AppConfigurator.EnableAcquiringSber && !prepaymentOnline;
            rbtnMKB.Enabled = labelHotKeyMKB.Visible = AppConfigurator.EnableAcquiringMKB && !prepaymentOnline;
            rbtnIngenico.Enabled = labelHotKeyIngenico.Visible = AppConfigurator.EnableAcquiringIngenico && !prepaymentOnline;
            radioButtonCreditEuropeBank.Enabled = labelHotKeyCredit.Visible = AppConfigurator.EnableAcquiringCreditEuropeBank && !prepaymentOnline;
            radioButtonSberQR.Enabled = labelHotKeySberQR.Visible = AppConfigurator.EnableAcquiringSberQR && !prepaymentOnline;
            // This option is toggled through Visible rather than Enabled, because the designer
            // hides it by default.
            rbSberGiveLife.Visible = labelHotKeySberGiveLife.Visible = AppConfigurator.EnableAcquiringSberGiveLife && !prepaymentOnline;
            radioButtonInternetOrder.Enabled = prepaymentOnline;
            // The Sber QR Mobile option is not set here, so it keeps the designer's enabled state
            // in every configuration, as this one does.
            radioButtonTaltaTo.Enabled = labelHotKeyTaltaTo.Visible = true;
            rbtnIngenico.Text = ingenicoTitle;
            rbtnMKB.Text = inpasTitle;

            // The designer pre-checks rbtnSber. Checking this button instead unchecks it, and
            // otherwise a disabled Sber option is cleared, so it is not left selected.
            if (prepaymentOnline)
            {
                radioButtonInternetOrder.Checked = true;
            }
            else if (!rbtnSber.Enabled)
            {
                rbtnSber.Checked = false;
            }
        }

        /// <summary>
        /// Keeps the enum's default until btnOk_Click or a hotkey assigns it, so after Cancel it
        /// holds that default.
        /// </summary>
        public PinpadType PinpadType { get; private set; }

        /// <summary>
        /// Runs before the form closes, because btnOk's DialogResult is OK. The buttons are tested
        /// in a fixed order and the first checked one wins. None is stored when nothing is checked,
        /// for example when a disabled Sber option was unchecked and the user picked nothing else.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (rbtnSber.Checked)
            {
                PinpadType = PinpadType.Sber;
                SberGiveLife = false;
            }
            else if (rbtnMKB.Checked)
            {
                PinpadType = PinpadType.MKB;
            }
            else if (rbtnIngenico.Checked)
            {
                PinpadType = PinpadType.Ingenico;
            }
            else if (radioButtonCreditEuropeBank.Checked)
            {
                PinpadType = PinpadType.CreditEuropeBank;
            }
            else if (radioButtonSberQR.Checked)
            {
                PinpadType = PinpadType.SberQR;
            }
            else if (radioButtonSberQRMobile.Checked)
            {
                PinpadType = PinpadType.SberQRMobile;
            }
            else if (rbSberGiveLife.Checked)
            {
                PinpadType = PinpadType.Sber;
                SberGiveLife = true;
            }
            else if (radioButtonInternetOrder.Checked)
            {
                PinpadType = PinpadType.GardeliaInternetOrder;
            }
            else if (radioButtonTaltaTo.Checked)
            {
                PinpadType = PinpadType.TaltaTo;
            }
            else
            {
                PinpadType = PinpadType.None;
            }
        }

        /// <summary>
        /// Puts focus on OK once the form is visible, so Space or Enter confirms the preselected
        /// option.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            btnOk.Focus();
        }

        /// <summary>
        /// Handles shortcuts before the focused control sees the key. Each F key whose option is
        /// available sets the result, sets DialogResult to OK and closes the form, bypassing
        /// btnOk_Click and the radio buttons. Returning true consumes the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Any Ctrl, Shift or Alt modifier rules out a shortcut, so Shift+F9 is passed on
            // unhandled.
            if (!keyData.HasFlag(Keys.Control) && !keyData.HasFlag(Keys.Shift) && !keyData.HasFlag(Keys.Alt))
            {
                switch (keyData)
                {
                    case Keys.F9:
                        if (rbtnSber.Enabled)
                        {
                            PinpadType = PinpadType.Sber;
                            SberGiveLife = false;
                            DialogResult = DialogResult.OK;
                            Close();
                            return true;
                        }
                        break;
                    case Keys.F1:
                        if (radioButtonSberQR.Enabled)
                        {
                            PinpadType = PinpadType.SberQR;
                            DialogResult = DialogResult.OK;
                            Close();
                            return true;
                        }
                        break;
                    case Keys.F5:
                        if (radioButtonSberQRMobile.Enabled)
                        {
                            PinpadType = PinpadType.SberQRMobile;
                            DialogResult = DialogResult.OK;
                            Close();
                            return true;
                        }
                        break;
                    case Keys.F2:
                        if (radioButtonCreditEuropeBank.Enabled)
                        {
                            PinpadType = PinpadType.CreditEuropeBank;
                            DialogResult = DialogResult.OK;
                            Close();
                            return true;
                        }
                        break;
                    case Keys.F4:
                        if (rbtnMKB.Enabled)
                        {
                            PinpadType = PinpadType.MKB;
                            DialogResult = DialogResult.OK;
                            Close();
                            return true;
                        }
                        break;
                    case Keys.F3:
                        if (rbtnIngenico.Enabled)
                        {
                            PinpadType = PinpadType.Ingenico;
                            DialogResult = DialogResult.OK;
                            Close();
                            return true;
                        }
                        break;
                    case Keys.F6:
                        if (radioButtonTaltaTo.Enabled)
                        {
                            PinpadType = PinpadType.TaltaTo;
                            DialogResult = DialogResult.OK;
                            Close();
                            return true;
                        }
                        break;
                    case Keys.F11:
                        // Visible is checked as well, because the constructor hides this option
                        // instead of disabling it.
                        if (rbSberGiveLife.Visible && rbSberGiveLife.Enabled)
                        {
                            PinpadType = PinpadType.Sber;
                            DialogResult = DialogResult.OK;
                            SberGiveLife = true;
                            Close();
                            return true;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Unhandled keys go to the base handling, which keeps Enter and Escape working through
            // AcceptButton and CancelButton.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
