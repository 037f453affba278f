/*
 * Shows the members of an enum as radio buttons in a group box and exposes the chosen member as
 * Value. Setting EnumType rebuilds the buttons, one per enum name. Reading Value parses the
 * checked button's text back into the enum, and writing it checks the button whose text equals the
 * value's string form. ValueRequired repaints the parent and raises its event on change;
 * DataMember is only stored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls
{
    public class ralraRexEnumGroupBox : GroupBox, IDataAware
    {
        private string dataMember = null;
        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value; }
        }
        private bool valueRequired = false;
        public bool ValueRequired
        {
            get { return valueRequired; }
            set
            {
                // Equal values return early, so the parent is refreshed and the event raised only
                // on a real change.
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
        public bool ValueIsNull
        {
            get { return this.Value == null; }
        }
        [Browsable(true)]
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }
        private Type enumType;
        public Type EnumType
        {
            get { return enumType; }
            // Null or non-enum types are ignored and leave the current buttons and EnumType as
            // they were.
            set { InitializeGroupBox(value); }
        }
        public object Value
        {
            get { return GetCheckedButtonValue(); }
            set { FindButtonAndCheck(value); }
        }
        private void InitializeGroupBox(Type pEnumType)
        {
            if (pEnumType != null && pEnumType.IsEnum)
            {
                enumType = pEnumType;
                string[] names = Enum.GetNames(enumType);
                Point point = new Point(8, 20);
                Size size = this.Size;
                // Example: a box 200 pixels wide gives buttons 180 wide and 16 high, at y = 20, 38
                // and 56 for three names.
                size.Width = size.Width - point.X * 2 - 4;
                size.Height = 16;
                // Removes every child control, not just earlier radio buttons.
                this.Controls.Clear();
                foreach (string name in names)
                {
                    RadioButton button = new RadioButton();
                    button.Text = name;
                    button.Size = size;
                    button.Location = point;
                    point.Y += size.Height + 2;
                    this.Controls.Add(button);
                }
            }
        }
        private object GetCheckedButtonValue()
        {
            if (enumType == null)
                return null;
            object result = null;
            foreach (RadioButton button in this.Controls)
            {
                if (button.Checked)
                {
                    // Button text is the enum name, so parsing recovers the member; with nothing
                    // checked the result stays null, which ValueIsNull reports.
                    result = Enum.Parse(enumType, button.Text);
                    break;
                }
            }
            return result;
        }
        private void FindButtonAndCheck(object value)
        {
            // A null or unmatched value leaves the current check as it is; checking a button
            // clears the others in the same container through RadioButton's automatic checking.
            if (value != null)
            {
                string enumTypeValue = value.ToString();
                foreach (RadioButton button in this.Controls)
                {
                    if (button.Text == enumTypeValue)
                    {
                        button.Checked = true;
                        break;
                    }
                }
            }
        }
    }
}
