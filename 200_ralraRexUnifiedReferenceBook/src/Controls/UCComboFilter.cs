/*
 * Builds a one-line filter editor from a field combo, an operator combo and a text box laid out in
 * a table, and ToString turns the current choice into a condition string such as Name LIKE 'abc%'.
 * The field list always starts with the <Empty> sentinel item. Add, Remove and Clear edit that
 * list and then rebind it to the field combo. Choosing the sentinel hides the operator and text
 * inputs, and every change of field clears the typed text. Column widths follow the widest
 * measured operator and field captions.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;

using System.Drawing;

using System.Windows.Forms;



namespace ralraRex.UnifiedReferenceBook.Controls
{
    public class UCComboFilter : UserControl
    {
        /// <summary>
        /// Bound as the field combo's DataSource, with the _empty sentinel at index 0.
        /// </summary>
        private readonly List<FieldItem> _fields;

        /// <summary>
        /// Widest field caption measured by Add, in pixels. It only grows until Clear sets it back
        /// to zero.
        /// </summary>
        private int _maxTextWidth;

        private IContainer components;

        private TableLayoutPanel table;

        private ComboBox comboField;

        private ComboBox comboOperator;

        private TextBox textCondition;



        /// <summary>
        /// Sentinel meaning no filter. The selection handler and ToString compare it by reference.
        /// </summary>
        private readonly FieldItem _empty = new FieldItem("<Empty>", "<Пустой фильтр>");



        public UCComboFilter()
        {
            InitializeComponent();



            // выставляем ширину текстовых фильтров по размеру

            string[] ops = {"%", "=", "<>"};

            // Keeps the widest measured operator. If the three texts measure 8, 9 and 15 px,
            // TextWidth gives 28, 29 and 35, so w ends as 35.
            int w = 0, t;

            foreach (var op in ops)

            {

                t = TextWidth(op);

                if (w < t) w = t;

            }



            // Column 3 holds the operator combo, so its width replaces the 50px set in
            // InitializeComponent.
            table.ColumnStyles[3].SizeType = SizeType.Absolute;

            table.ColumnStyles[3].Width = w;



            // заполняем комбо выбора операций

            comboOperator.DataSource = ops;

            comboOperator.SelectedIndex = 0;



            // заполняем комбо выбора полей

            _fields = new List<FieldItem>();

            // The sentinel goes in first so that it sits at index 0 of the bound list.
            _fields.Add(_empty);

            comboField.MaxDropDownItems = 10;

            comboField.DataSource = _fields;

            // Subscribed after binding, so the binding above does not run the handler.
            comboField.SelectedIndexChanged += ComboField_SelectedIndexChanged;
        }



        /// <summary>

        /// Пробрасывает событие нижнего текстового поля

        /// </summary>

        public new event KeyEventHandler KeyDown

        {

            // Handlers attach to the text box, so they fire only for keys pressed in the condition
            // field.
            add { textCondition.KeyDown += value; }

            remove { textCondition.KeyDown -= value; }

        }



        public string SelectedName

        {

            get

            {

                // Returns an empty string when nothing is selected, and the sentinel returns its
                // own name "<Empty>".
                if (comboField.SelectedItem == null) return "";

                return ((FieldItem) comboField.SelectedItem).Name;

            }

        }



        private void ComboField_SelectedIndexChanged(object sender, EventArgs e)

        {

            // The sentinel hides both inputs and any real field shows them.
            comboOperator.Visible = textCondition.Visible = (comboField.SelectedItem != _empty);

            textCondition.Text = "";

        }



        /// <summary>

        /// Вычисляет ширину текста в пикселях

        /// </summary>

        private int TextWidth(string text)

        {

            var bitmap = new Bitmap(10, 10);

            int width;



            using (Graphics graphics = Graphics.FromImage(bitmap))

            {

                // Measures with the field combo's font and adds 20 pixels, so 35.7 becomes 55
                // after truncation.
                float w = graphics.MeasureString(text, comboField.Font).Width + 20;

                width = (int) w; // не округляем

            }

            return width;

        }



        /// <summary>

        /// Выставляет фильтр "Пустой фильтр"

        /// </summary>

        public void SetEmpty()

        {

            comboField.SelectedItem = _empty;

        }

        /// <summary>

        /// Выставляет фильтр по указанному тексту в комбо

        /// </summary>

        public void SetByText(string text)

        {

            // Selects the first item whose caption matches exactly. If none matches, the selection
            // is left unchanged.
            foreach (FieldItem field in _fields)

                if (field.Text == text)

                {

                    comboField.SelectedItem = field;

                    break;

                }

        }



        /// <summary>

        /// Выставляет фильтр по указанному имени поля в комбо

        /// </summary>

        public void SetByName(string name)

        {

            // Same as SetByText but matches on Name, which is what Equals compares.
            foreach (FieldItem field in _fields)

                if (field.Name == name)

                {

                    comboField.SelectedItem = field;

                    break;

                }

        }



        /// <summary>

        /// Добавляет строку в возможные фильтры и ее ширину в комбо

        /// </summary>

        public void Add(string name, string text)

        {

            // Names or captions that are null, empty or whitespace are ignored entirely.
            if (name == null || name.Trim() == "" || text == null || text.Trim() == "") return;



            int w = TextWidth(text);

            // The width is taken before the duplicate check, so a rejected duplicate can still
            // widen column 1.
            if (_maxTextWidth < w) _maxTextWidth = w;



            var field = new FieldItem(name, text);



            // Column 1 holds the field combo.
            table.ColumnStyles[1].SizeType = SizeType.Absolute;

            table.ColumnStyles[1].Width = _maxTextWidth;



            // Equals compares Name only, so an item with an existing name and a new caption is not
            // added.
            if (_fields.Contains(field)) return;



            _fields.Add(field);

            // Setting the source to null before rebinding makes the combo rebuild its items from
            // the changed list.
            comboField.DataSource = null;

            comboField.DataSource = _fields;

            // Selecting the new field raises SelectedIndexChanged, which shows the inputs and
            // clears the text.
            comboField.SelectedItem = field;

        }



        /// <summary>

        /// Удаляет строку из фильтров, ширину не убирает

        /// </summary>

        public void Remove(string name)

        {

            // The sentinel is never removed, so <Empty> stays in the list.
            if (name == null || name.Trim() == "" || name == _empty.Name) return;



            FieldItem field = null;

            foreach (FieldItem item in _fields)

                if (item.Name == name)

                {

                    field = item;

                    break;

                }



            if (field != null)
            {
                _fields.Remove(field);

                // Rebinds the same way Add does so that the removed item disappears from the
                // combo.
                comboField.DataSource = null;

                comboField.DataSource = _fields;
            }

        }



        /// <summary>

        /// Удаляет все фильтры и ширину

        /// </summary>

        public void Clear()

        {

            _fields.Clear();

            _fields.Add(_empty);

            comboField.DataSource = null;

            comboField.DataSource = _fields;

            // Column 1 keeps its last width until the next Add recomputes it.
            _maxTextWidth = 0;

        }



        public override string ToString()

        {

            // Yields no condition when nothing is selected, when the sentinel is selected, or when
            // the text is blank.
            if (comboField.SelectedItem == null

                ||

                comboField.SelectedItem == _empty

                ||

                textCondition.Text == null

                ||

                textCondition.Text.Trim() == "") return "";

            // Index 0 ('%') becomes a LIKE prefix match with a trailing %, while other operators
            // are used as they are. Single quotes are doubled. For example, field Name with '%'
            // and text O'Ne gives Name LIKE 'O''Ne%', and '=' with 5 gives Name = '5'.
            return string.Format(

                "{0} {1} '{2}{3}'",

                ((FieldItem) comboField.SelectedItem).Name,

                (comboOperator.SelectedIndex == 0)

                    ? "LIKE"

                    : comboOperator.Items[comboOperator.SelectedIndex],

                textCondition.Text.Replace("'", "''"),

                (comboOperator.SelectedIndex == 0) ? "%" : ""

                );

        }



        protected override void Dispose(bool disposing)

        {

            if (disposing && components != null)

            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }



        /// <summary>
        /// Seven columns put 3px spacers around the field combo (40%), the operator combo (50px)
        /// and the text box (60%), and three rows put 3px above and below. The text box starts
        /// hidden.
        /// </summary>
        private void InitializeComponent()

        {

            table = new TableLayoutPanel();

            comboField = new ComboBox();

            comboOperator = new ComboBox();

            textCondition = new TextBox();

            table.SuspendLayout();

            SuspendLayout();

            //

            // table

            //

            table.ColumnCount = 7;

            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));

            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));

            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));

            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));

            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));

            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));

            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));

            table.Controls.Add(comboField, 1, 1);

            table.Controls.Add(comboOperator, 3, 1);

            table.Controls.Add(textCondition, 5, 1);

            table.Dock = DockStyle.Fill;

            table.Location = new Point(0, 0);

            table.Name = "table";

            table.RowCount = 3;

            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 3F));

            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 3F));

            table.Size = new Size(400, 26);

            table.TabIndex = 0;

            //

            // comboField

            //

            comboField.Dock = DockStyle.Fill;

            comboField.DropDownStyle = ComboBoxStyle.DropDownList;

            comboField.FormattingEnabled = true;

            comboField.Location = new Point(3, 3);

            comboField.Margin = new Padding(0);

            comboField.Name = "comboField";

            comboField.Size = new Size(134, 21);

            comboField.TabIndex = 0;

            //

            // comboOperator

            //

            comboOperator.Dock = DockStyle.Fill;

            comboOperator.DropDownStyle = ComboBoxStyle.DropDownList;

            comboOperator.FormattingEnabled = true;

            comboOperator.Location = new Point(140, 3);

            comboOperator.Margin = new Padding(0);

            comboOperator.Name = "comboOperator";

            comboOperator.Size = new Size(50, 21);

            comboOperator.TabIndex = 1;

            //

            // textCondition

            //

            textCondition.Dock = DockStyle.Fill;

            textCondition.Location = new Point(193, 3);

            textCondition.Margin = new Padding(0);

            textCondition.Name = "textCondition";

            textCondition.Size = new Size(201, 20);

            textCondition.TabIndex = 2;

            textCondition.Visible = false;

            //

            // UCComboFilter

            //

            AutoScaleDimensions = new SizeF(6F, 13F);

            AutoScaleMode = AutoScaleMode.Font;

            Controls.Add(table);

            Margin = new Padding(0);

            MaximumSize = new Size(0, 26);

            MinimumSize = new Size(400, 26);

            Name = "UCComboFilter";

            Size = new Size(400, 26);

            table.ResumeLayout(false);

            table.PerformLayout();

            ResumeLayout(false);

        }



        /// <summary>
        /// Combo item that pairs a field name with its shown caption. ToString supplies the caption
        /// the combo displays.
        /// </summary>
        private class FieldItem

        {

            private string _name;

            private string _text;



            public FieldItem(string name, string text)

            {

                _name = name;

                _text = text;

            }



            public string Name

            {

                get { return _name; }

                set { _name = value; }

            }



            public string Text

            {

                get { return _text; }

                set { _text = value; }

            }



            /// <summary>
            /// Equal only to another object of exactly this type with the same Name. Text is not
            /// compared.
            /// </summary>
            public override bool Equals(object obj)

            {

                if (ReferenceEquals(null, obj)) return false;

                if (ReferenceEquals(this, obj)) return true;

                if (obj.GetType() != typeof (FieldItem)) return false;

                return Equals((FieldItem) obj);

            }



            public override string ToString()

            {

                return Text;

            }



            private bool Equals(FieldItem other)

            {

                if (ReferenceEquals(null, other)) return false;

                if (ReferenceEquals(this, other)) return true;

                return Equals(other._name, _name);

            }



            public override int GetHashCode()

            {

                unchecked

                {

                    return ((_name != null ? _name.GetHashCode() : 0)*397) ^ (_text != null ? _text.GetHashCode() : 0);

                }

            }

        }
    }
}
