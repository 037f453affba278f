/*
 * A TextBox for data binding: Value is Text, and empty text counts as null. With NumericOnly set,
 * typed keys are filtered against the current culture's number format, and a paste is dropped
 * unless the clipboard text parses as a decimal. The text is selected on focus and on the first
 * mouse click ever, an empty BackColor falls back to the window color, and both constructors
 * create a CommonControlBehavior and turn on EnterMoveNextControl.
 */
namespace ralraRex.Controls.NewControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    public class ralraRexTextEdit : System.Windows.Forms.TextBox, IDataAware, ISupportBehavior
    {
        private static readonly Color Default_BackColor = SystemColors.Window;

        #region Events

        /// <summary>
        /// Counts mouse-downs over the control's whole life and is never reset, so only the first
        /// click selects all.
        /// </summary>
        private int oddClick = 0;
        public event EventHandler ValueRequiredChanged;

        #endregion Events

        #region Fields

        private bool numericOnly;
        private string dataMember;
        private bool valueRequired;
        private const int WM_PASTE = 0x302;
        private CommonControlBehavior behavior;

        public bool NumericOnly
        {
            get { return numericOnly; }
            set { numericOnly = value; }
        }

        public int IntValue
        {
            // Parses the raw text with the current culture; empty or non-integer text throws
            // FormatException.
            get { return int.Parse(Text); }
        }

        public decimal DecimalValue
        {
            // decimal.Parse allows group separators, which the numeric key filter lets through, so
            // "1 234,5" can parse in a culture that uses those signs.
            get { return decimal.Parse(Text); }
        }

        #endregion Fields

        #region Properties

        public virtual string DataMember
        {
            get { return dataMember; }
            set { dataMember = value; }
        }

        public virtual bool ValueIsNull
        {
            // Derived from Value, so an override of Value also changes what counts as null.
            get { return string.IsNullOrEmpty(Value); }
        }

        public virtual string Value
        {
            get { return Text; }
            set { Text = value; }
        }

        [System.ComponentModel.Description("Обязательно для заполнения? Если истина рисует рамку вокруг. (Рамка рисуется на контейнере)")]
        [Browsable(true), DefaultValue(false)]
        public bool ValueRequired
        {
            get { return valueRequired; }
            set
            {
                // Only a real change refreshes the parent and raises ValueRequiredChanged.
                if (valueRequired != value)
                {
                    valueRequired = value;
                    if (Parent != null)
                        Parent.Refresh();

                    if (ValueRequiredChanged != null)
                    {
                        ValueRequiredChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        [Browsable(false)]
        public CommonControlBehavior Behavior
        {
            get { return behavior; }
        }

        bool enterMoveNextControl;
        public bool EnterMoveNextControl
        {
            get { return enterMoveNextControl; }
            set { enterMoveNextControl = value; }
        }

        public override Color BackColor
        {
            set
            {
                // Color.Empty, as when the property is reset, maps to SystemColors.Window rather
                // than an inherited color; the getter is inherited unchanged.
                if (value.IsEmpty)
                    base.BackColor = Default_BackColor;
                else
                    base.BackColor = value;
            }
        }

        #endregion Properties

        #region Methods

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE)
            {
                // Returning without calling base drops the paste, for example clipboard text
                // "12a"; in non-numeric mode, or with no text on the clipboard, the paste goes
                // through.
                if (numericOnly && Clipboard.ContainsText())
                {
                    string text = Clipboard.GetText();
                    decimal dec_result;

                    if (!decimal.TryParse(text, out dec_result))
                        return;
                }
            }
            base.WndProc(ref m);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!numericOnly)
                return;

            var ns_info = CultureInfo.CurrentCulture.NumberFormat;

            var dec_sep = ns_info.NumberDecimalSeparator;
            var gr_sep = ns_info.NumberGroupSeparator;
            var min_sign = ns_info.NegativeSign;

            var key_input = e.KeyChar.ToString();

            // Digits always pass; control characters such as Backspace return at once.
            if (!Char.IsDigit(e.KeyChar))
            {
                if (Char.IsControl(e.KeyChar))
                    return;
                if (key_input.Equals(dec_sep))
                {
                    // The decimal separator is refused if the text already has one anywhere: with
                    // "1,5" and separator ",", a second "," is blocked.
                    e.Handled = Text.IndexOf(dec_sep) > -1;
                    return;
                }
                if (key_input.Equals(gr_sep))
                {
                    // Group separators pass without any position or count check.
                    return;
                }
                if (key_input.Equals(min_sign))
                {
                    // The minus sign is allowed only with the caret at position 0.
                    e.Handled = !(SelectionStart == 0);
                    return;
                }
                if (e.KeyChar == (char)8)
                    return;
                // Every other printable character, letters included, is blocked.
                e.Handled = true;
                return;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            SelectAll();          
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Selects all on the first mouse-down; later clicks place the caret normally.
            if (oddClick == 0)
            {
                SelectionStart = 0;
                SelectionLength = Text.Length;
            }
            oddClick++;
        }

        /// <summary>
        /// Called from both constructors after InitializeComponent; a subclass that overrides it
        /// needs to call base to keep Behavior set.
        /// </summary>
        protected virtual void InitCtrl()
        {
            behavior = new CommonControlBehavior(this);

            this.EnterMoveNextControl = true;
        }

        #endregion Methods

        #region Initialization

        public ralraRexTextEdit()
        {
            InitializeComponent();

            InitCtrl();
        }

        /// <summary>
        /// Adding to the container lets it dispose this control along with its other components.
        /// </summary>
        public ralraRexTextEdit(System.ComponentModel.IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            InitializeComponent();
            InitCtrl();
        }

        #endregion Initialization

        /// <summary>
        /// Goes through the BackColor override, so the default is applied the same way as a later
        /// assignment.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackColor = Default_BackColor;
        }
    }
}
