/*
 * Combines a value text box, a type combo box and an "Авто" check box into one filter input, with
 * an MFSCollection bound to the combo box that validates the text and tracks the auto flag. The
 * collection exists only after the Items setter or the list constructor runs; until then Items
 * returns null, validation is skipped and the auto check box does nothing. Each text edit, auto
 * toggle or type selection raises SelectedMFSItemChanged with a freshly built MFSValueType
 * snapshot. Auto-flag changes flow both ways: the check box pushes into the collection, and the
 * collection's AllowAutoSelectionItemChanged event sets the check box back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MFS;

namespace ralraRex.Controls.NewControls.MFS
{
    /// <summary>
    /// Мульти Фильтр Строка (MFS - Multi filter String)
    /// </summary>
    public partial class MultiFilterString : UserControl
    {
        /// <summary>
        /// Метаданые о MFS
        /// </summary>
        private MFSCollection mMFSCollection;

        /// <summary>
        /// Разрешено ли показывать ошибку проверки?
        /// </summary>
        private bool allowShowValidatedError;

        /// <summary>
        /// Handlers receive the control and a snapshot of its text, selected type and auto flag
        /// taken when the event is raised.
        /// </summary>
        public delegate void SelectedMFSItemEventHandler(object sender, SelectedMFSItemChangedEventArgs e);

        /// <summary>
        /// Событие изменения
        /// </summary>
        public event MultiFilterString.SelectedMFSItemEventHandler SelectedMFSItemChanged;

        #region Свойства

        /// <summary>
        /// Возвращает выбранное значение контрола
        /// </summary>
        public MFSValueType SelectedMFSValue
        {
            // Builds a new MFSValueType on every read, so each read is a separate object; Type is
            // null when the combo box's selected item is not an MFSItem.
            get { return new MFSValueType(this.teValue.Text, this.MFSTypeComboBox.SelectedItem as MFSItem, this.chkAuto.Checked); }
        }

        /// <summary>
        /// Показывать ошибки проверки ввода?
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Показывать ошибки проверки ввода?")]
        [System.ComponentModel.Browsable(true)]
        public bool AllowShowValidatedError
        {
            // Read only by OnValid, so a new value takes effect on the next text edit or auto
            // toggle.
            get { return this.allowShowValidatedError; }
            set { this.allowShowValidatedError = value; }
        }

        /// <summary>
        /// Возвращает контрол типа
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Тип")]
        public ralraRexComboBoxEdit MFSTypeComboBox
        {
            get { return this.cbeType; }
        }

        /// <summary>
        /// Возвращает контрол значения
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Значение")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ralraRexTextEdit ValueTextBox
        {
            get { return this.teValue; }
        }

        /// <summary>
        /// Возвращает контрол сплитера
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Сплитер")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SplitContainer SpliterControlBox
        {
            get { return this.splcMain; }
        }

        /// <summary>
        /// Возвращает контрол авто
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Авто?")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CheckBox AutoCheckBox
        {
            get { return this.chkAuto; }
        }

        /// <summary>
        /// Элементы 
        /// </summary>
        [Browsable(false)]
        [Description("Элементы")]
        public System.ComponentModel.BindingList<MFSItem> Items
        {
            get
            {
                // Stays null with the default constructor until Items is assigned.
                if (this.mMFSCollection != null)
                    return this.mMFSCollection.Items;
                return null;
            }
            set
            {
                // Assigning replaces the whole collection and sets auto mode on, rather than
                // editing the current list.
                InitializeInnerComponents(value);
            }
        }

        #endregion Свойства

        #region Конструкторы
        
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public MultiFilterString()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="pItemList">Элементы</param>
        public MultiFilterString(System.ComponentModel.BindingList<MFSItem> pItemList)
        {
            InitializeComponent();

            // Binds the given list to cbeType right after the designer has created it.
            InitializeInnerComponents(pItemList);
        }

        #endregion Конструкторы

        #region Методы
        
        /// <summary>
        /// Инициализация внутриконтрольных компонент
        /// </summary>
        /// <param name="pItemList"></param>
        private void InitializeInnerComponents(System.ComponentModel.BindingList<MFSItem> pItemList)
        {
            // The previous collection is disposed before a new one is bound to the same cbeType.
            if (this.mMFSCollection != null)
                this.mMFSCollection.Dispose();
            this.mMFSCollection = new MFSCollection(this.cbeType, pItemList);
            this.mMFSCollection.AllowAutoSelectionItemChanged += OnAutoTypeCheckedChanged;
            // CheckedChanged fires only when the value actually changes, so if the box is already
            // checked, chkAuto_CheckedChanged does not run here and no event is raised.
            this.chkAuto.Checked = true;
        }

        /// <summary>
        /// Производит проверку введенного значения на соответствие шаблону, установленным свойством MFSType.
        /// Если свойство MFSType не установлено, то проверки не проводится.
        /// В случае неудачной проверки, установит в ErrorProvider необходимое сообщение.
        /// </summary>
        private void OnValid()
        {
            // Clears the error first, so a valid value, or a failing one while display is off,
            // leaves no old icon behind.
            this.errProvider.SetError(this, string.Empty);

            if (this.mMFSCollection != null)
            {
                // Validate runs either way. For example, a failing text with
                // AllowShowValidatedError false shows no icon, while the same text with it true
                // shows "Неверные данные".
                if (!this.mMFSCollection.Validate(this.teValue.Text)
                    &&
                    this.AllowShowValidatedError)
                    this.errProvider.SetError(this, "Неверные данные");
            }
        }

        /// <summary>
        /// Авто выбор типа изменился
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры события</param>
        private void OnAutoTypeCheckedChanged(object sender, AllowAutoSelectionItemEventArgs e)
        {
            // Setting Checked raises chkAuto_CheckedChanged, which writes the flag back into the
            // collection; the equality check skips that write when both already agree.
            if (this.chkAuto.Checked != e.Value)
                this.chkAuto.Checked = e.Value;
        }

        private void chkAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (this.mMFSCollection != null)
            {
                // The collection may respond by raising AllowAutoSelectionItemChanged, which
                // OnAutoTypeCheckedChanged handles.
                this.mMFSCollection.AllowAutoSelectionItem = this.chkAuto.Checked;

                OnValid();

                if (this.SelectedMFSItemChanged != null)
                    this.SelectedMFSItemChanged(this, new SelectedMFSItemChangedEventArgs(this.SelectedMFSValue));
            }
        }

        private void teValue_TextChanged(object sender, EventArgs e)
        {
            // Validates on every keystroke, before subscribers see the new value.
            OnValid();

            if (this.SelectedMFSItemChanged != null)
                this.SelectedMFSItemChanged(this, new SelectedMFSItemChangedEventArgs(this.SelectedMFSValue));
        }

        /// <summary>
        /// Возвращает элемент по коду
        /// </summary>
        public MFSItem this[string pCode]
        {
            get
            {
                // Returns null for a missing or empty list instead of throwing.
                if (this.Items == null || this.Items.Count <= 0)
                    return null;

                foreach (MFSItem item in this.Items)
                {
                    // String == is an ordinal, case-sensitive comparison, and the first match
                    // wins, so later items with the same code are never returned.
                    if (item.Code == pCode)
                        return item;
                }

                return null;
            }
        }

        /// <summary>
        /// Возвращает элемент по индексу
        /// </summary>
        public MFSItem this[int index]
        {
            // Unlike the code indexer, there is no null check: without Items this throws, and an
            // out-of-range index throws from the BindingList.
            get { return this.Items[index]; }
        }

        #endregion Методы

        /// <summary>
        /// Событие выбора значения
        /// </summary>
        /// <param name="sender">Отпрвитель</param>
        /// <param name="e">Параметры события</param>
        private void cbeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tooltip changes only when the selected item is an MFSItem; otherwise the
            // previous description stays. Unlike the text and auto handlers, no validation runs
            // here.
            if (this.SelectedMFSValue != null &&
                this.SelectedMFSValue.Type != null)
            {
                this.toolTip.SetToolTip(this.cbeType, this.SelectedMFSValue.Type.Description);
            }
            if (this.SelectedMFSItemChanged != null)
                this.SelectedMFSItemChanged(this, new SelectedMFSItemChangedEventArgs(this.SelectedMFSValue));
        }

        private void teValue_KeyDown(object sender, KeyEventArgs e)
        {
            // Passes the key on to the control's own KeyDown, so code watching the control sees
            // keys pressed in any inner control; the other two handlers below do the same.
            OnKeyDown(e);
        }

        private void cbeType_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        private void chkAuto_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches the collection's callback first, so it no longer sets chkAuto on this
            // control once disposal begins.
            if (this.mMFSCollection != null)
                this.mMFSCollection.AllowAutoSelectionItemChanged -= OnAutoTypeCheckedChanged;

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
