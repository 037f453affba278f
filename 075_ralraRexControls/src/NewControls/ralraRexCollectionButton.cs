/*
 * A small button placed inside another control, docked to that control's right edge with a
 * scroll-bar-sized width. It does not take keyboard focus and hands focus to its parent on click.
 * Its style chooses a preset caption and width, and changing the style or the shortcut raises a
 * matching change event after the new value is stored. It also carries a text value, a numeric id
 * and data-member names, and it counts as empty when the text is empty or the id is zero.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;
using ralraRex.Common;

namespace ralraRex.Controls.NewControls
{
    /// <summary>
    /// Collection button class.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DebuggerDisplay("Text = {Text}; ButtonStyle = {ButtonStyle}")]
    public class ralraRexCollectionButton : ralraRexButton, IDataAware, IDataIdAware
    {

        #region Constant

        // IMPORTANCE!!!
        // If you need to change button style, you need make this changes for all static strings
        // Button text
        private const string IDS_BUTTON_NAME_SELECT = "...";

        // Delete button text
        private const string IDS_BUTTON_NAME_DELETE = "X";

        // Set focus message
        private const int WM_SETFOCUS = 0x0007;

        #endregion

        #region Fields

        /// <summary>
        /// The shortcut is only stored and announced through ButtonShortcutChange; nothing here
        /// reacts to the key itself.
        /// </summary>
        private Keys buttonShortcut = Keys.None;
        /// <summary>
        /// CustomButton is the style whose ApplyButtonStyle case changes nothing, so the caption
        /// and size stay as they were set elsewhere.
        /// </summary>
        private ECollectionButtonStyle buttonStyle = ECollectionButtonStyle.CustomButton;

        // Parent control
        private Control parentCtrl;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Events

        public delegate void ButtonShortcutChangeEventHandler(object sender, EventArgs e);
        public delegate void ButtonStyleChangeEventHandler(object sender, EventArgs e);

        public event ButtonStyleChangeEventHandler ButtonStyleChange;
        public event ButtonShortcutChangeEventHandler ButtonShortcutChange;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets button style.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(ECollectionButtonStyle.CustomButton)]
        [Category("Misc")]
        [Description("Стиль кнопки")]
        public virtual ECollectionButtonStyle ButtonStyle
        {
            get { return this.buttonStyle; }
            set
            {
                // The style is stored and its preset applied before the event fires, so handlers
                // already see the new Text and Size; there is no equality check, so assigning the
                // same style again still applies it and raises the event.
                this.buttonStyle = value;
                this.ApplyButtonStyle(value);

                if (this.ButtonStyleChange != null)
                {
                    this.ButtonStyleChange(this, EventArgs.Empty);
                }
            }
        }
        protected virtual void ApplyButtonStyle(ECollectionButtonStyle pStyle)
        {
            // Each preset replaces only the width and keeps the current height: a 23-pixel-high
            // button set to DeleteButton becomes 16 by 23 with caption "X", while Default or
            // SelectButton gives 20 by 23 with "...".
            switch (pStyle)
            {
                case ECollectionButtonStyle.Default:
                case ECollectionButtonStyle.SelectButton:
                    this.Text = IDS_BUTTON_NAME_SELECT;
                    this.Size = new System.Drawing.Size(20, this.Size.Height);
                    break;
                case ECollectionButtonStyle.CloseButton:
                case ECollectionButtonStyle.DeleteButton:
                    this.Text = IDS_BUTTON_NAME_DELETE;
                    this.Size = new System.Drawing.Size(16, this.Size.Height);
                    break;
                case ECollectionButtonStyle.CustomButton:
                    break;
            }
        }


        /// <summary>
        /// Gets or sets button shortcut.
        /// </summary>
        [DefaultValue(Keys.None)]
        [Browsable(true)]
        [Category("Misc")]
        [Description("Горячая клавиша")]
        public virtual Keys ButtonShortcut
        {
            get { return this.buttonShortcut; }
            set
            {
                // There is no equality check, so assigning the same key again still raises
                // ButtonShortcutChange.
                this.buttonShortcut = value;

                if (this.ButtonShortcutChange != null)
                {
                    this.ButtonShortcutChange(this, EventArgs.Empty);
                }
            }
        }


        /// <summary>
        /// Gets or sets parent control.
        /// </summary>
        [Description("Родительский контрол")]
        [DefaultValue(null)]
        [Browsable(false)]
        [Category("Misc")]
        public Control ParentCtrl
        {
            get { return this.parentCtrl; }
            set
            {
                // Precondition: the value is non-null, because its Controls collection is used
                // immediately to place the button inside that control.
                this.parentCtrl = value;
                this.parentCtrl.Controls.Add(this);
            }
        }
        #endregion

        public ralraRexCollectionButton()
        {
            this.InitializeComponent();
            this.ButtonInit();
        }
        /// <summary>
        /// Setting ButtonStyle to CustomButton applies no preset, so the explicit "..." caption
        /// that follows is what gives a new button its text. The width follows the system vertical
        /// scroll-bar width, and TabStop is false, which keeps the button out of the tab order.
        /// </summary>
        private void ButtonInit()
        {
            Cursor = Cursors.Arrow;
            Dock = DockStyle.Right;
            FlatStyle = FlatStyle.System;
            Width = SystemInformation.VerticalScrollBarWidth;
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            TabStop = false;

            this.ButtonStyle = ECollectionButtonStyle.CustomButton;
            this.Text = IDS_BUTTON_NAME_SELECT;
        }
        

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container"></param>
        public ralraRexCollectionButton(System.ComponentModel.IContainer container)
            : base(container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            this.InitializeComponent();
            this.ButtonInit();
        }


        #region Event handlers

        /// <summary>
        /// Click event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // Focus moves to the parent before the base click handling runs, so that handling sees
            // the parent already focused; without a parent, the click is passed on unchanged.
            if (this.parentCtrl != null)
            {
                this.parentCtrl.Focus();
            }
            base.OnClick(e);
        }

        #endregion

        /// <summary>
        /// Disable receiving focus
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // if the button is getting focus
            if (m.Msg == WM_SETFOCUS)
            {
                // disable it
                m.Result = (IntPtr)(-1);
            }
            else
            {
                // Only WM_SETFOCUS is swallowed, and every other message gets normal base
                // processing, so the button still responds to clicks but does not take focus.
                base.WndProc(ref m);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components is created in InitializeComponent and owned here; it is released only
                // on explicit disposal, not from a finalizer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #region Value
        /// <summary>
        /// Value, DataMember, ValueRequired, ValueId and DataMemberId are plain stored fields whose
        /// setters validate nothing and raise no events.
        /// </summary>
        private string _Value = string.Empty;
        public string Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }

        #endregion


        #region DataMember
        private string _DataMember = string.Empty;
        public string DataMember
        {
            get { return this._DataMember; }
            set { this._DataMember = value; }
        }
        #endregion


        #region ValueRequired
        private bool _ValueRequired = false;
        public bool ValueRequired
        {
            get { return this._ValueRequired; }
            set { this._ValueRequired = value; }
        }


        public event EventHandler ValueRequiredChanged;

        #endregion


        #region Value
        /// <summary>
        /// Empty when either part is missing: Value "abc" with ValueId 0 counts as null, as does
        /// ValueId 42 with Value "". Only a non-empty text together with a non-zero id counts as a
        /// value.
        /// </summary>
        public bool ValueIsNull
        {
            get
            {
                return (String.IsNullOrEmpty(this.Value) || this.ValueId == 0);
            }
        }
        #endregion

        #region ValueId
        private Int64 _ValueId = 0;

        public Int64 ValueId
        {
            get { return this._ValueId; }
            set { this._ValueId = value; }
        }

        #endregion


        #region DataMemberId
        private string _DataIdMember = string.Empty;
        public string DataMemberId
        {
            get { return this._DataIdMember; }
            set { this._DataIdMember = value; }
        }
        #endregion
    }
}
