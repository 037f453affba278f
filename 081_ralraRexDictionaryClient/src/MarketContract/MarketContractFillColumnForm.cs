/*
 * A small dialog that asks for one decimal number. Its numeric box starts at 0,00 with two decimal
 * places, a comma separator and space grouping. The OK and Cancel buttons set the dialog result,
 * and the Enter and Escape keys map to them. The caller sets or reads the number through Value.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Dictionary.Client.MarketContract
{
    public class MarketContractFillColumnForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Button bCancel;
        private Button bOK;
        private ralraRexNumericBox nbValue;

        #region Constructors

        public MarketContractFillColumnForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This chains to the parameterless constructor first, so nbValue already exists before its
        /// behavior settings are replaced.
        /// </summary>
        public MarketContractFillColumnForm(NumericBehaviorSettings settings)
            : this()
        {
            this.nbValue.Behavior.Settings = settings;
        }

        #endregion

        #region Properties

        public decimal Value
        {
            get { return this.nbValue.Value; }
            set { this.nbValue.Value = value; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.bCancel = new Button();
            this.bOK = new Button();
            this.nbValue = new ralraRexNumericBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // panel1
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 53);
            this.panel1.Margin = new Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(260, 36);
            this.panel1.TabIndex = 1;
            // bCancel
            this.bCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(156, 4);
            this.bCancel.Margin = new Padding(4);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(100, 28);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // bOK
            this.bOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(48, 4);
            this.bOK.Margin = new Padding(4);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(100, 28);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            // nbValue
            this.nbValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.nbValue.DecimalPlaces = 2;
            this.nbValue.DecimalSeparator = ',';
            this.nbValue.Location = new Point(11, 15);
            this.nbValue.Margin = new Padding(4);
            this.nbValue.MaxLength = 19;
            this.nbValue.Name = "nbValue";
            this.nbValue.Positive = false;
            this.nbValue.Size = new Size(239, 22);
            this.nbValue.TabIndex = 0;
            this.nbValue.Text = "0,00";
            this.nbValue.TextAlign = HorizontalAlignment.Right;
            this.nbValue.ThousandSeparator = ' ';
            this.nbValue.TypingMode = default(TypingMode);
            this.nbValue.Value = 0.00m;
            // MarketContractFillColumnForm
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(260, 89);
            this.Controls.Add(this.nbValue);
            this.Controls.Add(this.panel1);
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MarketContractFillColumnForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
