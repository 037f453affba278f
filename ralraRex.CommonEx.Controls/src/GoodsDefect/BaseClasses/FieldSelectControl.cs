/*
 * Pairs a caption label with a drop-down list of field names so the user can pick which data field
 * belongs to a given object field. Init fills the list from "name,description" strings and
 * preselects the name stored in a map under the object field, and DataField reads the chosen name
 * back. Dragging text onto the list also sets the selection, and Enter moves focus onward. List
 * selection changes are raised again as the control's own SelectedIndexChanged event, with the
 * control as sender. OnResize keeps both parts on one right-aligned row at a fixed height.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.GoodsDefect.BaseClasses
{
    public class FieldSelectControl : UserControl
    {
        #region [Public]
        public ComboBox ComboFields
        {
            get { return this.cbFields; }
        }

        public string Caption
        {
            get { return this.lCaption.Text; }
            set { this.lCaption.Text = value; }
        }

        public string ObjectField
        {
            get { return this.objectField; }
            set { this.objectField = value; }
        }

        /// <summary>
        /// Returns the bare field name of the chosen item, not its displayed text, so an item shown
        /// as "ID - Identifier" returns "ID". With nothing selected the result is String.Empty, and
        /// an item that is not a Description falls back to its ToString.
        /// </summary>
        public string DataField
        {
            get
            {
                if (this.cbFields.SelectedItem == null)
                    return String.Empty;

                Description descr = this.cbFields.SelectedItem as Description;
                return (descr != null) ? descr.FieldName : this.cbFields.SelectedItem.ToString();
            }

            set
            {
                // Passes the raw string to the combo as the item to select, although the list
                // itself holds Description objects.
                this.cbFields.SelectedItem = value;
            }
        }

        /// <summary>
        /// Exposes the live list, so items added here skip the comma parsing done in Init.
        /// </summary>
        public ComboBox.ObjectCollection Items
        {
            get { return this.cbFields.Items; }
        }

        public override string Text
        {
            get { return this.Caption; }
            set { this.Caption = value; }
        }
        #endregion

        public event EventHandler SelectedIndexChanged;

        #region [Private]
        private string objectField;
        #endregion

        public FieldSelectControl()
        {
            InitializeComponent();
        }

        #region [Event]
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Fixes the list at its maximum width (200 in InitializeComponent) and right-aligns
            // it, then puts the auto-sized label just left of it. For a control 300 wide, the list
            // starts at 100 and a 36-wide label at 64. The height is set back to 21 on every
            // resize.
            this.cbFields.Width = this.cbFields.MaximumSize.Width;
            this.cbFields.Top = 0;
            this.cbFields.Left = this.Width - this.cbFields.Width;
            this.lCaption.Left = this.cbFields.Left - this.lCaption.Width;
            this.lCaption.Top = 0;

            this.Height = 21;
        }

        /// <summary>
        /// Must run before DataField is useful, because it replaces every list item. Each entry is
        /// split at its first comma only, so "A,B,C" becomes name "A" with description "B,C". An
        /// entry with no comma becomes a name with no description.
        /// </summary>
        public void Init(string objectField, List<string> Items, Dictionary<string, string> map)
        {
            this.objectField = objectField;
            this.Caption = this.Caption;

            //поля объекта
            cbFields.Items.Clear();

            List<Description> dataFields = new List<Description>();
            string[] itemData;
            foreach (string item in Items)
            { 
                itemData = item.Split(new char[] {','}, 2);
                if (itemData.Length == 2)
                {
                    dataFields.Add(new Description(itemData[0], itemData[1]));
                }
                else
                {
                    dataFields.Add(new Description(item));
                }
            }
            cbFields.Items.AddRange(dataFields.ToArray());

            // Preselects map[objectField] only when the key exists, the value is non-empty and a
            // list item has that name. Every other case assigns String.Empty instead. The Contains
            // check compares by name alone, through Description.Equals.
            if (map.ContainsKey(objectField))
            {
                string dataField = map[objectField];
                if (!String.IsNullOrEmpty(dataField))                
                {
                    Description ds = new Description(dataField); 
                    if (dataFields.Contains(ds))
                    {                       
                        this.DataField = map[objectField];
                    }
                    else
                    {
                        this.DataField = String.Empty;
                    }                                         
                }
                else
                {
                    this.DataField = String.Empty;
                }
            }
            else
            {
                this.DataField = String.Empty;
            }
        }
        #endregion       

        #region [ DragDrop ]
        private void cbFields_DragDrop(object sender, DragEventArgs e)
        {
            // Trims the dropped text and keeps at most its first 10 characters, so "
            // CUSTOMER_NAME " becomes "CUSTOMER_N" before it is used as the selection.
            string str = e.Data.GetData(DataFormats.StringFormat, true).ToString();
            str = str.Trim();

            if (str.Length > 10)
                str = str.Substring(0, 10);

            this.DataField = str;
        }

        private void cbFields_DragEnter(object sender, DragEventArgs e)
        {
            // Offers a copy effect only for text data, which is the format cbFields_DragDrop
            // reads.
            if (e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }	
        #endregion

        private void cbFields_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is consumed, and focus moves forward to the next tab stop on the form,
            // wrapping around and including nested controls.
            if (e.KeyData == Keys.Enter)
            {
                e.Handled = true;
                this.FindForm().SelectNextControl(this, true, true, true, true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbFields = new System.Windows.Forms.ComboBox();
            this.lCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbFields
            // 
            this.cbFields.AllowDrop = true;
            this.cbFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFields.FormattingEnabled = true;
            this.cbFields.Location = new System.Drawing.Point(36, 0);
            this.cbFields.MaximumSize = new System.Drawing.Size(200, 0);
            this.cbFields.MinimumSize = new System.Drawing.Size(200, 0);
            this.cbFields.Name = "cbFields";
            this.cbFields.Size = new System.Drawing.Size(200, 21);
            this.cbFields.TabIndex = 1;
            this.cbFields.SelectedIndexChanged += new System.EventHandler(this.cbFields_SelectedIndexChanged);
            this.cbFields.DragDrop += new System.Windows.Forms.DragEventHandler(this.cbFields_DragDrop);
            this.cbFields.DragEnter += new System.Windows.Forms.DragEventHandler(this.cbFields_DragEnter);
            this.cbFields.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbFields_KeyDown);
            // 
            // lCaption
            // 
            this.lCaption.AutoSize = true;
            this.lCaption.Location = new System.Drawing.Point(0, 0);
            this.lCaption.MaximumSize = new System.Drawing.Size(0, 21);
            this.lCaption.MinimumSize = new System.Drawing.Size(36, 21);
            this.lCaption.Name = "lCaption";
            this.lCaption.Size = new System.Drawing.Size(36, 21);
            this.lCaption.TabIndex = 0;
            this.lCaption.Text = "Поле:";
            this.lCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FieldSelectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbFields);
            this.Controls.Add(this.lCaption);
            this.MaximumSize = new System.Drawing.Size(800, 21);
            this.MinimumSize = new System.Drawing.Size(236, 21);
            this.Name = "FieldSelectControl";
            this.Size = new System.Drawing.Size(236, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cbFields;
        private System.Windows.Forms.Label lCaption;

        /// <summary>
        /// List item that holds a field name plus an optional description, which is used only for
        /// display.
        /// </summary>
        class Description
        {
            public string FieldName
            {
                get { return fieldName; }
            }

            public string FieldValue
            {
                get { return fieldValue; }
                set { fieldValue = value; }
            }


            private string fieldName = String.Empty;
            private string fieldValue = String.Empty;

            
            public Description(string fieldName)
            {
                this.fieldName = fieldName;
            }


            public Description(string fieldName, string fieldValue)
            {
                this.fieldName = fieldName;
                this.fieldValue = fieldValue;
            }


            /// <summary>
            /// Shows "name - description", or just the name when the description is null or empty.
            /// </summary>
            public override string ToString()
            {
                return String.Format("{0}{1}",
                    fieldName,
                    String.IsNullOrEmpty(fieldValue) ? String.Empty : String.Format(" - {0}", fieldValue));
            }

            /// <summary>
            /// Two items are equal when their names match, whatever their descriptions, and a
            /// string is equal when it matches the name. A Description argument is reduced to its
            /// name and passed back into this method, where it lands in the string branch.
            /// </summary>
            public override bool Equals(object obj)
            {
                Description descr = obj as Description;
                if (descr != null)
                    return this.Equals(descr.fieldName);

                string str = obj as String;
                if (str != null)
                    return str.Equals(fieldName);
                
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

        }

        /// <summary>
        /// Relays the list's selection change through OnSelectedIndexChanged, so subscribers
        /// receive this control as the sender.
        /// </summary>
        private void cbFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.OnSelectedIndexChanged(e);
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }
    }
}
