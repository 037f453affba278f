/*
 * Adapts a masked text box for data binding. Value yields the text only when every required mask
 * position is filled and null otherwise, so ValueIsNull is true for an incomplete mask or empty
 * text. ValueRequired refreshes the parent and raises its change event only when the value
 * actually changes.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.ComponentModel;

namespace ralraRex.Controls.NewControls
{
    public class ralraRexMaskedTextEdit : MaskedTextBox, IDataAware
    {
        public ralraRexMaskedTextEdit()
        {
            // The behavior object is built with this control but is not kept in a field.
            new CommonControlBehavior(this);
        }
        private string dataMember;
        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value; }
        }
        public string Value
        {
            get { return !MaskCompleted ? null : this.Text; }
            set { Text = value; }
        }
        public bool ValueIsNull
        {
            get { return string.IsNullOrEmpty(Value); }
        }

        private bool valueRequired = false;
        public bool ValueRequired
        {
            get { return valueRequired; }
            set
            {
                if (valueRequired == value)
                    return;
                valueRequired = value;
                if (this.Parent != null)
                    this.Parent.Refresh();
                if (valueRequiredChanged != null)
                    valueRequiredChanged(this, EventArgs.Empty);
            }
        }
        private EventHandler valueRequiredChanged;
        public event EventHandler ValueRequiredChanged
        {
            add { valueRequiredChanged += value; }
            remove { valueRequiredChanged -= value; }
        }
        public new bool ReadOnly
        {
            get { return base.ReadOnly; }
            set
            {
                // Setting ReadOnly changes the box's background, so the colour read before the
                // change is written back to keep it as it was.
                System.Drawing.Color saveColor = BackColor;
                base.ReadOnly = value;
                BackColor = saveColor;
            }
        }
    }
}
