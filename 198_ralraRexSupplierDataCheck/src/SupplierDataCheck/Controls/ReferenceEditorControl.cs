/*
 * Lets the user pick an entry in a dictionary selector and moves its global id between the control
 * and a parameter seen as IReferenceEditor. Object2Control stores the parameter and loads its
 * IdGlobal into the selector. Control2Object writes the selection back to that stored object, so
 * it must follow Object2Control.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Controls
{
	public class ReferenceEditorControl : UserControl, ISupplierDataCheckParameterEditingControl
	{
		private IReferenceEditor _referenceEditor;
		private System.ComponentModel.IContainer components;

		private MetaPluginDictionarySelectControl ucScaleSelector;
		private Label label1;

        public ReferenceEditorControl()
        {
            InitializeComponent();
            // Caption has a private setter, so the text set here is the only caption this control
            // reports.
            Caption = "Шкала наценок модели ценообразования";
		}

        public bool ReadOnly
		{
			get { return ucScaleSelector.ReadOnly; }
            set { ucScaleSelector.ReadOnly = value; }
		}
	    public bool IsHeaderVisible { get; set; }
        public string Caption { get; private set; }

		public void Object2Control(ISupplierDataCheckParameter parameter)
		{
			if (parameter == null)
				throw new ArgumentNullException("parameter");

			_referenceEditor = parameter as IReferenceEditor;
			if (_referenceEditor == null)
                throw new InvalidOperationException(string.Format("{0} doesn't implements IReferenceEditor", parameter));

            ucScaleSelector.Guid = _referenceEditor.IdGlobal;
		}

		public void Control2Object()
		{
		    // An empty selection is written as Guid.Empty instead of the selector's Guid. Id is
		    // reset to 0 on every write-back.
		    _referenceEditor.IdGlobal = ucScaleSelector.ValueIsEmpty ? Guid.Empty : ucScaleSelector.Guid;
            _referenceEditor.Id = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            this.ucScaleSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ucScaleSelector
            // 
            this.ucScaleSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucScaleSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucScaleSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.ucScaleSelector.FocusAfterSelectEntity = true;
            this.ucScaleSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucScaleSelector.Location = new System.Drawing.Point(120, 3);
            this.ucScaleSelector.Name = "ucScaleSelector";
            this.ucScaleSelector.PluginMnemocode = "PRICING_ADPRICE_SCALE_TYPE";
            this.ucScaleSelector.SelectNextControlAfterSelectEntity = false;
            this.ucScaleSelector.Size = new System.Drawing.Size(291, 20);
            this.ucScaleSelector.TabIndex = 10;
            this.ucScaleSelector.UseEnterToOpenPlugin = true;
            this.ucScaleSelector.UseSpaceToOpenPlugin = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Вид шкалы наценок:";
            // 
            // ReferenceEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucScaleSelector);
            this.Name = "ReferenceEditorControl";
            this.Size = new System.Drawing.Size(416, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
