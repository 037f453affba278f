/*
 * Edits a decimal amount for a check parameter in a numeric box with a caption label. The box is
 * set up for two decimal places and positive values. Object2Control keeps the parameter as an
 * IDecimalValueEditor and shows its value. Control2Object writes the box value back to that stored
 * object, so it must be called after Object2Control.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Controls
{
	public class MoneyEditorControl : UserControl, ISupplierDataCheckParameterEditingControl
	{
		private IDecimalValueEditor _decimalValueEditor;
		private System.ComponentModel.IContainer components;
		private string _caption;

		private CommonEx.Controls.ralraRexNumericBox edtValue;
		private Label lblCaption;

		public MoneyEditorControl()
		{
			InitializeComponent();
			lblCaption.Text = String.Empty;
		}

		public bool ReadOnly
		{
			get { return edtValue.ReadOnly; }
			set { edtValue.ReadOnly = value; }
		}
		public bool IsHeaderVisible { get; set; }
		public string Caption
		{
			get { return _caption; }
			set
			{
				_caption = value;
				// The gap is measured before the text changes, and the box is moved afterwards to
				// keep that gap next to the AutoSize label's new right edge. For example, a label
				// ending at 49 and a box starting at 54 give a gap of 5.
				int distance = edtValue.Left - lblCaption.Right;
				lblCaption.Text = String.IsNullOrEmpty(value) ? value : value + ":";
				edtValue.Left = lblCaption.Right + distance;
			}
		}

		public void Object2Control(ISupplierDataCheckParameter parameter)
		{
			if (parameter == null)
				throw new ArgumentNullException("parameter");

			_decimalValueEditor = parameter as IDecimalValueEditor;
			if (_decimalValueEditor == null)
                throw new InvalidOperationException(string.Format("{0} doesn't implements IDecimalValueEditor", parameter));

			edtValue.Value = _decimalValueEditor.Value;
		}

		public void Control2Object()
		{
			_decimalValueEditor.Value = edtValue.Value;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
            this.edtValue = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.lblCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // edtValue
            // 
            this.edtValue.DecimalPlaces = 2;
            this.edtValue.DecimalSeparator = '.';
            this.edtValue.Location = new System.Drawing.Point(54, 2);
            this.edtValue.Margin = new System.Windows.Forms.Padding(2);
            this.edtValue.MaxLength = 17;
            this.edtValue.Name = "edtValue";
            this.edtValue.Positive = true;
            this.edtValue.Size = new System.Drawing.Size(117, 20);
            this.edtValue.TabIndex = 26;
            this.edtValue.Text = "0.00";
            this.edtValue.ThousandSeparator = ' ';
            this.edtValue.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
            this.edtValue.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.Location = new System.Drawing.Point(3, 5);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(46, 13);
            this.lblCaption.TabIndex = 27;
            this.lblCaption.Text = "Caption:";
            // 
            // MoneyEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.edtValue);
            this.Name = "MoneyEditorControl";
            this.Size = new System.Drawing.Size(175, 26);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
    }
}
