/*
 * Combines a text edit with a "..." button docked at its right edge. A button click, or a key
 * press matching ButtonShortcut, raises ButtonClick for outside code. The caret and selection are
 * saved when focus is lost, so RestoreSelection can put them back.
 */
using ralraRex.MetaData.TabOrder;

namespace ralraRex.Controls.NewControls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for ralraRexButtonEdit.
	/// </summary>
	public class ralraRexButtonEdit : ralraRexButtonEditBase
	{
		/// <summary>
		/// These two fields are written in OnLostFocus and read back by RestoreSelection.
		/// </summary>
		int _LastSelectionStart;
		int _LastSelectionLength;

        Keys fButtonShortcut;
		string _lastSearchString = string.Empty;

        bool setFromTemplate = false;
        [ControlName("Кнопка: Выбор")]
		InternalButton internalBtn;

        #region Properties
        public Keys ButtonShortcut
        {
          get
          { return fButtonShortcut; }
          set
          { fButtonShortcut = value; }
        }
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ralraRexButton Button
        {
          get { return internalBtn; }
        }
		/// <summary>
		/// Последняя строка поиска
		/// </summary>
		public string LastSearchString
		{
			get { return _lastSearchString; }
			set { _lastSearchString = value; }
		}

        /// <summary>
        /// Был ли установлен контрол данными из шаблона
        /// </summary>
        public bool SetFromTemplate
        {
          get
          {
            return setFromTemplate;
          }
          set
          {
            setFromTemplate = value;
          }
        }
        #endregion

		#region Event declaration
		public event EventHandler ButtonClick;
		#endregion

        /// <summary>
        /// Chains to the parameterless constructor, so the button exists before the component is
        /// added to the container.
        /// </summary>
        public ralraRexButtonEdit(System.ComponentModel.IContainer container)
            : this()
        {
            container.Add(this);
        }
		public ralraRexButtonEdit()
		{
            InitializeComponent();
		}

		internal void RestoreSelection()
		{
			this.SelectionStart = _LastSelectionStart;
			this.SelectionLength = _LastSelectionLength;
		}

        /// <summary>
        /// The button is exactly as wide as a vertical scrollbar. TabStop is false, so tabbing
        /// passes over it. Its Click is forwarded through OnButtonClick, so subclasses can override
        /// that method to change what a click does.
        /// </summary>
        void InitializeComponent()
        {
          internalBtn = new InternalButton( this );

          internalBtn.Dock = System.Windows.Forms.DockStyle.Right;
          internalBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
          internalBtn.Width = SystemInformation.VerticalScrollBarWidth;
          internalBtn.Name = "internalBtn";
          internalBtn.Text = "...";
          internalBtn.TabStop = false;
          internalBtn.Click += ( o, e ) => OnButtonClick( e );
          this.Controls.Add( internalBtn );

        }

		protected override void OnLostFocus(EventArgs e)
		{
			// The selection is saved before the base handler runs, so the values are the ones from
			// the moment focus left.
			_LastSelectionStart = this.SelectionStart;
			_LastSelectionLength = this.SelectionLength;

			base.OnLostFocus (e);
		}

        /// <summary>
        /// Делегирует событие во внешний код
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnButtonClick(EventArgs e)
		{
			if (ButtonClick != null)
				ButtonClick(this, e);
		}

        protected override void OnKeyDown(KeyEventArgs e)
        {
          // The base handler runs first. KeyData includes modifier keys, so a shortcut such as
          // Ctrl+Enter only matches when Ctrl is held.
          base.OnKeyDown(e);
          if (e.KeyData == fButtonShortcut)
            internalBtn.PerformClick();
        }
    }
}
