/*
 * A CheckBox that takes part in IDataAware binding: Value maps to Checked, DataMember is only
 * stored, and ValueIsNull is always false because a check box always holds true or false.
 * ValueRequired works like the text edit's and tells the parent and listeners only when the value
 * really changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls
{
    public class ralraRexCheckEdit : CheckBox, IDataAware
    {
        private string dataMember;
        private bool valueRequired;

        public ralraRexCheckEdit()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
        }

        #region IDataAware Members

        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value; }
        }

        public bool Value
        {
            get { return Checked; }
            set { Checked = value; }
        }

        [Browsable(false)]
        public bool ValueRequired
        {
            get { return valueRequired; }
            set 
            {
                // Setting the same value again neither refreshes the parent nor raises the event.
                if (valueRequired != value)
                {
                    valueRequired = value;
                    // Refreshes the parent because the required-state mark is drawn on the
                    // container, not on the check box.
                    if (Parent != null)
                        Parent.Refresh();

                    if (ValueRequiredChanged != null)
                    {
                        ValueRequiredChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler ValueRequiredChanged;

        public bool ValueIsNull
        {
            // Unchecked still counts as a value, so a required check box never reads as empty.
            get { return false; }
        }

        #endregion
    }
}
