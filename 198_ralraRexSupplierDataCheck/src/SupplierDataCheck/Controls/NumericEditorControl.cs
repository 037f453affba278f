/*
 * Edits a decimal parameter value in a NumericUpDown with a caption label. Object2Control keeps
 * the parameter as an IDecimalValueEditor, widens the spinner range to fit its value and shows
 * that value. Control2Object writes the spinner value back to that stored object, so it needs
 * Object2Control to have run first.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Controls
{
	public class NumericEditorControl : UserControl, ISupplierDataCheckParameterEditingControl
	{
		private IDecimalValueEditor _decimalValueEditor;
		private string _caption;
		private System.ComponentModel.IContainer components;
        private Label lbCaption;
        private NumericUpDown editValue;

        public NumericEditorControl()
        {
            InitializeComponent();
            lbCaption.Text = String.Empty;
        }

        public bool IsHeaderVisible { get; set; }
		public bool ReadOnly
		{
			get { return editValue.ReadOnly; }
			set { editValue.ReadOnly = value; }
		}

		public string Caption
		{
			get { return _caption; }
			set
			{
				_caption = value;
				int distance = editValue.Left - lbCaption.Right;
				lbCaption.Text = String.IsNullOrEmpty(value) ? value : value + ":";
				editValue.Left = lbCaption.Right + distance;
			}
		}

		public void Object2Control(ISupplierDataCheckParameter parameter)
		{
            // A null parameter has no separate check: the cast gives null, which ends in the
            // InvalidOperationException below.
            _decimalValueEditor = parameter as IDecimalValueEditor;
			if (_decimalValueEditor == null)
				throw new InvalidOperationException(String.Format("{0} doesn't implements IDecimalValueEditor", parameter));

            // The designer leaves the default NumericUpDown range of 0 to 100, so the range is
            // widened here to take in values outside it.
            editValue.Minimum = Math.Min(editValue.Minimum, _decimalValueEditor.Value);
            editValue.Maximum = Math.Max(editValue.Maximum, _decimalValueEditor.Value);
            // Value is set only after the range is widened, because NumericUpDown rejects a value
            // outside Minimum to Maximum. For example, a value of 250 raises Maximum from 100 to
            // 250 while Minimum stays 0. The range never shrinks on later calls, since each bound
            // keeps its current value when that is wider.
            editValue.Value = _decimalValueEditor.Value;
		}

		public void Control2Object()
		{
            _decimalValueEditor.Value = editValue.Value;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
            this.lbCaption = new System.Windows.Forms.Label();
            this.editValue = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.editValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lbCaption
            // 
            this.lbCaption.AutoSize = true;
            this.lbCaption.Location = new System.Drawing.Point(4, 8);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(46, 13);
            this.lbCaption.TabIndex = 0;
            this.lbCaption.Text = "Caption:";
            // 
            // editValue
            // 
            this.editValue.Location = new System.Drawing.Point(56, 6);
            this.editValue.Name = "editValue";
            this.editValue.Size = new System.Drawing.Size(120, 20);
            this.editValue.TabIndex = 1;
            // 
            // NumericEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editValue);
            this.Controls.Add(this.lbCaption);
            this.Name = "NumericEditorControl";
            this.Size = new System.Drawing.Size(188, 33);
            ((System.ComponentModel.ISupportInitialize)(this.editValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
