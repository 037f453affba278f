/*
 * Edits one day count, labelled as the period after which documents sent out (KIZ_DOC) count as
 * outdated, and stores it in a SYS_OPTION as a serialized SysOptionKizPeriodExpiration.
 * Object2Control reads VALUE into the number box, and Control2Object writes the box back as a new
 * serialized object. The two calls share no state beyond the control itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.Constants
{
    public class UCSysOptionKizPeriodExpiration : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private Label label1;
        private NumericUpDown numericUpDownDays;
        private Label label2;

        public UCSysOptionKizPeriodExpiration()
        {
            InitializeComponent();
        }

        public UserControl Control // свойство, обязательное к реализации интерфейсом ISysOptionEditor
        {
            get { return this; }
        }

        // метод проверки корректности введенных данных до сохранения изменений. 
        // Возвращает Exception, который содержит ошибку.
        public Exception ValidateValues()
        {
            // Null reports no error, as the box only holds values from 30 to 365.
            return null;

        }

        // этот метод сохраняет внутренние значения пользовательского контрола в значения системной константы (объект item, ссылка на который передается в качестве параметра)
        // item – системная константа, ссылка на которую передается в качестве параметра
        public void Control2Object(SYS_OPTION item)
        {
            // Building a fresh object on every save means any other members keep their defaults in
            // the saved VALUE.
            SysOptionKizPeriodExpiration opt = new SysOptionKizPeriodExpiration();
            // The decimal is cast to int; with the box's default of no decimal places, 120 saves
            // as 120.
            opt.Timespan = (int)numericUpDownDays.Value;
            item.VALUE = SysOption.Serialize<SysOptionKizPeriodExpiration>(opt);
        }

        // Этот метод обновляет внутренние значения пользовательского контрола на основе информации о системной константе, которая хранится в параметре item
        public void Object2Control(SYS_OPTION item)
        {
            // A blank or null VALUE is replaced with the fixed text "<XML/>" before deserializing.
            SysOptionKizPeriodExpiration opt = SysOption.Deserialize<SysOptionKizPeriodExpiration>(
                !string.IsNullOrWhiteSpace(item.VALUE) ? item.VALUE : "<XML/>");
            // Stored values are clamped to 30..365 before assignment. For example, 5 becomes 30,
            // 400 becomes 365, and 120 stays 120.
            numericUpDownDays.Value = opt.Timespan < 30 ? 30 : opt.Timespan > 365 ? 365 : opt.Timespan;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is the designer layout. Minimum and the starting Value are both 30, so the box
        /// opens at its lowest allowed value until Object2Control sets it.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.numericUpDownDays = new NumericUpDown();
            this.label2 = new Label();
            ((ISupportInitialize)(this.numericUpDownDays)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(466, 17);
            this.label1.TabIndex = 4;
            this.label1.Text = "Период \"устаревания\" документов, отправляемых в МДЛП(KIZ_DOC)";
            // 
            // numericUpDownDays
            // 
            this.numericUpDownDays.Location = new Point(20, 50);
            this.numericUpDownDays.Maximum = new decimal(new int[] {
                365,
                0,
                0,
                0});
            this.numericUpDownDays.Minimum = new decimal(new int[] {
                30,
                0,
                0,
                0});
            this.numericUpDownDays.Name = "numericUpDownDays";
            this.numericUpDownDays.Size = new Size(100, 22);
            this.numericUpDownDays.TabIndex = 3;
            this.numericUpDownDays.UpDownAlign = LeftRightAlignment.Left;
            this.numericUpDownDays.Value = new decimal(new int[] {
                30,
                0,
                0,
                0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(125, 52);
            this.label2.Name = "label2";
            this.label2.Size = new Size(40, 17);
            this.label2.TabIndex = 5;
            this.label2.Text = "дней";
            // 
            // UCSysOptionKizPeriodExpiration
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericUpDownDays);
            this.Name = "UCSysOptionKizPeriodExpiration";
            this.Size = new Size(500, 200);
            ((ISupportInitialize)(this.numericUpDownDays)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }
}
