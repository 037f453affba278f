using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Поле выбора значения из справочника: текст выбранного значения и кнопки выбора ("...") и
    /// очистки. Кнопка выбора, F4 (и Enter, пробел, если разрешены) вызывают SelectEntity, которое
    /// наследник открывает своим справочником; Delete очищает значение. Смена значения
    /// поднимает OnValueChanged.
    /// </summary>
    public class DictionarySelectControl : UserControl
    {
        /// <summary>
        /// Назначение кнопки поля.
        /// </summary>
        public enum ButtonType
        {
            Select,
            Clear,
            Info
        }

        /// <summary>
        /// Кнопка поля: рисует свой знак по ButtonType.
        /// </summary>
        public class ButtonEx : Button
        {
            private ButtonType buttonType = ButtonType.Select;

            public ButtonEx()
            {
                TabStop = false;
                FlatStyle = FlatStyle.Standard;
            }

            public ButtonType ButtonType
            {
                get { return buttonType; }
                set
                {
                    buttonType = value;
                    Text = value == ButtonType.Select ? "..." : value == ButtonType.Clear ? "x" : string.Empty;
                    Invalidate();
                }
            }
        }

        protected readonly TextBox textBox;
        protected readonly ButtonEx buttonSelect;
        protected readonly ButtonEx buttonClear;
        protected DataRowItem _selectedItem;
        /// <summary>Код плагина-справочника, из которого наследник выбирает значение.</summary>
        protected string _pluginMnemocode;
        protected ELikeTextOption _eLikeTextOption = ELikeTextOption.Both;
        private bool readOnly;

        public DictionarySelectControl()
        {
            textBox = new TextBox { Dock = DockStyle.Fill };
            buttonSelect = new ButtonEx { Dock = DockStyle.Right, Width = 22, ButtonType = ButtonType.Select };
            buttonClear = new ButtonEx { Dock = DockStyle.Right, Width = 22, ButtonType = ButtonType.Clear };
            Controls.Add(textBox);
            Controls.Add(buttonClear);
            Controls.Add(buttonSelect);
            Height = textBox.PreferredHeight;
            UseSpaceToOpenPlugin = false;
            UseEnterToOpenPlugin = true;

            buttonSelect.Click += delegate { OpenEntity(); };
            buttonClear.Click += delegate { if (!ReadOnly) ClearData(); };
            textBox.KeyDown += TextBoxKeyDown;
            textBox.KeyPress += delegate(object sender, KeyPressEventArgs e) { OnKeyPress(e); };
            textBox.KeyUp += delegate(object sender, KeyEventArgs e) { OnKeyUp(e); };
            textBox.TextChanged += delegate { OnTextChanged(EventArgs.Empty); };
            textBox.DoubleClick += delegate { if (textBox.ReadOnly) OpenEntity(); };
        }

        /// <summary>
        /// Значение выбрано или очищено.
        /// </summary>
        public event EventHandler OnValueChanged;

        /// <summary>
        /// Как текст поля сравнивается со строками справочника при поиске.
        /// </summary>
        [DefaultValue(ELikeTextOption.Both)]
        public ELikeTextOption ELikeTextOption
        {
            get { return _eLikeTextOption; }
            set { _eLikeTextOption = value; }
        }

        /// <summary>
        /// Выбранная строка справочника; null - ничего не выбрано.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataRowItem SelectedItem
        {
            get { return _selectedItem; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object Value
        {
            get { return _selectedItem; }
        }

        /// <summary>
        /// Enter открывает справочник (или ищет набранный текст).
        /// </summary>
        [DefaultValue(true)]
        public bool UseEnterToOpenPlugin { get; set; }

        /// <summary>
        /// Пробел в пустом поле открывает справочник.
        /// </summary>
        [DefaultValue(false)]
        public bool UseSpaceToOpenPlugin { get; set; }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                textBox.ReadOnly = value;
                buttonSelect.Enabled = !value;
                buttonClear.Enabled = !value;
            }
        }

        /// <summary>
        /// Скрывает кнопку очистки.
        /// </summary>
        [DefaultValue(false)]
        public bool ButtonClearHidden
        {
            get { return !buttonClear.Visible; }
            set { buttonClear.Visible = !value; }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return textBox == null ? base.Text : textBox.Text; }
            set
            {
                if (textBox == null)
                    base.Text = value;
                else
                    textBox.Text = value;
            }
        }

        public override Color BackColor
        {
            get { return textBox == null ? base.BackColor : textBox.BackColor; }
            set
            {
                if (textBox == null)
                    base.BackColor = value;
                else
                    textBox.BackColor = value;
            }
        }

        public bool AcceptsReturn
        {
            get { return textBox.AcceptsReturn; }
            set { textBox.AcceptsReturn = value; }
        }

        public TextBox TextBox
        {
            get { return textBox; }
        }

        /// <summary>
        /// Убирает поля вокруг поля ввода (элемент редактирования в ячейке таблицы).
        /// </summary>
        public void SetMargins()
        {
            Padding = Padding.Empty;
            textBox.Margin = Padding.Empty;
        }

        /// <summary>
        /// Выделяет весь текст поля ввода.
        /// </summary>
        public void SelectAll()
        {
            textBox.SelectAll();
        }

        /// <summary>
        /// Открывает выбор значения; наследник показывает свой справочник.
        /// </summary>
        protected virtual void SelectEntity()
        {
        }

        /// <summary>
        /// Набранный текст: наследник ищет его в справочнике; здесь - открывает выбор.
        /// </summary>
        protected virtual void SearchText()
        {
            OpenEntity();
        }

        /// <summary>
        /// Открывает выбор значения; после выбора нового значения фокус остаётся в поле
        /// (FocusAfterSelectEntity), если он не должен перейти к следующему полю.
        /// </summary>
        protected void OpenEntity()
        {
            if (ReadOnly || !Enabled)
                return;
            DataRowItem before = _selectedItem;
            SelectEntity();
            if (_selectedItem != null && !ReferenceEquals(_selectedItem, before)
                && FocusAfterSelectEntity && !SelectNextControlAfterSelectEntity && CanFocus && !IsDisposed)
                Focus();
        }

        /// <summary>
        /// После выбора значения фокус остаётся в поле.
        /// </summary>
        [DefaultValue(false)]
        public bool FocusAfterSelectEntity { get; set; }

        /// <summary>
        /// После выбора значения фокус переходит к следующему полю формы.
        /// </summary>
        [DefaultValue(false)]
        public bool SelectNextControlAfterSelectEntity { get; set; }

        /// <summary>
        /// Есть куда перевести фокус после выбора: поле стоит на форме.
        /// </summary>
        protected bool CanSelectNextControlAfterSelectEntity
        {
            get { return Parent != null && !IsDisposed; }
        }

        /// <summary>
        /// Переводит фокус к следующему полю формы (по порядку обхода).
        /// </summary>
        public void SelectNextControl()
        {
            if (Parent != null)
                Parent.SelectNextControl(this, true, true, true, true);
        }

        [DefaultValue(false)]
        public bool Multiline
        {
            get { return textBox.Multiline; }
            set { textBox.Multiline = value; }
        }

        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlign
        {
            get { return textBox.TextAlign; }
            set { textBox.TextAlign = value; }
        }

        /// <summary>Наибольшая длина набираемого текста.</summary>
        [DefaultValue(32767)]
        public int MaxLength
        {
            get { return textBox.MaxLength; }
            set { textBox.MaxLength = value; }
        }

        /// <summary>
        /// Очищает значение и текст и сообщает о смене.
        /// </summary>
        public virtual void ClearData()
        {
            _selectedItem = null;
            ValueChanged();
        }

        /// <summary>
        /// Показывает текст выбранного значения и поднимает OnValueChanged.
        /// </summary>
        protected virtual void ValueChanged()
        {
            ShowSelectedText();
            if (OnValueChanged != null)
                OnValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Текст поля - текст выбранного значения.
        /// </summary>
        protected void ShowSelectedText()
        {
            textBox.Text = _selectedItem == null ? string.Empty : _selectedItem.Text;
        }

        /// <summary>
        /// Текст поля отличается от текста значения - пользователь что-то набрал.
        /// </summary>
        protected bool TextTyped
        {
            get { return textBox.Text != (_selectedItem == null ? string.Empty : (_selectedItem.Text ?? string.Empty)); }
        }

        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
            if (e.Handled || ReadOnly || !Enabled)
                return;
            if (e.KeyCode == Keys.F4 || (e.KeyCode == Keys.Down && e.Alt))
            {
                e.Handled = e.SuppressKeyPress = true;
                OpenEntity();
            }
            else if (e.KeyCode == Keys.Enter && UseEnterToOpenPlugin && !textBox.AcceptsReturn)
            {
                e.Handled = e.SuppressKeyPress = true;
                if (TextTyped && textBox.Text.Trim().Length > 0)
                    SearchText();
                else
                    OpenEntity();
            }
            else if (e.KeyCode == Keys.Space && UseSpaceToOpenPlugin && textBox.TextLength == 0)
            {
                e.Handled = e.SuppressKeyPress = true;
                OpenEntity();
            }
            else if (e.KeyCode == Keys.Delete && (e.Control || textBox.SelectionLength == textBox.TextLength) && buttonClear.Visible)
            {
                e.Handled = e.SuppressKeyPress = true;
                ClearData();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            textBox.Focus();
        }
    }
}
