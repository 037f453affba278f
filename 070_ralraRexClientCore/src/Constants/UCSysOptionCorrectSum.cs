/*
 * Edits a system option stored as XML, made of three yes/no combo boxes and one whole-number
 * percentage. Each combo lists "Нет" at index 0 and "Да" at index 1. Control2Object turns index 1
 * into true, and Object2Control turns true back into index 1. The private CorrectSum class carries
 * the four values, and its XmlProperty attributes name the XML elements. ValidateValues accepts
 * any input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Системная опция "Корректировка сумм строк приходной реализационной накладной"
    /// </summary>
    public class UCSysOptionCorrectSum : System.Windows.Forms.UserControl, ISysOptionEditor
    {
        private IContainer components;
        private EnumComboBox cbAllow;
        private System.Windows.Forms.NumericUpDown numMaxPercent;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private EnumComboBox cbDivide;
        private System.Windows.Forms.Label label4;
        private EnumComboBox cbAllowImportant;

        public UCSysOptionCorrectSum()
        {
            InitializeComponent();
        }

        public System.Windows.Forms.UserControl Control
        {
            get { return this; }
        }

        public void Control2Object(SYS_OPTION item)
        {
            // Only index 1 counts as yes, so a combo with no selection (index -1) is saved as
            // false.
            var s = new CorrectSum
            {
                EnableBlock = (cbAllow.SelectedIndex == 1),
                MaxPercent = Convert.ToInt32(numMaxPercent.Value),
                EnableDivide = (cbDivide.SelectedIndex == 1),
                AllowImportant = (cbAllowImportant.SelectedIndex == 1)
            };
            item.VALUE = s.ToXml().InnerXml;
        }

        public void Object2Control(SYS_OPTION item)
        {
            var d = new XmlDocument();
            CorrectSum s;
            // Empty or malformed XML, or a failing FromXml, falls back to a new CorrectSum with
            // all flags false and MaxPercent 0.
            try
            {
                d.LoadXml(item.VALUE);
                s = (CorrectSum)d.FromXml(typeof(CorrectSum));
            }
            catch
            {
                s = new CorrectSum();
            }
            cbAllow.SelectedIndex = s.EnableBlock ? 1 : 0;
            // The designer leaves the NumericUpDown at its default range of 0 to 100, and
            // assigning a value outside that range throws, so a stored MAX_PERCENT of 150 fails
            // here instead of being clamped.
            numMaxPercent.Value = s.MaxPercent;
            cbDivide.SelectedIndex = s.EnableDivide ? 1 : 0;
            cbAllowImportant.SelectedIndex = s.AllowImportant ? 1 : 0;
        }

        public Exception ValidateValues()
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbAllow = new EnumComboBox();
            this.numMaxPercent = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbDivide = new EnumComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbAllowImportant = new EnumComboBox();
            ((ISupportInitialize)this.numMaxPercent).BeginInit();
            this.SuspendLayout();
            // 
            // cbAllow
            // 
            this.cbAllow.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbAllow.FormattingEnabled = true;
            this.cbAllow.Items.AddRange(new object[] { "Нет", "Да" });
            this.cbAllow.Location = new Point(258, 1);
            this.cbAllow.Name = "cbAllow";
            this.cbAllow.Size = new Size(54, 21);
            this.cbAllow.TabIndex = 5;
            // 
            // numMaxPercent
            // 
            this.numMaxPercent.Location = new Point(258, 28);
            this.numMaxPercent.Name = "numMaxPercent";
            this.numMaxPercent.Size = new Size(54, 20);
            this.numMaxPercent.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(121, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Включить блокировку:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(4, 30);
            this.label2.Name = "label2";
            this.label2.Size = new Size(213, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Максимальный процент корректировки:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(4, 57);
            this.label3.Name = "label3";
            this.label3.Size = new Size(247, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Производить корректировку по ставкам  НДС:";
            // 
            // cbDivide
            // 
            this.cbDivide.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDivide.FormattingEnabled = true;
            this.cbDivide.Items.AddRange(new object[] { "Нет", "Да" });
            this.cbDivide.Location = new Point(258, 54);
            this.cbDivide.Name = "cbDivide";
            this.cbDivide.Size = new Size(54, 21);
            this.cbDivide.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(4, 84);
            this.label4.Name = "label4";
            this.label4.Size = new Size(238, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Разрешить редактирование ЖНВЛП товаров";
            // 
            // cbAllowImportant
            // 
            this.cbAllowImportant.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbAllowImportant.FormattingEnabled = true;
            this.cbAllowImportant.Items.AddRange(new object[] { "Нет", "Да" });
            this.cbAllowImportant.Location = new Point(258, 81);
            this.cbAllowImportant.Name = "cbAllowImportant";
            this.cbAllowImportant.Size = new Size(54, 21);
            this.cbAllowImportant.TabIndex = 12;
            // 
            // UCSysOptionCorrectSum
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbAllowImportant);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbDivide);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numMaxPercent);
            this.Controls.Add(this.cbAllow);
            this.Name = "UCSysOptionCorrectSum";
            this.Size = new Size(319, 103);
            ((ISupportInitialize)this.numMaxPercent).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// These XmlProperty names are the element names inside the stored XML, so they must stay
        /// stable for saved values to load.
        /// </summary>
        private class CorrectSum
        {
            [XmlProperty("ENABLE_BLOCK")]
            public bool EnableBlock { get; set; }

            [XmlProperty("ENABLE_DIVIDE")]
            public bool EnableDivide { get; set; }

            [XmlProperty("ALLOW_IMPORTANT")]
            public bool AllowImportant { get; set; }
            [XmlProperty("MAX_PERCENT")]
            public int MaxPercent { get; set; }
        }
    }
}
