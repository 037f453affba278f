/*
 * A small fixed-size dialog asks the cashier for a queue length. When the form closes it passes
 * that number and the configured cash register id to the queue business object. Enter keeps the
 * typed number, while Escape or any other way of closing saves 1. Keystrokes aimed at any other
 * window of the form are sent on to the numeric box, so typing always lands there.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.Controls;
using ralraRex.ARMCommon.Config;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasherNew.Forms
{
    public class FrmQueueCount : BaseFocusedForm
    {
        private readonly CONTROL_QUEUE_BL _controlQueueBl;
        private bool _enterPressed;
        private System.ComponentModel.IContainer components;
        protected NumericTextBox txtQuantity;

        /// <summary>
        /// Selecting the preset "1" lets the first digit typed replace it instead of being
        /// appended.
        /// </summary>
        public FrmQueueCount(CONTROL_QUEUE_BL bl)
        {
            this.InitializeComponent();
            this._controlQueueBl = bl;
            this.txtQuantity.SelectAll();
        }

        public FrmQueueCount()
        {
            this.InitializeComponent();
        }

        private void Save()
        {
            this._controlQueueBl.Save(AppConfigManager.IdCashRegister, Utils.GetInt(this.txtQuantity.Text));
        }

        /// <summary>
        /// Save runs on every close, whatever closed the form; only the flag set by Enter keeps the
        /// typed value.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!this._enterPressed)
                this.txtQuantity.Value = 1;
            this.Save();
            base.OnClosing(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Return:
                    this._enterPressed = true;
                    this.Close();
                    break;
                case Keys.Escape:
                    this.Close();
                    break;
                default:
                    // The key is posted to the box after focusing it, so it is handled there as if
                    // it had been typed in it; the base call still runs for every key.
                    if (msg.HWnd != this.txtQuantity.Handle)
                    {
                        this.txtQuantity.Focus();
                        BaseFocusedForm.PostMessage(this.txtQuantity.Handle, msg.Msg, msg.WParam, msg.LParam);
                        break;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The int array builds decimal.MaxValue, so only NumericDigitCount and DecimalDigitCount
        /// limit the entry to whole numbers of up to 10 digits.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtQuantity = new NumericTextBox();
            this.SuspendLayout();
            this.txtQuantity.DecimalDigitCount = 0;
            this.txtQuantity.Dock = DockStyle.Fill;
            this.txtQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)204);
            this.txtQuantity.Location = new System.Drawing.Point(5, 5);
            this.txtQuantity.MaxValue = new decimal(new int[] { -1, -1, -1, 0 });
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.NumericDigitCount = 10;
            this.txtQuantity.Size = new System.Drawing.Size(183, 29);
            this.txtQuantity.TabIndex = 1;
            this.txtQuantity.Text = "1";
            this.txtQuantity.TextAlign = HorizontalAlignment.Right;
            this.txtQuantity.Value = 1M;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.ClientSize = new System.Drawing.Size(193, 39);
            this.Controls.Add(this.txtQuantity);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmQueueCount";
            this.Padding = new Padding(5);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Длина очереди";
            this.Controls.SetChildIndex(this.txtQuantity, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
