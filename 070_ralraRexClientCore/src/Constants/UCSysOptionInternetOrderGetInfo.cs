/*
 * Edits one system option as a yes/no choice plus a day count, and converts between those controls
 * and the serialized VALUE of a SYS_OPTION. Object2Control reads VALUE through
 * SysOption.Deserialize into the combo box and the number box. Control2Object builds a fresh
 * SysOptionInternetOrderGetInfo from the two controls and serializes it back. Choosing "Да"
 * enables the day count and choosing "Нет" disables it. When Object2Control changes the selection,
 * that same handler sets the enabled state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.MetaData.Cache;


namespace ralraRex.Client.Core.Constants
{

    public class UCSysOptionInternetOrderGetInfo : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private ComboBox comboBoxInternetOrderGetInfo;
        private NumericUpDown numericInternetOrderGetInfo;

        public UCSysOptionInternetOrderGetInfo()
        {
            // The combo box is created here, so this call must come before InitComboBoxValue fills
            // it.
            InitializeComponent();
            InitComboBoxValue();

            // The handler is subscribed after the items are added, and until an item is selected
            // the number box keeps its default enabled state.
            this.comboBoxInternetOrderGetInfo.SelectedIndexChanged += comboBoxInternetOrderGetInfo_SelectedIndexChanged;
        }

        void comboBoxInternetOrderGetInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler compares the visible text, so it depends on the exact strings added in
            // InitComboBoxValue; any other text leaves Enabled as it was.
            if (this.comboBoxInternetOrderGetInfo.Text == "Да")
                this.numericInternetOrderGetInfo.Enabled = true;
            else if (comboBoxInternetOrderGetInfo.Text == "Нет")
                this.numericInternetOrderGetInfo.Enabled = false;
        }

        // Инициализация значение контрола
        private void InitComboBoxValue()
        {
            // Clearing first leaves exactly these two items, with "Нет" at index 0 and "Да" at
            // index 1.
            comboBoxInternetOrderGetInfo.Items.Clear();
            comboBoxInternetOrderGetInfo.Items.Add("Нет");
            comboBoxInternetOrderGetInfo.Items.Add("Да");
        }

        public UserControl Control // свойство, обязательное к реализации интерфейсом ISysOptionEditor
        {
            get { return this; }
        }

        // метод проверки корректности введенных данных до сохранения изменений. 
        // Возвращает Exception, который содержит ошибку.
        public Exception ValidateValues()
        {
            // Null means no error: the drop-down list only offers its own items and the number box
            // keeps to its range, so nothing is checked here.
            return null;

        }

        // этот метод сохраняет внутренние значения пользовательского контрола в значения системной константы (объект item, ссылка на который передается в качестве параметра)
        // item – системная константа, ссылка на которую передается в качестве параметра
        public void Control2Object(SYS_OPTION item)
        {
            // Value takes the combo text as shown, and Days casts the decimal to int.
            var opt = new SysOptionInternetOrderGetInfo()
            {
                Value = this.comboBoxInternetOrderGetInfo.Text,
                Days = (int)this.numericInternetOrderGetInfo.Value
            };
            item.VALUE = SysOption.Serialize<SysOptionInternetOrderGetInfo>(opt);
        }

        // Этот метод обновляет внутренние значения пользовательского контрола на основе информации о системной константе, которая хранится в параметре item
        public void Object2Control(SYS_OPTION item)
        {
            if (item.VALUE != null)
            {
                SysOptionInternetOrderGetInfo opt = SysOption.Deserialize<SysOptionInternetOrderGetInfo>(item.VALUE);
                if (opt != null)
                {
                    // A stored Value that is not one of the two items gives index -1 and leaves
                    // the current selection untouched.
                    int index = comboBoxInternetOrderGetInfo.Items.IndexOf(opt.Value);
                    if (index >= 0)
                        comboBoxInternetOrderGetInfo.SelectedIndex = index;
                    // Days must lie between 0 and the 100000000 maximum set in
                    // InitializeComponent, or the NumericUpDown setter throws
                    // ArgumentOutOfRangeException; no clamping is done here.
                    this.numericInternetOrderGetInfo.Value = opt.Days;
                }

            }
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
        /// This is the designer layout. The Maximum array holds the decimal's low, middle and high
        /// 32-bit words plus a flags word, so {100000000, 0, 0, 0} is 100000000 with scale 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxInternetOrderGetInfo = new ComboBox();
            this.numericInternetOrderGetInfo = new NumericUpDown();
            ((ISupportInitialize)(this.numericInternetOrderGetInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxInternetOrderGetInfo
            // 
            this.comboBoxInternetOrderGetInfo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxInternetOrderGetInfo.FormattingEnabled = true;
            this.comboBoxInternetOrderGetInfo.Location = new Point(3, 3);
            this.comboBoxInternetOrderGetInfo.Name = "comboBoxInternetOrderGetInfo";
            this.comboBoxInternetOrderGetInfo.Size = new Size(77, 21);
            this.comboBoxInternetOrderGetInfo.TabIndex = 0;
            // 
            // numericInternetOrderGetInfo
            // 
            this.numericInternetOrderGetInfo.Location = new Point(3, 43);
            this.numericInternetOrderGetInfo.Maximum = new decimal(new int[] {
                100000000,
                0,
                0,
                0});
            this.numericInternetOrderGetInfo.Name = "numericInternetOrderGetInfo";
            this.numericInternetOrderGetInfo.Size = new Size(77, 20);
            this.numericInternetOrderGetInfo.TabIndex = 5;
            // 
            // UCSysOptionInternetOrderGetInfo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.numericInternetOrderGetInfo);
            this.Controls.Add(this.comboBoxInternetOrderGetInfo);
            this.Name = "UCSysOptionInternetOrderGetInfo";
            this.Size = new Size(183, 132);
            ((ISupportInitialize)(this.numericInternetOrderGetInfo)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
