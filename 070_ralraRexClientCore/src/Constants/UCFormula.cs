/*
 * Edits one formula under a caption: a text box sits above a panel holding one button per string
 * in Members. Clicking a button inserts its caption into the text box at the caret, replacing any
 * selected text, then focuses the text box again. Caption and Formula read and write the group box
 * title and the text box text directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
    public partial class UCFormula : UserControl
    {
        public UCFormula()
        {
            InitializeComponent();
            flpMembers.AutoSize = true;
        }

        public string Caption
        {
            get { return groupBox1.Text; }
            set { groupBox1.Text = value; }
        }
        /// <summary>
        /// Setting replaces every button and needs a non-null array; getting reads the captions
        /// back in panel order.
        /// </summary>
        public string[] Members
        {
            get
            {
                string[] members = new string[flpMembers.Controls.Count];
                for (int i = 0; i < flpMembers.Controls.Count; i++)
                {
                    Control c = flpMembers.Controls[i];
                    members[i] = c.Text;
                }
                return members;
            }
            set
            {
                flpMembers.Controls.Clear();
                for (int i = 0; i < value.Length; i++)
                {
                    string s = value[i];
                    Button c = new Button();
                    c.Click += OnButtonClick;
                    c.Text = s;
                    c.AutoSize = true;
                    c.TabStop = false;
                    flpMembers.Controls.Add(c);
                }
            }
        }
        void OnButtonClick(object sender, EventArgs e)
        {
            tbFormula.SelectedText = ((Button)sender).Text;
            tbFormula.Select();
        }
        public string Formula
        {
            get { return tbFormula.Text; }
            set { tbFormula.Text = value; }
        }
    }
}
