/*
 * A WinForms ComboBox that keeps a numeric record id (ValueId) in step with the selected item,
 * using the item property named by DataMemberId. When AllowAutoChangeSelectedIndexByValueID is on,
 * setting ValueId searches the items and moves the selection, and a user selection writes the
 * item's id back into the field. The mIsLockSelectedIndexChanged flag is raised while the control
 * changes its own selection or bindings, so those changes are not read back as user choices. It
 * also exposes a behavior object, a read-only switch for parent containers, and a ValueRequired
 * flag with its own change event.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ralraRex.MetaData;
using ralraRex.Interfaces;

namespace ralraRex.Controls.NewControls
{
    public class ralraRexComboBoxEdit : ComboBox, IDataAware, IDataIdAware, ISupportBehavior
    {
        #region Events

        public delegate void ValueIdChangedEventHandler(object sender, ValueIdChangedEventArgs e);
        public delegate void ValueIdChangingEventHandler(object sender, ValueIdChangingEventArgs e);

        #endregion

        #region Attributes

        private string dataMember;
        private string dataMemberId;
        /// <summary>
        /// Set only for the span of a setter's try block and cleared in its finally, so
        /// OnSelectedIndexChanged skips its write-back while the control itself is changing the
        /// selection or binding members.
        /// </summary>
        private bool mIsLockSelectedIndexChanged = false;
        private bool mAllowAutoChangeSelectedIndexByValueID = false;
        /// <summary>
        /// Starts at 0, which the ValueId setter treats as "no record" and shows as an empty
        /// selection.
        /// </summary>
        private long valueId = new long();
        /// <summary>
        /// Флаг: выбор значения обязательное действие?
        /// </summary>
        private bool valueRequired = false;
        /// <summary>
        /// Событие возникает при изменении значения свойства <see cref="ValueRequired"/>.
        /// </summary>
        private EventHandler valueRequiredChanged;
        #endregion

        #region Properties
        public string DataMember
        {
            get { return dataMember; }
            set
            {
                try
                {
                    // Any SelectedIndexChanged raised while DisplayMember is reassigned happens
                    // under the lock, so it cannot overwrite valueId.
                    mIsLockSelectedIndexChanged = true;
                    this.dataMember = value;
                    this.DisplayMember = value;
                }
                finally
                {
                    mIsLockSelectedIndexChanged = false;
                }
            }
        }

        public string DataMemberId
        {
            get { return dataMemberId; }
            set
            {
                try
                {
                    // Same guard as DataMember, here around the ValueMember rebind.
                    mIsLockSelectedIndexChanged = true;
                    this.dataMemberId = value;
                    this.ValueMember = value;
                }
                finally
                {
                    mIsLockSelectedIndexChanged = false;
                }
            }
        }

        /// <summary>
        /// Событие до изменения <see cref="ValueId"/>
        /// </summary>
        public event ValueIdChangingEventHandler ValueIdChanging;

        /// <summary>
        /// Событие после изменения <see cref="ValueId"/>
        /// </summary>
        public event ValueIdChangedEventHandler ValueIdChanged;

        [Browsable(true)]
        [DefaultValue(false)]
        [Description("Использовать автовыставление ValueId и автоматическую смену SelectedIndex в зависимости от значения ValueId?")]
        public bool AllowAutoChangeSelectedIndexByValueID
        {
            get { return mAllowAutoChangeSelectedIndexByValueID; }
            set { mAllowAutoChangeSelectedIndexByValueID = value; }
        }

        [DefaultValue(0L)]
        [Browsable(true)]
        [Description("ID записи в наборе данных (DataMemberID)")]
        public long ValueId
        {
            get { return valueId; }
            set
            {
                // Subscribers see the proposed id before anything changes; cancelling leaves the
                // selection, the stored id and ValueIdChanged all untouched.
                if (ValueIdChanging != null)
                {
                    ValueIdChangingEventArgs args = new ValueIdChangingEventArgs(value);
                    ValueIdChanging(this, args);

                    if (args.Cancel) { return; }
                }

                //Надо указать соответствующий
                //ID в колекции элементов ComboBox
                if (mAllowAutoChangeSelectedIndexByValueID)
                {
                    try
                    {
                        // Prevents the SelectedIndex assignments below from running the write-back
                        // in OnSelectedIndexChanged and storing a different id.
                        mIsLockSelectedIndexChanged = true;

                        if (value == 0)
                        {
                            this.SelectedIndex = -1;
                        }
                        else
                        {
                            // An empty list throws before valueId is stored, so the old id stays
                            // and ValueIdChanged is not raised.
                            if (this.Items.Count == 0)
                                throw new IndexOutOfRangeException(
                                    "Набор данных пуст. Изменение идентификатора значения невозможно!");

                            // If no item matches, the current selection is kept rather than
                            // cleared.
                            Int32 newSelectedIndex = this.SelectedIndex;

                            // One accessor, built from the first item's type, is used to read the
                            // id of every item.
                            IPropertyAccessHelper helper = PropertyAccessHelperFactory.Create(this.Items[0].GetType());
                            if (helper != null)
                            {
                                Object val = null;

                                //Не использую Items.Find, т.к. надо сравнивать value типов int и long
                                foreach (Object item in this.Items)
                                {
                                    val = helper.GetValue(item, dataMemberId);

                                    // Utils.GetLong brings each item's id to long before
                                    // comparing, so an item whose id property holds int 7 matches
                                    // ValueId = 7; the first match wins.
                                    if (Utils.GetLong(val) == value)
                                    {
                                        newSelectedIndex = this.Items.IndexOf(item);
                                        break;
                                    }
                                }
                            }

                            this.SelectedIndex = newSelectedIndex;
                        }
                    }
                    finally
                    {
                        mIsLockSelectedIndexChanged = false;
                    }
                }

                // Stored even when auto-selection is off or no item matched, so ValueId can differ
                // from the visible selection.
                this.valueId = value;

                if (ValueIdChanged != null) { ValueIdChanged(this, new ValueIdChangedEventArgs(value)); }
            }
        }

        #endregion

        #region Methods
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The base call raises SelectedIndexChanged first, so its handlers still read the
            // previous ValueId.
            base.OnSelectedIndexChanged(e);

            // Write-back happens only for a real selection made while auto mode is on and no
            // setter holds the lock.
            if (mAllowAutoChangeSelectedIndexByValueID &&
                !mIsLockSelectedIndexChanged &&
                this.Items.Count > 0 &&
                this.SelectedItem != null)
            {
                if (!String.IsNullOrEmpty(dataMemberId))
                {
                    IPropertyAccessHelper helper = PropertyAccessHelperFactory.Create(this.SelectedItem.GetType());
                    if (helper != null)
                    {
                        // Writes the field directly, so neither ValueIdChanging nor ValueIdChanged
                        // is raised for user selections.
                        this.valueId = Utils.GetLong(helper.GetValue(this.SelectedItem, dataMemberId));
                    }
                }
            }
        }
        ///////////////////////////////////////////////////////////////////////////
        protected virtual void OnValueIdChanging(object sender, ValueIdChangingEventArgs e)
        {
        }
        protected virtual void OnValueIdChanged(object sender, ValueIdChangedEventArgs e)
        {
        }
        #endregion Methods


        #region Handling Components Behavior
        private CommonControlBehavior behavior;

        /// <summary>
        /// Доступ к "поведению" компонента
        /// </summary>
        public CommonControlBehavior Behavior
        {
            get { return behavior; }
        }

        /// <summary>
        /// Adds the control to the given container and then builds the same behavior object as the
        /// parameterless constructor.
        /// </summary>
        public ralraRexComboBoxEdit(IContainer container)
        {
            container.Add(this);

            InitializeComponent();

            behavior = new CommonControlBehavior(this);

            // Only this constructor forwards selection changes to the behavior's value-changed
            // handler.
            this.SelectedIndexChanged += new EventHandler(behavior.OnControlValueChanged);
        }

        public ralraRexComboBoxEdit()
        {
            InitializeComponent();

            behavior = new CommonControlBehavior(this);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Managed children are disposed only on an explicit Dispose, not from finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components;
        #endregion

        #region ISupportBehavior Members
        public void SetChildReadOnlyByParent(bool readOnly)
        {
            // A read-only parent disables the whole combo box instead of just blocking edits.
            this.Enabled = !readOnly;
        }
        #endregion

        /// <summary>
        /// Не указано ли значение этого контрола.
        /// </summary>
        public bool ValueIsNull
        {
            get
            {
                // True only when both the text is empty and SelectedValue is null; typed text with
                // no matching item still counts as a value.
                return (String.IsNullOrEmpty(this.Text) && this.SelectedValue == null);
            }
        }

        #region ISourceDataWrapperEdit Members

        /// <summary>
        /// Флаг: выбор значения обязательное действие?
        /// </summary>
        public bool ValueRequired
        {
            get { return valueRequired; }
            set
            {
                // Assigning the same value again does nothing, so the parent is not repainted and
                // the event is not raised.
                if (this.valueRequired == value) { return; }

                this.valueRequired = value;

                // The parent is repainted first, then listeners are notified.
                if (this.Parent != null) this.Parent.Refresh();
                if (this.valueRequiredChanged != null) this.valueRequiredChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Событие возникает при изменении значения свойства <see cref="ValueRequired"/>.
        /// </summary>
        public event EventHandler ValueRequiredChanged
        {
            // Backed by the explicit delegate field, so ValueRequired raises exactly the handlers
            // added here.
            add { this.valueRequiredChanged += value; }
            remove { this.valueRequiredChanged -= value; }
        }

        #endregion

    }
}
