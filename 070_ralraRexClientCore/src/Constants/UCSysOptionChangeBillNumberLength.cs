/*
 * A settings panel that edits a bill-number-length system option stored as XML in the option's
 * VALUE. Object2Control parses the stored XML into a BillNumberLength and fills the checkbox and
 * number field; Control2Object reads them back and serializes a fresh object into VALUE. The
 * checkbox enables or disables the group holding the number field, which starts disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    public class UCSysOptionChangeBillNumberLength : UserControl, ralraRex.BusinessObjects.ISysOptionEditor
    {
        private System.ComponentModel.IContainer components;
        private CheckBox chkBillNumberLength;
        private GroupBox groupBox1;
        private NumericUpDown txtBillNumberLength;
        private Label label12;

        public UCSysOptionChangeBillNumberLength()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, so designer setup never triggers it; loading
            // Checked = true later fires it and enables the group.
            chkBillNumberLength.CheckedChanged += chkBillNumberLength_CheckedChanged;
        }

        #region ISysOptionEditor 成员

        public UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// Always returns null, so any entered values are accepted.
        /// </summary>
        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            BillNumberLength blnl = new BillNumberLength();
            blnl.EnableCustomLength = chkBillNumberLength.Checked;
            blnl.CustomLength = (int)txtBillNumberLength.Value;
            // Only the serialized document's InnerXml is stored, which Object2Control later
            // reloads with LoadXml.
            item.VALUE = ObjectXmlSerializer.ToXml(blnl).InnerXml;
        }

        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            XmlDocument doc = new XmlDocument();
            BillNumberLength blnl;
            try
            {
                doc.LoadXml(item.VALUE);
                blnl = (BillNumberLength)ObjectXmlSerializer.FromXml(doc, typeof(BillNumberLength));
            }
            catch
            {
                // Any failure, such as an empty or malformed VALUE, falls back to a default
                // BillNumberLength instead of propagating.
                blnl = new BillNumberLength();

            }
            chkBillNumberLength.Checked = blnl.EnableCustomLength;
            txtBillNumberLength.Value = blnl.CustomLength;
        }
        #endregion

        private void chkBillNumberLength_CheckedChanged(object sender, EventArgs e)
        {
            groupBox1.Enabled = chkBillNumberLength.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkBillNumberLength = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtBillNumberLength = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBillNumberLength)).BeginInit();
            this.SuspendLayout();
            // 
            // chkBillNumberLength
            // 
            this.chkBillNumberLength.AutoSize = true;
            this.chkBillNumberLength.Location = new System.Drawing.Point(29, 19);
            this.chkBillNumberLength.Name = "chkBillNumberLength";
            this.chkBillNumberLength.Size = new System.Drawing.Size(380, 17);
            this.chkBillNumberLength.TabIndex = 16;
            this.chkBillNumberLength.Text = "Переопределить длину номера Счет фактуры в Расходной накладной";
            this.chkBillNumberLength.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtBillNumberLength);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Enabled = false;
            this.groupBox1.Location = new System.Drawing.Point(21, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(478, 74);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // txtBillNumberLength
            // 
            this.txtBillNumberLength.Location = new System.Drawing.Point(158, 34);
            this.txtBillNumberLength.Name = "txtBillNumberLength";
            this.txtBillNumberLength.Size = new System.Drawing.Size(71, 20);
            this.txtBillNumberLength.TabIndex = 3;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(24, 36);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(98, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "Количество цифр:";
            // 
            // UCSysOptionChangeBillNumberLength
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkBillNumberLength);
            this.Controls.Add(this.groupBox1);
            this.Name = "UCSysOptionChangeBillNumberLength";
            this.Size = new System.Drawing.Size(517, 118);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBillNumberLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
