/*
 * Edits the display priorities of eleven item-coloring categories as a set of numeric fields and
 * stores them in a system option value. Object2Control parses the stored XML into an
 * ItemColoringPriorities object and copies each priority into its field. ValidateValues checks
 * that every field holds a distinct value from 1 to countPriorities, and Control2Object writes the
 * fields back into that same object and serializes it. Because of this shared object, the fields
 * are written over whatever Object2Control last loaded.
 */
namespace ralraRex.Client.Core.Constants
{
    using ralraRex.BusinessObjects;
    using ralraRex.Dictionary.BusinessObjects;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class UCSysOptionItemColoringPriorities : UserControl, ISysOptionEditor
    {
        /// <summary>
        /// Equals the number of priority fields, so a valid input is exactly a permutation of
        /// 1..11; for example, two fields both set to 5 would force some value in 1..11 to go
        /// unused.
        /// </summary>
        private const int countPriorities = 11;
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private NumericUpDown numericUpDownAnalog;
        private NumericUpDown numericUpDownServices;
        private NumericUpDown numericUpDownAccelerator;
        private NumericUpDown numericUpDownDisassembled;
        private NumericUpDown numericUpDownExpiration;
        private NumericUpDown numericUpDownViewOnly;
        private NumericUpDown numericUpDownMarginality;
        private NumericUpDown numericUpDownNoLiquid;
        private Label label8;
        private NumericUpDown numericUpDownRiskISG;
        private Label label9;
        private NumericUpDown numericUpDownRaitingSale;
        private Label label10;
        private TableLayoutPanel tlp;
        private NumericUpDown nudNeedFreeForLgota;
        private Label lNeedFreeForLgota;
        /// <summary>
        /// Starts empty and is replaced by Object2Control. Control2Object overwrites only the
        /// eleven priorities on it before serializing.
        /// </summary>
        private ralraRex.Dictionary.BusinessObjects.ItemColoringPriorities priorities = new ralraRex.Dictionary.BusinessObjects.ItemColoringPriorities();

        public UCSysOptionItemColoringPriorities()
        {
            this.InitializeComponent();
        }

        public UserControl Control
        {
            get
            {
                return this;
            }
        }

        public Exception ValidateValues()
        {
            Exception exception = null;
            List<int> validationList = new List<int>();
            // Each ?? skips the remaining Validate calls once an error is found, so only the first
            // problem, in top-to-bottom row order, is reported. Example: Marginality=3 and
            // ViewOnly=3 puts 3 in the list on the first call, and the second call reports the
            // ViewOnly prompt.
            exception = exception ?? this.Validate(validationList, (int) this.numericUpDownMarginality.Value, "Цвет маржинальности");
            exception = exception ?? this.Validate(validationList, (int) this.numericUpDownViewOnly.Value, "Цвет товара доступный только для просмотра");
            exception = exception ?? this.Validate(validationList, (int) this.numericUpDownExpiration.Value, "Сроки годности");
            exception = exception ?? this.Validate(validationList, (int) this.numericUpDownDisassembled.Value, "Цвет разукомплектованных позиций");
            exception = exception ?? this.Validate(validationList, (int) this.numericUpDownAccelerator.Value, "Цвет товара акселератора");
            exception = exception ?? this.Validate(validationList, (int) this.numericUpDownServices.Value, "Цвет строки Услуг в таблице");
            exception = exception ?? this.Validate(validationList, (int) this.numericUpDownAnalog.Value, "Цвет товаров аналогов (Формирование предложений покупателю)");
            exception = exception ?? this.Validate(validationList, (int) this.numericUpDownNoLiquid.Value, "Цвет строки неликвидного товара");
            exception = exception ?? this.Validate(validationList, (int) this.numericUpDownRiskISG.Value, "Цвет строки товара с риском ИСГ");
            exception = exception ?? this.Validate(validationList, (int) this.numericUpDownRaitingSale.Value, "Цвет строки товара с рейтингом продаж");
            exception = exception ?? this.Validate(validationList, (int) this.nudNeedFreeForLgota.Value, "Цвет строки товара из группы \"Бесплатный отпуск по льготе\"");
            return exception;
        }

        /// <summary>
        /// The uniqueness check runs after the range check and replaces its exception, so an
        /// out-of-range duplicate is reported as a duplicate. The value is added to the shared list
        /// even when invalid, and only the duplicate message names the prompt.
        /// </summary>
        public Exception Validate(List<int> validationList, int priority, string prompt)
        {
            Exception exception = null;
            if ((priority < 1) || (priority > countPriorities))
            {
                exception = new Exception(string.Format("Значения приоритетов должны быть от 1 до {0} включительно.", countPriorities));
            }
            if (validationList.Contains(priority))
            {
                exception = new Exception(string.Format("'{0}': Значение приоритета должно быть уникально.", prompt));
            }
            validationList.Add(priority);
            return exception;
        }

        /// <summary>
        /// Any exception while copying or serializing is caught and dropped, and in that case
        /// sysOption.VALUE is not assigned.
        /// </summary>
        public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION sysOption)
        {
            try
            {
                this.priorities.AcceleratorItemsPriority = (int) this.numericUpDownAccelerator.Value;
                this.priorities.AnalogItemsPriority = (int) this.numericUpDownAnalog.Value;
                this.priorities.DisassembledItemsPriority = (int) this.numericUpDownDisassembled.Value;
                this.priorities.ExpiryItemsPriority = (int) this.numericUpDownExpiration.Value;
                this.priorities.MarginalityPriority = (int) this.numericUpDownMarginality.Value;
                this.priorities.ServiceItemsPriority = (int) this.numericUpDownServices.Value;
                this.priorities.ViewOnlyItemsPriority = (int) this.numericUpDownViewOnly.Value;
                this.priorities.NoLiquidItemsPriority = (int) this.numericUpDownNoLiquid.Value;
                this.priorities.RiskISGItemsPriority = (int) this.numericUpDownRiskISG.Value;
                this.priorities.RaitingSaleItemsPriority = (int) this.numericUpDownRaitingSale.Value;
                this.priorities.NeedFreeForLgotaPriority = (int) this.nudNeedFreeForLgota.Value;
                sysOption.VALUE = this.priorities.ToXML();
            }
            catch
            {
            }
        }

        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION sysOption)
        {
            try
            {
                // If parsing fails, or a stored value is outside a field's Minimum–Maximum (not
                // set by the designer, so NumericUpDown defaults apply), the exception is
                // swallowed. Fields assigned before the failure keep their new values, and later
                // fields keep their old values.
                this.priorities = new ralraRex.Dictionary.BusinessObjects.ItemColoringPriorities(sysOption.VALUE);
                this.numericUpDownAccelerator.Value = this.priorities.AcceleratorItemsPriority;
                this.numericUpDownAnalog.Value = this.priorities.AnalogItemsPriority;
                this.numericUpDownDisassembled.Value = this.priorities.DisassembledItemsPriority;
                this.numericUpDownExpiration.Value = this.priorities.ExpiryItemsPriority;
                this.numericUpDownMarginality.Value = this.priorities.MarginalityPriority;
                this.numericUpDownServices.Value = this.priorities.ServiceItemsPriority;
                this.numericUpDownViewOnly.Value = this.priorities.ViewOnlyItemsPriority;
                this.numericUpDownNoLiquid.Value = this.priorities.NoLiquidItemsPriority;
                this.numericUpDownRiskISG.Value = this.priorities.RiskISGItemsPriority;
                this.numericUpDownRaitingSale.Value = this.priorities.RaitingSaleItemsPriority;
                this.nudNeedFreeForLgota.Value = this.priorities.NeedFreeForLgotaPriority;
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a two-column table with labels in column 0 and editors in column 1.
        /// Rows 0–10 follow the same order that ValidateValues uses, and the twelfth row stays
        /// empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.numericUpDownAnalog = new NumericUpDown();
            this.numericUpDownServices = new NumericUpDown();
            this.numericUpDownAccelerator = new NumericUpDown();
            this.numericUpDownDisassembled = new NumericUpDown();
            this.numericUpDownExpiration = new NumericUpDown();
            this.numericUpDownViewOnly = new NumericUpDown();
            this.numericUpDownMarginality = new NumericUpDown();
            this.numericUpDownNoLiquid = new NumericUpDown();
            this.label8 = new Label();
            this.numericUpDownRiskISG = new NumericUpDown();
            this.label9 = new Label();
            this.numericUpDownRaitingSale = new NumericUpDown();
            this.label10 = new Label();
            this.tlp = new TableLayoutPanel();
            this.nudNeedFreeForLgota = new NumericUpDown();
            this.lNeedFreeForLgota = new Label();
            this.numericUpDownAnalog.BeginInit();
            this.numericUpDownServices.BeginInit();
            this.numericUpDownAccelerator.BeginInit();
            this.numericUpDownDisassembled.BeginInit();
            this.numericUpDownExpiration.BeginInit();
            this.numericUpDownViewOnly.BeginInit();
            this.numericUpDownMarginality.BeginInit();
            this.numericUpDownNoLiquid.BeginInit();
            this.numericUpDownRiskISG.BeginInit();
            this.numericUpDownRaitingSale.BeginInit();
            this.tlp.SuspendLayout();
            this.nudNeedFreeForLgota.BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x19d, 0x23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Цвет маржинальности";
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Fill;
            this.label2.Location = new Point(3, 0x23);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x19d, 0x23);
            this.label2.TabIndex = 1;
            this.label2.Text = "Цвет товара доступный только для просмотра";
            this.label3.AutoSize = true;
            this.label3.Dock = DockStyle.Fill;
            this.label3.Location = new Point(3, 0x46);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x19d, 0x23);
            this.label3.TabIndex = 2;
            this.label3.Text = "Сроки годности";
            this.label4.AutoSize = true;
            this.label4.Dock = DockStyle.Fill;
            this.label4.Location = new Point(3, 0x69);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x19d, 0x23);
            this.label4.TabIndex = 3;
            this.label4.Text = "Цвет разукомплектованных позиций";
            this.label5.AutoSize = true;
            this.label5.Dock = DockStyle.Fill;
            this.label5.Location = new Point(3, 0x8c);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x19d, 0x23);
            this.label5.TabIndex = 4;
            this.label5.Text = "Цвет товара акселератора";
            this.label6.AutoSize = true;
            this.label6.Dock = DockStyle.Fill;
            this.label6.Location = new Point(3, 0xaf);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x19d, 0x23);
            this.label6.TabIndex = 5;
            this.label6.Text = "Цвет строки Услуг в таблице";
            this.label7.AutoSize = true;
            this.label7.Dock = DockStyle.Fill;
            this.label7.Location = new Point(3, 0xd2);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x19d, 0x23);
            this.label7.TabIndex = 6;
            this.label7.Text = "Цвет товаров аналогов (Формирование предложений покупателю)";
            this.numericUpDownAnalog.Dock = DockStyle.Fill;
            this.numericUpDownAnalog.Location = new Point(0x1a6, 0xd5);
            this.numericUpDownAnalog.Name = "numericUpDownAnalog";
            this.numericUpDownAnalog.Size = new Size(0x45, 20);
            this.numericUpDownAnalog.TabIndex = 7;
            this.numericUpDownServices.Dock = DockStyle.Fill;
            this.numericUpDownServices.Location = new Point(0x1a6, 0xb2);
            this.numericUpDownServices.Name = "numericUpDownServices";
            this.numericUpDownServices.Size = new Size(0x45, 20);
            this.numericUpDownServices.TabIndex = 8;
            this.numericUpDownAccelerator.Dock = DockStyle.Fill;
            this.numericUpDownAccelerator.Location = new Point(0x1a6, 0x8f);
            this.numericUpDownAccelerator.Name = "numericUpDownAccelerator";
            this.numericUpDownAccelerator.Size = new Size(0x45, 20);
            this.numericUpDownAccelerator.TabIndex = 9;
            this.numericUpDownDisassembled.Dock = DockStyle.Fill;
            this.numericUpDownDisassembled.Location = new Point(0x1a6, 0x6c);
            this.numericUpDownDisassembled.Name = "numericUpDownDisassembled";
            this.numericUpDownDisassembled.Size = new Size(0x45, 20);
            this.numericUpDownDisassembled.TabIndex = 10;
            this.numericUpDownExpiration.Dock = DockStyle.Fill;
            this.numericUpDownExpiration.Location = new Point(0x1a6, 0x49);
            this.numericUpDownExpiration.Name = "numericUpDownExpiration";
            this.numericUpDownExpiration.Size = new Size(0x45, 20);
            this.numericUpDownExpiration.TabIndex = 11;
            this.numericUpDownViewOnly.Dock = DockStyle.Fill;
            this.numericUpDownViewOnly.Location = new Point(0x1a6, 0x26);
            this.numericUpDownViewOnly.Name = "numericUpDownViewOnly";
            this.numericUpDownViewOnly.Size = new Size(0x45, 20);
            this.numericUpDownViewOnly.TabIndex = 12;
            this.numericUpDownMarginality.Dock = DockStyle.Fill;
            this.numericUpDownMarginality.Location = new Point(0x1a6, 3);
            this.numericUpDownMarginality.Name = "numericUpDownMarginality";
            this.numericUpDownMarginality.Size = new Size(0x45, 20);
            this.numericUpDownMarginality.TabIndex = 13;
            this.numericUpDownNoLiquid.Dock = DockStyle.Fill;
            this.numericUpDownNoLiquid.Location = new Point(0x1a6, 0xf8);
            this.numericUpDownNoLiquid.Name = "numericUpDownNoLiquid";
            this.numericUpDownNoLiquid.Size = new Size(0x45, 20);
            this.numericUpDownNoLiquid.TabIndex = 15;
            this.label8.AutoSize = true;
            this.label8.Dock = DockStyle.Fill;
            this.label8.Location = new Point(3, 0xf5);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x19d, 0x23);
            this.label8.TabIndex = 14;
            this.label8.Text = "Цвет строки неликвидного товара";
            this.numericUpDownRiskISG.Dock = DockStyle.Fill;
            this.numericUpDownRiskISG.Location = new Point(0x1a6, 0x11b);
            this.numericUpDownRiskISG.Name = "numericUpDownRiskISG";
            this.numericUpDownRiskISG.Size = new Size(0x45, 20);
            this.numericUpDownRiskISG.TabIndex = 17;
            this.label9.AutoSize = true;
            this.label9.Dock = DockStyle.Fill;
            this.label9.Location = new Point(3, 0x118);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x19d, 0x23);
            this.label9.TabIndex = 16;
            this.label9.Text = "Цвет строки товара с риском ИСГ";
            this.numericUpDownRaitingSale.Dock = DockStyle.Fill;
            this.numericUpDownRaitingSale.Location = new Point(0x1a6, 0x13e);
            this.numericUpDownRaitingSale.Name = "numericUpDownRaitingSale";
            this.numericUpDownRaitingSale.Size = new Size(0x45, 20);
            this.numericUpDownRaitingSale.TabIndex = 19;
            this.label10.AutoSize = true;
            this.label10.Dock = DockStyle.Fill;
            this.label10.Location = new Point(3, 0x13b);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x19d, 0x23);
            this.label10.TabIndex = 18;
            this.label10.Text = "Цвет строки товара с рейтингом продаж";
            this.tlp.ColumnCount = 2;
            this.tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75f));
            this.tlp.Controls.Add(this.nudNeedFreeForLgota, 1, 10);
            this.tlp.Controls.Add(this.lNeedFreeForLgota, 0, 10);
            this.tlp.Controls.Add(this.label1, 0, 0);
            this.tlp.Controls.Add(this.numericUpDownRaitingSale, 1, 9);
            this.tlp.Controls.Add(this.numericUpDownMarginality, 1, 0);
            this.tlp.Controls.Add(this.label10, 0, 9);
            this.tlp.Controls.Add(this.label2, 0, 1);
            this.tlp.Controls.Add(this.numericUpDownRiskISG, 1, 8);
            this.tlp.Controls.Add(this.numericUpDownViewOnly, 1, 1);
            this.tlp.Controls.Add(this.label9, 0, 8);
            this.tlp.Controls.Add(this.label3, 0, 2);
            this.tlp.Controls.Add(this.numericUpDownNoLiquid, 1, 7);
            this.tlp.Controls.Add(this.numericUpDownExpiration, 1, 2);
            this.tlp.Controls.Add(this.label8, 0, 7);
            this.tlp.Controls.Add(this.label4, 0, 3);
            this.tlp.Controls.Add(this.numericUpDownAnalog, 1, 6);
            this.tlp.Controls.Add(this.numericUpDownServices, 1, 5);
            this.tlp.Controls.Add(this.label7, 0, 6);
            this.tlp.Controls.Add(this.numericUpDownAccelerator, 1, 4);
            this.tlp.Controls.Add(this.numericUpDownDisassembled, 1, 3);
            this.tlp.Controls.Add(this.label5, 0, 4);
            this.tlp.Controls.Add(this.label6, 0, 5);
            this.tlp.Location = new Point(3, 3);
            this.tlp.Name = "tlp";
            this.tlp.RowCount = 12;
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 8.333332f));
            this.tlp.Size = new Size(0x1ee, 0x1a6);
            this.tlp.TabIndex = 20;
            this.nudNeedFreeForLgota.Dock = DockStyle.Fill;
            this.nudNeedFreeForLgota.Location = new Point(0x1a6, 0x161);
            this.nudNeedFreeForLgota.Name = "nudNeedFreeForLgota";
            this.nudNeedFreeForLgota.Size = new Size(0x45, 20);
            this.nudNeedFreeForLgota.TabIndex = 21;
            this.lNeedFreeForLgota.AutoSize = true;
            this.lNeedFreeForLgota.Dock = DockStyle.Fill;
            this.lNeedFreeForLgota.Location = new Point(3, 0x15e);
            this.lNeedFreeForLgota.Name = "lNeedFreeForLgota";
            this.lNeedFreeForLgota.Size = new Size(0x19d, 0x23);
            this.lNeedFreeForLgota.TabIndex = 20;
            this.lNeedFreeForLgota.Text = "Цвет строки товара из группы \"Бесплатный отпуск по льготе\"";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.tlp);
            base.Name = "UCSysOptionItemColoringPriorities";
            base.Size = new Size(0x1f4, 0x24c);
            this.numericUpDownAnalog.EndInit();
            this.numericUpDownServices.EndInit();
            this.numericUpDownAccelerator.EndInit();
            this.numericUpDownDisassembled.EndInit();
            this.numericUpDownExpiration.EndInit();
            this.numericUpDownViewOnly.EndInit();
            this.numericUpDownMarginality.EndInit();
            this.numericUpDownNoLiquid.EndInit();
            this.numericUpDownRiskISG.EndInit();
            this.numericUpDownRaitingSale.EndInit();
            this.tlp.ResumeLayout(false);
            this.tlp.PerformLayout();
            this.nudNeedFreeForLgota.EndInit();
            base.ResumeLayout(false);
        }
    }
}
